using UnityEngine;

/// <summary>
/// Asks the player to follow the game; yes opens the follow-us address, and the player is not
/// asked again.
/// </summary>
public class ZFollowUsMgr : ZSingleton<ZFollowUsMgr>
{
    public int isFollowUs;

    void Awake()
    {
        isFollowUs = PlayerPrefs.GetInt("isFollowUs");
    }

    public void ShowFollowUs()
    {
        MobileNativeDialog dialog = new MobileNativeDialog("Follow Us", "Follow us for news and new games!");
        dialog.OnComplete += OnFollowUsClose;
    }

    private void OnFollowUsClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES)
        {
            GameScene.instance.FollowUs();
            isFollowUs = 1;
            PlayerPrefs.SetInt("isFollowUs", isFollowUs);
            PlayerPrefs.Save();
        }
    }
}
