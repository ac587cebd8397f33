using UnityEngine;

/// <summary>
/// The game's addresses and hashtag, set on its object in the scene. The values here are
/// placeholders: the published ones are not known.
/// </summary>
public class ZGameMgr : MonoBehaviour
{
    public static ZGameMgr instance;

    public string FOLLOWUS_URL_ANDROID = "https://example.com/followus";
    public string LIKEUS_URL_ANDROID = "https://example.com/likeus";
    public string RATEUS_URL_ANDROID = "https://example.com/rateus";
    public string MOREGAMES_URL_ANDROID = "https://example.com/moregames";
    public string GAME_HASHTAG = "#hashtag";

    void Awake()
    {
        instance = this;
    }
}
