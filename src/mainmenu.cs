/*
 * Drives the main menu. Panels are Canvas components toggled through enabled, and while one is
 * open the five menu buttons are disabled so they stop taking clicks. On start it sets the saved
 * "Score" to 0 and "ads" to 1 and sets up the ad networks. Steering choices go under
 * "optSteering", the key the gameplay settings also write.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mainmenu : MonoBehaviour
{
    /// <summary>
    /// exitwind and ratewind can be visible together, since ratewind1 shows both.
    /// </summary>
    public Canvas exitwind, ratewind,settingwind;
    public Button playbtn, morebtn, ratebtn, settingbtn,volumeBtn,shareBtn;
    public AudioClip sound_touch;
    AudioSource audio;
    AudioClip defaultClip;
    void Start()
    {
        UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
        Screen.orientation = ScreenOrientation.Landscape;
        Time.timeScale = 1f;
        audio = GetComponent<AudioSource>();
        audio.volume = 1f;
        defaultClip = audio.clip;
        exitwind = exitwind.GetComponent<Canvas>();
        ratewind = ratewind.GetComponent<Canvas>();
        settingwind=settingwind.GetComponent<Canvas>();
        settingwind.enabled = false;
        volumeBtn = volumeBtn.GetComponent<Button>();
        playbtn = playbtn.GetComponent<Button>();
        morebtn = morebtn.GetComponent<Button>();
        ratebtn = ratebtn.GetComponent<Button>();
        shareBtn = shareBtn.GetComponent<Button>();
        settingbtn = settingbtn.GetComponent<Button>();
        exitwind.enabled = false;
        ratewind.enabled = false;
        // Written on every visit to this scene, so any earlier "Score" is cleared; "TotalScore" is
        // left alone.
        PlayerPrefs.SetInt("Score", 0);
        PlayerPrefs.SetInt("ads", 1);
        PlayerPrefs.Save();
        AdNetworkID_Android.LoadAdNetworks();
        AdNetworkID_Android.loadMainMenu();
    }

    /// <summary>
    /// Stop makes isPlaying false, so the click always plays, and waitSeconds restarts the looping
    /// default clip 0.1 s later.
    /// </summary>
    void Play_ButtonClickSound()
    {
        audio.Stop();
        if (!audio.isPlaying)
        {
            audio.clip = sound_touch;
            audio.volume = 1f;
            audio.loop = false;
            audio.Play();
            StartCoroutine("waitSeconds");
        }
    }

    IEnumerator waitSeconds()
    {
        yield return new WaitForSeconds(0.1f);
        audio.clip = defaultClip;
        audio.loop = true;
        audio.Play();
    }

    /// <summary>
    /// Requests a Chartboost interstitial, then loads the scene named "MadLevel".
    /// </summary>
    public void play()
    {
        Play_ButtonClickSound();
        Chartboost.CBBinding.showInterstitial("default");
        Application.LoadLevel("MadLevel");
    }

    public void ratewind1()
    {
        Play_ButtonClickSound();
        ratewind.enabled = true;
        exitwind.enabled = true;
        playbtn.enabled = false;
        settingbtn.enabled = false;
        ratebtn.enabled = false;
        morebtn.enabled = false;
        shareBtn.enabled = false;
    }

    /// <summary>
    /// On an Android device, outside the editor, this shows a Unity Ads video if ready and
    /// otherwise a LeadBolt alert. It then opens the store page for
    /// AdNetworkID_Android.PACKAGE_NAME.
    /// </summary>
    public void rateUrl()
    {
        Play_ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            if (UnityEngine.Advertisements.Advertisement.isReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else
            {
                LeadBoltWrapper.LoadAlert();
            }
        }
        Application.OpenURL("market://details?id=" + AdNetworkID_Android.PACKAGE_NAME);
    }

    public void moregames()
    {
        Play_ButtonClickSound();
        if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
        {
            if (UnityEngine.Advertisements.Advertisement.isReady())
            {
                UnityEngine.Advertisements.Advertisement.Show();
            }
            else
            {
                LeadBoltWrapper.LoadOfferWall();
            }
        }
        Application.OpenURL(AdNetworkID_Android.MORE_APPS_URL);
    }

    public void exit()
    {
        Play_ButtonClickSound();
        exitwind.enabled = true;
        playbtn.enabled = false;
        settingbtn.enabled = false;
        ratebtn.enabled = false;
        morebtn.enabled = false;
        shareBtn.enabled = false;
    }

    /// <summary>
    /// Application.Quit has no effect in the editor, where only timeScale changes.
    /// </summary>
    public void yespressed()
    {
        Time.timeScale = 0f;
        Application.Quit();
    }

    public void fbLink()
    {
        Play_ButtonClickSound();
        Application.OpenURL("https://www.facebook.com/lorletor");
    }

    /// <summary>
    /// Closes only the exit panel and re-enables the buttons; ratewind stays as it was.
    /// </summary>
    public void Nopressed()
    {
        Play_ButtonClickSound();
        exitwind.enabled = false;
        playbtn.enabled = true;
        settingbtn.enabled = true;
        ratebtn.enabled = true;
        morebtn.enabled = true;
        shareBtn.enabled = true;
    }

    public void settingWindow()
    {
        Play_ButtonClickSound();
        settingwind.enabled = true;
        playbtn.enabled = false;
        settingbtn.enabled = false;
        ratebtn.enabled = false;
        morebtn.enabled = false;
        shareBtn.enabled = false;
    }

    /// <summary>
    /// Reloading the menu runs Start again, which resets "Score" and repeats the ad setup.
    /// </summary>
    public void back()
    {
        Play_ButtonClickSound();
        Application.LoadLevel("mainMenu");
    }

    /// <summary>
    /// Stores the choice and closes settings, restoring all five buttons; optSteer and optTouch
    /// differ only in the stored value.
    /// </summary>
    public void optTilt()
    {
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Tilt");
        settingwind.enabled = false;
        playbtn.enabled = true;
        settingbtn.enabled = true;
        ratebtn.enabled = true;
        morebtn.enabled = true;
        shareBtn.enabled = true;
    }

    public void optSteer()
    {
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Steer");
        settingwind.enabled = false;
        playbtn.enabled = true;
        settingbtn.enabled = true;
        ratebtn.enabled = true;
        morebtn.enabled = true;
        shareBtn.enabled = true;
    }

    public void optTouch()
    {
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Touch");
        settingwind.enabled = false;
        playbtn.enabled = true;
        shareBtn.enabled = true;
        ratebtn.enabled = true;
        morebtn.enabled = true;
        settingbtn.enabled = true;
    }

    /// <summary>
    /// Any volume above 0 counts as on, so 0.5 mutes. AudioListener.volume is global and outlives
    /// the scene but is not saved here; the button sprite is loaded from Resources as "off" or
    /// "on".
    /// </summary>
    public void triggerAudio()
    {
        Play_ButtonClickSound();
        if (AudioListener.volume > 0f)
        {
            AudioListener.volume = 0f;
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("off");
        }
        else
        {
            AudioListener.volume = 1f;
            volumeBtn.GetComponent<Image>().sprite = Resources.Load<Sprite>("on");
        }
    }

    /// <summary>
    /// Shows an HZInterstitialAd and swaps the rating panel for the exit panel; the menu buttons
    /// stay disabled.
    /// </summary>
    public void later()
    {
        Play_ButtonClickSound();
        HZInterstitialAd.show("default");
        ratewind.enabled = false;
        exitwind.enabled = true;
    }

    /// <summary>
    /// On every frame Escape is held, this opens the rating panel unless settings is showing. It
    /// never closes a panel.
    /// </summary>
    void Update()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            if (!settingwind.enabled)
            {
                ratewind.enabled = true;
                playbtn.enabled = false;
                settingbtn.enabled = false;
                ratebtn.enabled = false;
                morebtn.enabled = false;
                shareBtn.enabled = false;
            }
        }
    }
}
