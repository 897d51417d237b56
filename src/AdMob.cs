using UnityEngine;

public class AdMob : MonoBehaviour
{
    private int numplays;

    public bool showAds = true;
    public int minPlaysForAds = 3;

    private void Awake()
    {
    }

    private void SetAds(bool ads)
    {
    }

    private void ShowDelay()
    {
    }
}
