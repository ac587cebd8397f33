using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public enum GAME_STATE
{
    START,
    IDLE,
    AIMING,
    SHOOT,
    RESULTS,
};

public class GameScene : MonoBehaviour
{
    public static GameScene instance;

    public GameObject       m_rootSpawnLocation;

    public List<ShopBird>   m_listShopBirds;
    public Bird             m_scriptBird;
    public GameObject       m_objectCharHead;
    public GameObject       m_objectParticle;
    public GameObject       m_objectParticleBlood;
    public GameObject       m_prefabArrow;
    public GameObject       m_prefabBird;
    public GameObject       m_prefabBirdBig;
    public GameObject       m_objectTarget;
    public GameObject       m_objectMiss;
    public GameObject       m_objectSuccess;
    public GameObject       m_objectTutorial;

    public GameObject       m_objectTopBar;
    public GameObject       m_objectHitParticle;
    public GameObject       m_objectHitBow;
    public GameObject       m_objectRootArrows;
    public GameObject       m_objectArrowMock;
    public GameObject       m_objectTulong;
    public GameObject       m_objectHeadshot;

    public GameObject       m_rootStartingPoint;

    public List<GameObject> m_listButtons;

    public AudioClip        m_audioShoot;
    public AudioClip        m_audioDie;
    public AudioClip        m_audioMiss;
    public AudioClip        m_audioMiss1;
    public AudioClip        m_audioMiss2;
    public AudioClip        m_audioSuccess;
    public AudioClip        m_audioBow;
    public AudioClip        m_audioButton;
    public AudioClip        m_audioHeadshot;

    public Color            m_colorTextCorrect;
    public Color            m_colorTextMiss;
    public Color            m_colorTextSuccess;

    public Text             m_textScore;
    public Text             m_textLevel;
    public Text             m_textHit;
    public Text             m_textHit2;
    public Text             m_textMiss;
    public Text             m_textMessage;
    public Text             m_textModes;
    public Text             m_textModes2;


    public List<string>     m_listModes;

    //Global Vars
    private GAME_STATE      m_eState;

    private GameObject      m_currentEnemy;

    private Vector3         m_startPosition;
    private Vector2         m_positionTouch;

    public string ScreenshotName = "archereagle_screenshot.png";
    private int           m_currentLevel;
    private int           m_currentScore;
    private int           m_currentAds;
    private int           m_currentHits;
    private int           m_currentMode;
    private int           m_currentBird;
    private float         m_currentIncentivizedAdsTime;


    private int rewardedSource;
    private string m_screenshotText;
    private string m_screenshotPath;

    public GameObject       m_objectShop;
    public List<GameObject> m_listBirds;

    private void Awake()
    {
        instance = this;
        Application.targetFrameRate = 60;

        if (PlayerPrefs.HasKey("Level") == false)
        {
            PlayerPrefs.SetInt("Level", 1);
        }

        if (PlayerPrefs.HasKey("LevelQuick") == false)
        {
            PlayerPrefs.SetInt("LevelQuick", 1);
        }

        if (PlayerPrefs.HasKey("LevelEndless") == false)
        {
            PlayerPrefs.SetInt("LevelEndless", 1);
        }

        if(PlayerPrefs.HasKey("Hit") == false)
        {
            PlayerPrefs.SetInt("Hit", 0);
        }

        if (PlayerPrefs.HasKey("Mode") == false)
        {
            PlayerPrefs.SetInt("Mode", 0);
        }

        if (PlayerPrefs.HasKey("Removeads") == false)
        {
            PlayerPrefs.SetInt("Removeads", 0);
        }

        if (PlayerPrefs.HasKey("currentBird") == false)
        {
            PlayerPrefs.SetInt("currentBird", 0);
        }

        for (int i = 0; i < 9; i++)
        {
            if (i == 0)
            {
                if (PlayerPrefs.HasKey("birdbought" + i) == false)
                {
                    PlayerPrefs.SetInt("birdbought" + i, 1);
                }
            }
            else
            {
                if (PlayerPrefs.HasKey("birdbought" + i) == false)
                {
                    PlayerPrefs.SetInt("birdbought" + i, 0);
                }
            }          
        }

        PlayerPrefs.Save();

        //Starting game systems
        ZAudioMgr.Instance.enabled = true;
        ZAdsMgr.Instance.enabled = true;
        ZIAPMgr.Instance.enabled = true;

        #if UNITY_ANDROID
        ZPlatformCenterMgr.Instance.enabled = true;
        #endif
    }

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("Removeads") <= 0)
        {
            ZAdsMgr.Instance.ShowBanner(BANNER_TYPE.BOTTOM_BANNER);
        }

        #if UNITY_ANDROID
        ZPlatformCenterMgr.Instance.Login();
        #endif

        ZObjectMgr.Instance.AddNewObject(m_prefabArrow.name, 100, m_objectRootArrows);

        m_currentHits                   = PlayerPrefs.GetInt("Hit");
        m_textHit.text                  = m_currentHits + " Eagles Down";
        m_textHit2.text                 = m_currentHits + " Eagles Down";

        m_currentBird                   = PlayerPrefs.GetInt("currentBird");

        m_objectTulong.SetActive(false);

        //Mode settings
        m_currentMode = PlayerPrefs.GetInt("Mode");
     
        m_currentIncentivizedAdsTime     = 60f;

        m_textModes.text                = m_listModes[m_currentMode] + " MODE";
        m_textModes2.text               = m_listModes[m_currentMode] + " MODE";

        LoadData();

        //Setup Level
        SetupLevel();

        m_currentAds = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_objectShop.activeSelf)
            {
                m_objectShop.SetActive(false);
                ZAudioMgr.Instance.PlaySFX(m_audioButton);
            }
            else
            {
                Application.Quit();
            }
        }

        switch (m_eState)
        {
            case GAME_STATE.START:

                m_objectArrowMock.SetActive(true);
                break;

            case GAME_STATE.IDLE:
                if (Input.GetMouseButtonDown(0) || Input.GetMouseButton(0))
                {
                    LeanTween.cancel(m_objectCharHead);

                    m_startPosition = Input.mousePosition;
                    m_eState = GAME_STATE.AIMING;
                    ZAudioMgr.Instance.PlaySFX(m_audioBow);
                    m_objectArrowMock.SetActive(true);
                }
                break;

            case GAME_STATE.AIMING:

                Vector3 direction = Input.mousePosition - m_startPosition;
                m_objectArrowMock.SetActive(true);
                if (direction.sqrMagnitude < 0.1f)
                {
                    return;
                }

                m_objectTarget.SetActive(true);

                var angle = Mathf.Atan2(Input.mousePosition.y, Input.mousePosition.x) * Mathf.Rad2Deg;
                if (angle < 0)
                    angle += 360;

				m_objectCharHead.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle + 30);

                if (Input.GetMouseButtonUp(0))
                {
                    ShootArrow();

                    m_objectTarget.SetActive(false);
                    m_objectArrowMock.SetActive(false);
                    m_eState = GAME_STATE.SHOOT;
                }
                break;
        }

        m_currentIncentivizedAdsTime -= Time.deltaTime;
    }

    private void LoadData()
    {
    }

    public void Hit(Vector3 position)
    {
        if (m_eState == GAME_STATE.RESULTS)
        {
            return;
        }
  
        m_objectHitParticle.GetComponent<ParticleSystem>().Clear();
        m_objectHitParticle.transform.position = position;
        m_objectHitParticle.SetActive(true);
        m_objectHitParticle.GetComponent<ParticleSystem>().Play();
        
        ZAudioMgr.Instance.PlaySFX(m_audioDie);

        m_eState = GAME_STATE.IDLE;

        m_currentHits++;
    }

    public void HitHeadshot(Vector3 position)
    {
        m_objectParticleBlood.GetComponent<ParticleSystem>().Clear();    
        m_objectParticleBlood.transform.position = position;
        m_objectParticleBlood.SetActive(true);
        m_objectParticleBlood.GetComponent<ParticleSystem>().Play();
 
        m_objectHeadshot.SetActive(true);

        LeanTween.scale(m_objectHeadshot, new Vector3(1.2f, 1.2f, 1.2f), 0.4f).setEase(LeanTweenType.easeInOutCubic).setLoopCount(2).setLoopPingPong().setOnComplete(HitHeadshotRoutine);
  
        ZAudioMgr.Instance.PlaySFX(m_audioHeadshot);
    }

    private void HitHeadshotRoutine()
    {
        m_objectHeadshot.SetActive(false);
    }

    public void Die()
    {
        if (m_eState == GAME_STATE.RESULTS)
        {
            return;
        }

        StopCoroutine("SpawnEnemyRoutine");

        m_textScore.color = m_colorTextMiss;
        m_objectMiss.SetActive(true);

        int random = Random.Range(0, 20);

        switch (random)
        {
            case 0:
                m_textMiss.text = "ONE DIRECTION!";
                break;

            case 1:
                m_textMiss.text = "GOOD RUN!";
                break;

            case 2:
                m_textMiss.text = "ZIGZAG WORKED!";
                break;

            case 3:
                m_textMiss.text = "TO THE LEFT!";
                break;

            case 4:
                m_textMiss.text = "RUN BOY RUN!";
                break;

            case 5:
                m_textMiss.text = "DODGEBALL!";
                break;

            case 6:
                m_textMiss.text = "NOT DEAD YET!";
                break;

            case 7:
                m_textMiss.text = "YOU BLIND?";
                break;

            case 8:
                m_textMiss.text = "ZIGZAG SAVES";
                break;

            case 9:
                m_textMiss.text = "BORN TO LIVE";
                break;

            case 10:
                m_textMiss.text = "IM NOT DUMB!";
                break;

            case 11:
                m_textMiss.text = "I LIVE!";
                break;

            case 12:
                m_textMiss.text = "I HAVE A ROLE!";
                break;

            case 13:
                m_textMiss.text = "NO NEED TO REVIVE!";
                break;

            case 14:
                m_textMiss.text = "SAVE ME BROTHER!";
                break;

            case 15:
                m_textMiss.text = "SAVE ME SISTER!";
                break;

			case 16:
				m_textMiss.text = "ZIGZAG PRO!";
				break;

			default:
                m_textMiss.text = "ZIGZAG MASTER!";
                break;
        }


        bool showAd = Advertisement.IsReady("rewardedVideo") && m_currentScore < (m_currentLevel / 2) && m_currentIncentivizedAdsTime <= 0 && m_currentLevel > 50;

        LeanTween.delayedCall(2.0f, SetupLevel);

        m_currentAds++;

        if (m_currentLevel > 3 && m_currentAds > 4 && ZAdsMgr.Instance.removeAds <= 0 && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
            m_currentAds = 0;
        }

        if (Random.Range(0, 100) > 50)
        {
            ZAudioMgr.Instance.PlaySFX(m_audioMiss);
        }
        else if (Random.Range(0, 100) > 50)
        {
            ZAudioMgr.Instance.PlaySFX(m_audioMiss1);
        }
        else
        {
            ZAudioMgr.Instance.PlaySFX(m_audioMiss2);
        }

        m_eState = GAME_STATE.RESULTS;
        foreach (GameObject bird in m_listBirds)
        {
            bird.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
        }

        m_scriptBird.RunOut();

        PlayerPrefs.SetInt("Hit", m_currentHits);
        m_textHit.text = m_currentHits + " Eagles Down";
        m_textHit2.text = m_currentHits + " Eagles Down";

        if (m_currentMode == 2 && m_currentScore > PlayerPrefs.GetInt("LevelEndless"))
        {
            PlayerPrefs.SetInt("LevelEndless", m_currentScore);
            m_currentLevel = m_currentScore;
        }

        #if UNITY_ANDROID
        if(m_currentMode == 2)
        {
            ZPlatformCenterMgr.Instance.PostScore(PlayerPrefs.GetInt("LevelEndless"), "LEADERBOARD_ID_ENDLESS");
        }
        #endif
    }

    private void DieForce()
    {
    }

    public void Score(int score)
    {
        if (m_currentMode == 2)
        {
            m_currentScore += score;
            m_textScore.text = string.Empty + m_currentScore;

            LeanTween.delayedCall(0.5f, ScoreRoutine);
        }
        else
        {
            if (m_currentScore <= 0)
            {
                return;
            }

            m_currentScore -= score;

            if(m_currentScore < 0)
            {
                m_currentScore = 0;
            }

            m_textScore.text = string.Empty + m_currentScore;

            if(m_currentScore <= 0)
            {
                Success();
            }
            else
            {
                LeanTween.delayedCall(0.5f, ScoreRoutine);
            }
        }
        
    }

    private void Success()
    {
        if(m_eState == GAME_STATE.RESULTS)
        {
            return;
        }

        m_textScore.color = m_colorTextSuccess;
        m_textLevel.color = m_colorTextSuccess;

        ZAudioMgr.Instance.PlaySFX(m_audioDie);
        m_objectSuccess.SetActive(true);
        m_objectParticle.SetActive(true);

        StopCoroutine("SpawnEnemyRoutine");

        LeanTween.delayedCall(3.500f, SuccessRoutine);

        m_eState = GAME_STATE.RESULTS;

        LeanTween.moveLocalY(m_objectHitBow, m_objectHitBow.transform.localPosition.y + 2.0f, 0.500f).setLoopCount(6).setLoopPingPong();

        PlayerPrefs.SetInt("Hit", m_currentHits);
        m_textHit.text = m_currentHits + " Eagles Down";
        m_textHit2.text = m_currentHits + " Eagles Down";

        ZAudioMgr.Instance.PlaySFX(m_audioSuccess);

        if(ZRateUsMgr.Instance.isRateUs <= 0 && m_currentLevel == 5)
        {
            ZRateUsMgr.Instance.ShowRateUs();
        }
        else if(ZFollowUsMgr.Instance.isFollowUs <= 0 && m_currentLevel == 10)
        {
            ZFollowUsMgr.Instance.ShowFollowUs();
        }
        else if (ZRateUsMgr.Instance.isRateUs <= 0 && m_currentLevel % 5 == 0)
        {
            ZRateUsMgr.Instance.ShowRateUs();
        }
        else if (ZFollowUsMgr.Instance.isFollowUs <= 0 && m_currentLevel % 5 == 0)
        {
            ZFollowUsMgr.Instance.ShowFollowUs();
        }

        if (m_currentMode == 1)
        {
            foreach (GameObject bird in m_listBirds)
            {
                bird.GetComponent<Rigidbody2D>().velocity = new Vector2(-10, 0);
            }
        }

        #if UNITY_ANDROID
        if (m_currentMode == 0)
        {
            ZPlatformCenterMgr.Instance.PostScore(PlayerPrefs.GetInt("Level"), "LEADERBOARD_ID_LEVEL");
        }
        else if (m_currentMode == 1)
        {
            ZPlatformCenterMgr.Instance.PostScore(PlayerPrefs.GetInt("LevelQuick"), "LEADERBOARD_ID_QUICK");
        }
        else if (m_currentMode == 2)
        {
            ZPlatformCenterMgr.Instance.PostScore(PlayerPrefs.GetInt("LevelEndless"), "LEADERBOARD_ID_ENDLESS");
        }
        #endif

        m_currentAds++;
    }

    public void ShowAdPopup(string title, string message)
    {
        if (ZAdsMgr.Instance.removeAds > 0)
        {
            return;
        }

        if (!Advertisement.IsReady("rewardedVideo"))
        {
            return;
        }

        MobileNativeDialog dialog = new MobileNativeDialog(title, message);
        dialog.OnComplete += OnShowAdPopUpClose;
    }

    private void OnShowAdPopUpClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES)
        {
            Advertisement.Show("rewardedVideo");
            m_currentAds = 0;
        }
        else
        {
            m_currentAds = 2;
        }
    }

    public void ShowRewardedAdPopup(string title, string message)
    {
        MobileNativeDialog dialog = new MobileNativeDialog(title, message);
        dialog.OnComplete += OnShowRewardedAdPopUpClose;
    }

    private void OnShowRewardedAdPopUpClose(MNDialogResult result)
    {
        if (result == MNDialogResult.YES)
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackHandler;
            Advertisement.Show("rewardedVideo", options);
            
        }
        else
        {

        }
    }

    void AdCallbackHandler(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if(rewardedSource == 0)
                {
                    ContinueLevel();
                }

                if (rewardedSource == 1)
                {
                    AddCoins(100);
                    new MobileNativeMessage("You get 100 Eagles", "Thank you for your Support!");
                }
                
                m_currentAds = 0;

                break;

            case ShowResult.Skipped:
                break;

            case ShowResult.Failed:
                break;
        }
    }

    private void SuccessRoutine()
    {
        m_objectSuccess.SetActive(false);

        m_textLevel.text    = "Level";
        m_textScore.text    = string.Empty + m_currentLevel;

        LeanTween.delayedCall(1.0f, SuccessRoutine2);
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    private void SuccessRoutine2()
    {
        m_textScore.text = string.Empty + (m_currentLevel + 1);
        LeanTween.delayedCall(1.0f, SuccessRoutine3);
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    private void SuccessRoutine3()
    {
        m_objectSuccess.SetActive(false);

        m_currentLevel++;

        ResetScore();

        if (m_currentMode == 0)
        {
            PlayerPrefs.SetInt("Level", m_currentLevel);
        }
        else if (m_currentMode == 1)
        {
            PlayerPrefs.SetInt("LevelQuick", m_currentLevel);
        }
        else if (m_currentMode == 2)
        {
            PlayerPrefs.SetInt("LevelEndless", m_currentLevel);
        }

        SetupLevel();
    }

    private void ScoreRoutine()
    {
        
    }

    private void SpawnEnemyQuick()
    {
        if (m_eState == GAME_STATE.RESULTS)
        {
            return;
        }

        StartCoroutine("SpawnEnemyRoutine");
        SpawnEnemy ();
    }

    private IEnumerator SpawnEnemyRoutine()
    {
        while (true)
        {
            if (m_currentLevel > 50)
            {
                yield return new WaitForSeconds(Random.Range(5.0f, 6.0f));
            }
            else if (m_currentLevel > 25)
            {
                yield return new WaitForSeconds(Random.Range(5.0f, 6.5f));
            }
            else
            {
                yield return new WaitForSeconds(Random.Range(5.0f, 7.0f));
            }

            SpawnEnemy();

            Debug.Log("while test working");
        }
    }

    public void Play()
    {
        if(m_currentMode == 2)
        {
            m_currentScore      = 0;
            m_textScore.text    = string.Empty + m_currentScore;
        }

        m_eState = GAME_STATE.IDLE;

        m_textLevel.text = string.Empty;

        m_textScore.color = m_colorTextCorrect;

        m_objectTulong.SetActive(false);

        m_textHit.gameObject.SetActive(false);
        m_objectTutorial.SetActive(false);
        m_objectArrowMock.SetActive(true);

        foreach(GameObject button in m_listButtons)
        {
            button.gameObject.SetActive(false);
        }

        m_scriptBird.SetMaxFlight(3.0f);

        m_scriptBird.m_currentState = MTCHAR_STATES.SWOOPUP;

        SpawnEnemyQuick();
    }

    public void ChangeMode()
    {
        m_currentMode++;

        if(m_currentMode >= m_listModes.Count)
        {
            m_currentMode = 0;
        }

        RefreshMode();

        m_textModes.text    = m_listModes[m_currentMode] + " MODE";
        m_textModes2.text   = m_listModes[m_currentMode] + " MODE";

        PlayerPrefs.SetInt("Mode", m_currentMode);
        ResetModeText();
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    private void ResetModeText()
    {
        if (m_currentMode == 0)
        {
            m_textLevel.text = "Level";
        }
        else if (m_currentMode == 1)
        {
            m_textLevel.text = "Level";
        }
        else
        {
            m_textLevel.text = "Highscore";
        }
    }

    public void RemoveAds()
    {
        ZIAPMgr.Instance.PurchaseRemoveAds();
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void FollowUs()
    {
        Application.OpenURL(ZGameMgr.instance.FOLLOWUS_URL_ANDROID);
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void ShareScreenshotWithText(string text)
    {
        m_screenshotText = text;

        m_screenshotPath = Application.persistentDataPath + "/" + ScreenshotName;

        System.IO.File.Delete(m_screenshotPath);
        Application.CaptureScreenshot(ScreenshotName);

        StartCoroutine("ScreenshotWriteCheck");
    }

    IEnumerator ScreenshotWriteCheck()
    {
        while (true)
        {
            if (System.IO.File.Exists(m_screenshotPath))
            {
                ShareScreenshotRoutine();
                yield return null;
            }
            else
                yield return new WaitForSeconds(0.5f);
        }
    }

    private void ShareScreenshotRoutine()
    {
        StartCoroutine(AndroidShare(m_screenshotText, m_screenshotPath, string.Empty, ZGameMgr.instance.GAME_HASHTAG));
        StopCoroutine("ScreenshotWriteCheck");
    }

    IEnumerator AndroidShare(string shareText, string imagePath, string url, string subject = "")
    {
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
      
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
     
        intentObject.Call<AndroidJavaObject>("setType", "image/png");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
        currentActivity.Call("startActivity", chooser);

        yield return null;
    }

    public void Share(string shareText, string imagePath, string url, string subject = "")
    {
        
    }

    public void SharePhoto()
    {
        ShareScreenshotWithText(string.Empty);
    }

    //Social Share Stuff here
    public void OpenLeaderboard()
    {
        #if UNITY_ANDROID
        if (m_currentMode == 0)
        {
            ZPlatformCenterMgr.Instance.ShowLeaderboardUI("LEADERBOARD_ID_LEVEL");
        }
        else if (m_currentMode == 1)
        {
            ZPlatformCenterMgr.Instance.ShowLeaderboardUI("LEADERBOARD_ID_QUICK");
        }
        else if (m_currentMode == 2)
        {
            ZPlatformCenterMgr.Instance.ShowLeaderboardUI("LEADERBOARD_ID_ENDLESS");
        }
        #endif
    }

    public void LikeUs()
    {
        Application.OpenURL(ZGameMgr.instance.LIKEUS_URL_ANDROID);
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void ShowShop()
    {
        m_objectShop.SetActive(true);
        ShopScene.instance.SetupScene();
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void RateUs()
    {
        Application.OpenURL(ZGameMgr.instance.RATEUS_URL_ANDROID);
    }

    //Shop Stuffz here
    public void BuyCoins()
    {
        ZIAPMgr.Instance.PurchaseCoins();
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void AddCoins(int count)
    {
        m_currentHits += count;

        PlayerPrefs.SetInt("Hit", m_currentHits);
        m_textHit.text = m_currentHits + " Eagles Down";
        m_textHit2.text = m_currentHits + " Eagles Down";
    }

    public void RestoreAds()
    {
        ZIAPMgr.Instance.RestorePurchases();
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    public void MoreGames()
    {
        Application.OpenURL(ZGameMgr.instance.MOREGAMES_URL_ANDROID);
        ZAudioMgr.Instance.PlaySFX(m_audioButton);
    }

    private void SpawnViaMode()
    {
        switch (m_currentMode)
        {
            case 0:
                break;

            case 1:
                break;

            case 2:
                break;
        }
    }

    public void UseBird(int index)
    {
        if(PlayerPrefs.GetInt("birdbought" + index) > 0)
        {
            m_currentBird = index;
            m_objectShop.SetActive(false);

            PlayerPrefs.SetInt("currentBird", m_currentBird);
            ZAudioMgr.Instance.PlaySFX(m_audioButton);
        }
        else
        {
            BuyBird(index);
            ZAudioMgr.Instance.PlaySFX(m_audioButton);
        }
    }

    public void BuyBird(int index)
    {
        if (m_currentHits >= 1500)
        {
            m_currentHits -= 1500;

            PlayerPrefs.SetInt("Hit", m_currentHits);
            PlayerPrefs.SetInt("birdbought" + index, 1);

            m_textHit.text = m_currentHits + " Eagles Down";
            m_textHit2.text = m_currentHits + " Eagles Down";

            ShopScene.instance.SetupScene();
        }
    }

    //Spawn enemy here
    private void SpawnEnemy()
    {
        float scaleDifference = 1.0f;
        int r           = Random.Range(0, 100);

        if(m_currentMode == 2)
        {
            m_currentLevel = m_currentScore;
        }

        float x = 1.0f;
        GameObject _eagle;
        _eagle = ZObjectMgr.Instance.Spawn2D(m_prefabBird.name, m_rootSpawnLocation.transform.position);
        _eagle.GetComponent<Bird>().SetHP(m_currentLevel);
        _eagle.GetComponent<Bird>().Reset();
        x = 0.9f;
        float scale = 1.0f;

        if (m_currentLevel > 70)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -8.0f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 4.0f), 0);

            scale = Random.Range(0.6f, 0.8f) * x;
        }
        else if (m_currentLevel > 50)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -8.0f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 4.0f), 0);

            scale = Random.Range(0.6f, 0.8f) * x;
        }
        else if (m_currentLevel > 30)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -7.0f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 4.0f), 0);

            scale = Random.Range(0.6f, 0.8f) * x;
        }
        else if (m_currentLevel > 10)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -6.0f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 4.0f), 0);

            scale = Random.Range(0.6f, 0.8f) * x;
        }
        else if (m_currentLevel > 5)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -5.4f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 3.0f), 0);

            scale = Random.Range(0.7f, 0.8f) * x;
        }
        else if(m_currentLevel == 1)
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -2.5f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 3.0f), 0);

            scale = Random.Range(0.8f, 0.8f) * x;
        }
        else
        {
            _eagle.GetComponent<Rigidbody2D>().velocity = new Vector2(Random.Range(-2.0f, -4.0f) * scaleDifference, 0);
            _eagle.transform.position += new Vector3(0, Random.Range(-4.0f, 1.0f), 0);

            scale = Random.Range(0.8f, 0.8f) * x;
        }

        _eagle.transform.localEulerAngles = Vector3.zero;
        _eagle.transform.localScale = new Vector3(scale, scale, scale);
        _eagle.GetComponent<Bird>().SetChant(m_currentBird);

        m_listBirds.Add(_eagle);

        m_currentEnemy = _eagle;
    }

    //Modes
    private void RefreshMode()
    {
        if (m_currentMode == 0)
        {
            m_currentLevel = PlayerPrefs.GetInt("Level");
        }
        else if (m_currentMode == 1)
        {
            m_currentLevel = PlayerPrefs.GetInt("LevelQuick");
        }
        else if (m_currentMode == 2)
        {
            m_currentLevel = PlayerPrefs.GetInt("LevelEndless");
        }

        ResetScore();
    }

    private void SetupLevel()
    {
        ZObjectMgr.Instance.ResetAll ();

        m_objectShop.SetActive(false);

        RefreshMode();
        ResetModeText();

        m_textLevel.color = m_colorTextSuccess;
        m_textScore.color = m_colorTextSuccess;

        m_objectMiss.SetActive(false);
        m_objectSuccess.SetActive(false);
        m_objectArrowMock.SetActive(false);

        m_textHit.gameObject.SetActive(true);

        m_objectHeadshot.SetActive(false);
        m_objectParticle.SetActive(false);
        m_objectTarget.SetActive(false);
        m_objectTutorial.SetActive(true);

        m_scriptBird.SetHP(m_currentLevel);
        m_scriptBird.Reset();

        if (m_currentLevel > 50)
        {
            m_scriptBird.SetMaxSpeed(2.5f);
            m_scriptBird.SetScale(0.65f);
        }
        else if (m_currentLevel > 25)
        {
            m_scriptBird.SetScale(0.7f);
            m_scriptBird.SetMaxSpeed(2);
        }
        else if (m_currentLevel > 10)
        {
            m_scriptBird.SetMaxSpeed(1.75f);
            m_scriptBird.SetScale(0.75f);
        }
        else if (m_currentLevel > 5)
        {
            m_scriptBird.SetMaxSpeed(1.5f);
            m_scriptBird.SetScale(0.8f);
        }
        else
        {
            m_scriptBird.SetMaxSpeed(1.3f);
            m_scriptBird.SetScale(0.85f);
        }

        ZAudioMgr.Instance.PlaySFX(m_audioButton);

        foreach (GameObject button in m_listButtons)
        {
            button.gameObject.SetActive(true);
        }

        m_eState = GAME_STATE.START;

        m_scriptBird.gameObject.transform.position = m_rootStartingPoint.transform.position;
        m_scriptBird.m_currentState = MTCHAR_STATES.SETUP;

        PlayerPrefs.Save();
    }

    private void ContinueLevel()
    {
        ZObjectMgr.Instance.ResetAll();

        m_textLevel.text = "Continue";
        m_textScore.text = string.Empty + m_currentScore;

        m_textLevel.color = m_colorTextSuccess;
        m_textScore.color = m_colorTextSuccess;

        m_objectMiss.SetActive(false);
        m_objectSuccess.SetActive(false);
        m_objectArrowMock.SetActive(false);

        m_textHit.gameObject.SetActive(true);

        m_objectParticle.SetActive(false);
        m_objectTarget.SetActive(false);
        m_objectTutorial.SetActive(true);

        ZAudioMgr.Instance.PlaySFX(m_audioButton);

        m_eState = GAME_STATE.START;
    }

    private void ResetScore()
    {
        m_textLevel.text    = "Level";
        m_currentScore      = m_currentLevel;
        m_textScore.text    = string.Empty + m_currentScore;
    }

    private void ShootArrow()
    {
        GameObject _arrow = ZObjectMgr.Instance.Spawn2D(m_prefabArrow.name, m_objectCharHead.transform.position - new Vector3(0.1f, 0.6f, 0));
        _arrow.GetComponent<Rigidbody2D>().isKinematic = false;
        _arrow.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);

        _arrow.transform.eulerAngles = m_objectCharHead.transform.eulerAngles + new Vector3(0, 0, -90);

        _arrow.GetComponent<Rigidbody2D>().AddForce(_arrow.transform.TransformDirection(new Vector2(0, 1600)));
        _arrow.transform.parent = m_objectRootArrows.transform;
        _arrow.GetComponent<BoxCollider2D>().enabled = true;

        ZAudioMgr.Instance.PlaySFX(m_audioShoot);
    }
}
