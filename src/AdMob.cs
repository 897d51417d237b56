/*
 * Toggles the ad banner; enabling it shows the banner only if showAds is set and the play count
 * saved in PlayerPrefs has reached minPlaysForAds.
 */
using UnityEngine;

public class AdMob : MonoBehaviour
{
    private int numplays;

    public bool showAds = true;
    public int minPlaysForAds = 3;

    private void Awake()
    {
        numplays = PlayerPrefs.GetInt("numplays", 0);
    }

    private void SetAds(bool ads)
    {
        if (ads)
        {
            ShowDelay();
        }
        else
        {
            AdBanner.Show(false);
        }
    }

    private void ShowDelay()
    {
        // With the default of 3, saved counts 0 to 2 keep the banner hidden.
        AdBanner.Show(showAds && numplays >= minPlaysForAds);
    }
}
