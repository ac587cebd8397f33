/*
 * Reads the saved Removeads flag on Awake and shows a banner whose placement is the BANNER_TYPE's
 * name.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public enum BANNER_TYPE
{
    BOTTOM_BANNER,
};

public class ZAdsMgr : ZSingleton<ZAdsMgr>
{
    public int removeAds;

    void Awake()
    {
        removeAds = PlayerPrefs.GetInt("Removeads");
    }

    public void ShowBanner(BANNER_TYPE type)
    {
        Advertisement.Banner.Show(type.ToString());
    }
}
