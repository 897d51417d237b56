using UnityEngine;
#if UNITY_ANDROID
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.Serialization;
using System.Security.Permissions;

public class AndroidPurchases : ISerializable
{
    public AndroidPurchases()
    {
        _purchaseinfos = new List<PurchaseInfo>();
        if (GameObject.Find("UnityGameObjectReceiver"))
        {
            unitygameobjectreceiver = GameObject.Find("UnityGameObjectReceiver").GetComponent<UnityGameObjectReceiver>();
        }
        started = false;
    }

    static string publickey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
    static string[] purchasableitems = { "shotgun", "rifle", "sniper", "ak47" };
    private static AndroidPurchases instance;
    private static UnityGameObjectReceiver unitygameobjectreceiver;

    public static AndroidPurchases Instance 
    { 
        get
        {
            if (instance == null)
            {
                instance = new AndroidPurchases();
            }
            return instance;
        }
    }

    public static string[] PurchasableItems
    {
        get
        {
            return purchasableitems;
        }
    }

    static string purchasefilename = "AndroidPurchases.PUR";
    static bool started = false;
    private List<PurchaseInfo> _purchaseinfos;

    public List<PurchaseInfo> PurchaseInfos 
    {
        get
        {
            return _purchaseinfos;
        }
        set 
        {
            _purchaseinfos = value;
        }
    }

    public static void UpdatePurchase(PurchaseInfo purchaseInfo)
    {
        if (purchaseInfo == null)
            return;

        if (purchaseInfo.purchaseState == "PURCHASED")
        {
            if (!Instance.PurchaseInfos.Contains(purchaseInfo))
            {
                Instance.PurchaseInfos.Add(purchaseInfo);
                Save();
            }
        }

        Load();
    }

    public static bool HasPurchased()
    {
        return Instance.PurchaseInfos.Count > 0;
    }

    public static bool HasPurchased(string productid)
    {
        foreach (PurchaseInfo pi in Instance.PurchaseInfos)
        {
            if (pi.productId == productid)
            {
                return true;
            }
        }
        return false;
    }

    public static void Load()
    {
        string path = Application.persistentDataPath + "/" + purchasefilename;
        instance = DeSerializObject<AndroidPurchases>(path);

        if (instance == null)
        {
            AndroidPurchases.RestoreTransactions();
        }

        string s = PlayerPrefs.GetString("guns", "0,1");
        int[] gunsToUse = AttachWeapons.GunsArray(s);

        foreach (PurchaseInfo pi in Instance.PurchaseInfos)
        {
            int l = Lookup(pi.productId);
            if (!AttachWeapons.Contains(gunsToUse, l)) 
            {
                s = s + "," + l;
            }
        }

        PlayerPrefs.SetString("guns", s);
    }

    private static int Lookup(string productid)
    {
        if ("shotgun" == productid)
        {
            return 1;
        } else
        if ("rifle" == productid)
        {
            return 2;
        } else 
        if ("sniper" == productid)
        {
            return 3;
        } else 
        if ("ak47" == productid)
        {
            return 4;
        }
        return 0;
    }

    private static void Save()
    {
        string path = Application.persistentDataPath + "/" + purchasefilename;
        SerializeObject<AndroidPurchases>(path, Instance);
    }


    public static void SerializeObject<T>(string filename, T data)
    {
        System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(T));
        TextWriter writer = new StreamWriter(filename);
        x.Serialize(writer, data);
        writer.Close();
    }

    public static T DeSerializObject<T>(string filename)
    {
        T objectOut;
        try
        {
            using (System.IO.Stream s = new System.IO.FileStream(filename, System.IO.FileMode.Open))
            {
                System.Xml.Serialization.XmlSerializer x = new System.Xml.Serialization.XmlSerializer(typeof(T));
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(s, settings))
                {
                    objectOut = (T)x.Deserialize(reader);
                }
                s.Close();
                return objectOut;
            }
        }
        catch
        {
            return default(T);
        } 
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
    {

    }

    public static void StartInAppBilling()
    {
        if (!started)
        {
            started = true;
            AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
            jc.CallStatic("StartInAppBilling", publickey);
        }
    }

    public static void StopInAppBilling()
    {
        if (started)
        {
            started = false;
            try
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
                jc.CallStatic("StopInAppBilling");
            }
            catch (System.Exception ex)
            {
                Debug.Log (ex.Message);
            }
        }
    }


    public static void PurchaseItem(String productID)
    { 
        AndroidPurchases.StartInAppBilling();
        Debug.Log("ANDROID - PurchaseItem");
        AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
        jc.CallStatic("PurchaseItem", productID);
    }


    public static void RestoreTransactions()
    {
        AndroidPurchases.StartInAppBilling();
        Debug.Log("ANDROID - RestoreTransactions");
        AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
        jc.CallStatic("RestoreTransactions");
    }


    public static string LogInfo()
    {
        return unitygameobjectreceiver.logInfo;
    }
}
#endif
