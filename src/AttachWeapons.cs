/*
 * Builds the player's weapon set when the scene starts. The weapon indices come from the use field
 * or, if that is empty, from the comma-separated "gunsforlevel" preference. Each chosen prefab is
 * cloned under the Guns object and handed to PlayerWeapons in the same order. GunsArray and
 * Contains are static helpers for such index lists, and a set of exactly one weapon tells the
 * manager to skip weapon selection.
 */
using UnityEngine;
using System;

public class AttachWeapons : MonoBehaviour {
    public GameObject[] weapons;
    public int[] use;
    public bool showAmmo = true;

    public static int[] GunsArray(string s)
    {
        // Example: "0,2" gives {0, 2}. int.Parse throws on any entry that is not a number, such as
        // the one a trailing comma leaves.
        string[] ss = s.Split(new char[] { ',' });
        int[] gunarray = new int[ss.Length];
        for (int i = 0; i < ss.Length; i++)
        {
            gunarray[i] = int.Parse(ss[i]);
        }
        return gunarray;
    }

    public static bool Contains(int[] arr, int id)
    {
        for (int i = 0; i < arr.Length; i++)
        {
            if (arr[i] == id)
            {
                return true;
            }
        }
        return false;
    }

    void Awake()
    {
        GameObject gw = GameObject.Find("Guns");
        PlayerWeapons pw = GameObject.FindGameObjectWithTag("WeaponCamera").GetComponent<PlayerWeapons>();

        if (use == null || use.Length == 0)
        {
            use = GunsArray(PlayerPrefs.GetString("gunsforlevel", "0"));
        }

        if (use.Length == 1)
        {
            GameObject.Find("Manager").BroadcastMessage("NoSelectWeapon");
        }

        pw.weapons = new GameObject[use.Length];
        for (int i = 0; i < use.Length; i++)
        {
            GameObject g = weapons[use[i]];
            GameObject obj = Instantiate(g) as GameObject;
            obj.transform.parent = gw.transform;
            // The prefab's world pose becomes the clone's local pose under Guns.
            obj.transform.localPosition = g.transform.position;
            obj.transform.localRotation = g.transform.rotation;

            pw.weapons[i] = obj;
        }

        if (!showAmmo)
        {
            AmmoDisplay[] ad = gw.GetComponentsInChildren<AmmoDisplay>();
            foreach (AmmoDisplay a in ad)
            {
                a.show = showAmmo;
            }
        }
    }

    public string GetWeaponName(int idx)
    {
        return weapons[idx].GetComponent<GunScript>().gunname;
    }
}
