using UnityEngine;

/// <summary>
/// Asks for a rating; yes opens the rate-us address, and the player is not asked again.
/// </summary>
public class ZRateUsMgr : ZSingleton<ZRateUsMgr>
{
    public int isRateUs;

    void Awake()
    {
        isRateUs = PlayerPrefs.GetInt("isRateUs");
    }

    public void ShowRateUs()
    {
        MobileNativeDialog dialog = new MobileNativeDialog("Rate Us", "Enjoying the game? Rate it!");
        dialog.OnComplete += OnRateUsClose;
    }

    private void OnRateUsClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES)
        {
            GameScene.instance.RateUs();
            isRateUs = 1;
            PlayerPrefs.SetInt("isRateUs", isRateUs);
            PlayerPrefs.Save();
        }
    }
}
