/*
 * Runs one delivery stage. The bike is frozen for a three-second opening, a 200-second timer then
 * counts down, and the stage fails if it shows zero first. Entering a layer-13 trigger parks the
 * bike and offers the bell button, and pressing it starts timed coroutines that orbit a camera,
 * show the customer and coins, add 1000 to the saved "TotalScore" and mark the level completed.
 * Panels are Canvas components toggled through enabled. Pausing sets Time.timeScale to 0, which
 * also halts every WaitForSeconds coroutine here.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

public class gameplay : MonoBehaviour
{
    private int totalscore;
	public Text txtscore;
    public Canvas success, delivered, failed,paused,settings;
    public Canvas BellButton;
    /// <summary>
    /// Set by OnTriggerEnter once parked; while true, Update stops refreshing time and its label,
    /// so both keep their last value.
    /// </summary>
    public bool Count;
	public Text Txttime;
	/// <summary>
	/// Seconds left; it counts down in scaled time and only after the opening, so pausing stops it.
	/// </summary>
	private float myTimer = 200f;
    /// <summary>
    /// Static, so it keeps its value across scene reloads; Start sets it and cameraSwitch clears
    /// it three seconds after start.
    /// </summary>
    public static bool startingCameraTrig = true;
	public GameObject rotatecamera,maincamera;
    public GameObject doller, dollerParticle;
	private int i;
	public GameObject arrow;
	private int distance;
	private float dist;
	public bool completed;
	public GameObject bike;
	public GameObject[] locations;
    public GameObject[] parkings;
    public GameObject[] civilians;
	private animateCharacter character;
	public bool park;
	public GameObject Arrowprefb;
	/// <summary>
	/// Whole seconds, floored from myTimer: 12.7 shows 12, and the stage fails when this reaches 0,
	/// that is, once myTimer drops below 1.
	/// </summary>
	private int time;
    public AudioClip otherClip, successClip,levelUpClip,failClip;
    AudioSource audio;
    public AudioClip sound_touch;
    AudioClip defaultClip;
    void Start()
    {
		UnityEngine.Advertisements.Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
		// The bike can neither move nor rotate until cameraSwitch lifts this three seconds later.
		bike.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		startingCameraTrig = true;
        audio = GetComponent<AudioSource>();
        audio.volume = 1f;
        defaultClip = audio.clip;
        character = FindObjectOfType(typeof(animateCharacter)) as animateCharacter;
        Screen.orientation = ScreenOrientation.Landscape;
        Time.timeScale = 1f;
        dollerParticle.gameObject.SetActive(false);
		txtscore.text = totalscore.ToString();
		// GetComponent on a Canvas returns the Canvas on the same object, so each field keeps its
		// panel; every panel starts hidden.
		delivered = delivered.GetComponent<Canvas>();
		delivered.enabled = false;
		success = success.GetComponent<Canvas>();
        success.enabled = false;
		settings = settings.GetComponent<Canvas>();
		settings.enabled = false;
		paused = paused.GetComponent<Canvas>();
        paused.enabled = false;
        failed = failed.GetComponent<Canvas>();
        failed.enabled   = false;
        BellButton = BellButton.GetComponent<Canvas>();
        BellButton.enabled = false;
        rotatecamera.SetActive(false);
        // After three seconds this releases the bike and lets the timer run.
        StartCoroutine("cameraSwitch");
        // Needs at least 10 entries in both parkings and civilians. All are hidden here, before
        // only the current stage's parking is shown ("P1".."P10" map to index 0..9).
        for (i = 0; i <= 9; ++i)
        {
            parkings[i].SetActive(false);
            civilians[i].SetActive(false);
        }
        
        if (MadLevelManager.MadLevel.arguments == "P1")
        {
            parkings[0].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P2")
        {
            parkings[1].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P3")
        {
            parkings[2].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P4")
        {
            parkings[3].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P5")
        {
            parkings[4].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P6")
        {
            parkings[5].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P7")
        {
            parkings[6].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P8")
        {
            parkings[7].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P9")
        {
            parkings[8].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P10")
        {
            parkings[9].SetActive(true);
        }
    }

	void Update()
	{
        // GetKey is true on every frame the key is held, so this opens the pause panel rather than
        // toggling it; Resume is the way back.
        if (Input.GetKey(KeyCode.Escape))
        {
            paused.enabled = true;
            audio.Stop();
            Time.timeScale = 0;
        }
        // Read from PlayerPrefs each frame, so the label picks up the 1000 that successwind saves.
        totalscore = PlayerPrefs.GetInt("TotalScore");
        txtscore.text = totalscore.ToString();
		if(!Count)
        {
            if (!startingCameraTrig)
            {
                myTimer -= Time.deltaTime;
            }
            time = Mathf.FloorToInt(myTimer);
		    Txttime.text = time.ToString();
		}
        // Fails the stage once when the timer shows zero, unless the success panel is already up.
        // Time.timeScale is 0 afterwards, so myTimer stops.
        if(time == 0 && !success.enabled && !failed.enabled)
        {
            audio.Stop();
            failed.enabled = true;
            AudioSource.PlayClipAtPoint(failClip,transform.position);
            Time.timeScale = 0;
        }
        // Once the bell shows the rotating camera, it orbits the bike a little each frame.
        if (rotatecamera.activeSelf)
        {
            rotatecamera.transform.RotateAround(bike.transform.position, new Vector3(0, 1, 0), Time.deltaTime * 5);
        }
    }

	/// <summary>
	/// Opens settings and freezes time only while the pause panel is hidden; the opt methods close
	/// it and set timeScale back to 1.
	/// </summary>
	public void settingwind()
	{
        if (!paused.enabled)
        {
            settings.enabled = true;
            Time.timeScale = 0;
        }
    }

    IEnumerator cameraSwitch()
    {
        yield return new WaitForSeconds(3f);
        startingCameraTrig = false;
		bike.rigidbody.constraints = RigidbodyConstraints.None;
    }

	/// <summary>
	/// Shows the success panel half a second after it starts, except for the arguments "L1", "L3"
	/// and "L6", which do nothing.
	/// </summary>
	IEnumerator mailcanvas()
	{
        yield return new WaitForSeconds(0.5f);
        if (MadLevelManager.MadLevel.arguments == "L1" || MadLevelManager.MadLevel.arguments == "L3" || MadLevelManager.MadLevel.arguments == "L6")
        {
        }
		else
		{
			success.enabled = true;
		}
    }
    /// <summary>
    /// On an Android device, outside the editor, this shows a Unity Ads video if one is ready and
    /// otherwise an AdMob interstitial. The panel is hidden at once, and the scene changes two
    /// seconds later in WaitForAnimation.
    /// </summary>
    public void nextlevel()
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
                AdMob.showInterstitial();
            }
        }
        StartCoroutine(WaitForAnimation());
        success.enabled = false;
    }

    /// <summary>
    /// Uses the same ad choice as nextlevel, falling back to LeadBoltWrapper.LoadInterstitial, then
    /// reloads the current scene by index. The reload resets instance fields such as myTimer, while
    /// static fields and PlayerPrefs keep their values.
    /// </summary>
    public void Restart()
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
                LeadBoltWrapper.LoadInterstitial();
            }
        }
        Application.LoadLevel(Application.loadedLevel);
        failed.enabled = false;
    }

    public void Resume()
    {
        Play_ButtonClickSound();
        audio.Play();
        Time.timeScale = 1f;
        paused.enabled = false;
    }

    /// <summary>
    /// Stop makes isPlaying false, so the click plays every time and waitSeconds brings back the
    /// looping default clip 0.1 s later. That wait counts scaled time, so after pause() it stalls
    /// until timeScale returns to 1.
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

    public void pause()
    {
        Play_ButtonClickSound();
        paused.enabled = true;
        Time.timeScale = 0;
    }

    public void mainmenu()
    {
        Play_ButtonClickSound();
        Application.LoadLevel("mainmenu");
    }

    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/search?q=lorletor");
    }
   
	/// <summary>
	/// Starts the delivery sequence and switches from the main camera to the rotating one aimed at
	/// the bike.
	/// </summary>
	public void BellBtn()
	{
        StartCoroutine("civilianActive");
        AudioSource.PlayClipAtPoint(otherClip,transform.position);
        BellButton.enabled = false;
		maincamera.SetActive(false);
		rotatecamera.SetActive (true);
		rotatecamera.transform.LookAt(bike.transform.position);
		// Update goes on turning it each frame, so the camera orbits the bike.
		rotatecamera.transform.RotateAround(bike.transform.position, new Vector3(0, 1, 0), Time.deltaTime * 5);
        StartCoroutine("dollerparticle"); 
    }

    IEnumerator dollerparticle()
    {
        yield return new WaitForSeconds(5f);
        doller.gameObject.SetActive(true);
        dollerParticle.gameObject.SetActive(true);
        AudioSource.PlayClipAtPoint(successClip,transform.position);

    }

    /// <summary>
    /// Timeline from the bell press: the civilian appears at 1 s, coins at 5 s (dollerparticle),
    /// the delivered panel and the +1000 at 7 s, and the success panel at 9 s.
    /// </summary>
    IEnumerator civilianActive()
    {
        StartCoroutine("successwind");
        yield return new WaitForSeconds(1f);

        if (MadLevelManager.MadLevel.arguments == "P1")
        {
            civilians[0].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P2")
        {
            civilians[1].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P3")
        { 
            civilians[2].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P4")
        {            
            civilians[3].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P5")
        {
            civilians[4].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P6")
        {
            civilians[5].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P7")
        {
            civilians[6].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P8")
        {
            civilians[7].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P9")
        {
            civilians[8].SetActive(true);
        }
        if (MadLevelManager.MadLevel.arguments == "P10")
        {
            civilians[9].SetActive(true);
        }
    }

	/// <summary>
	/// Adds 1000 to the saved TotalScore (for example, 3000 becomes 4000), which Update shows on
	/// the next frame. MarkLevelCompleted then records the level in the MadLevel profile, and
	/// WaitForAnimation reads completed.
	/// </summary>
	IEnumerator successwind()
	{
        yield return new WaitForSeconds(7f);
        delivered.enabled = true;
        int scr = PlayerPrefs.GetInt("TotalScore");
        PlayerPrefs.SetInt("TotalScore", scr + 1000);
        yield return new WaitForSeconds(2f);
        AudioSource.PlayClipAtPoint(levelUpClip, transform.position);
        delivered.enabled = false;
        success.enabled = true;
        completed = true;
        MarkLevelCompleted();
        
	}
	/// <summary>
	/// Only a collider on layer 13 counts as reaching the parking spot. It stops the timer display,
	/// hides both arrows and every parking spot, freezes the bike and shows the bell button.
	/// </summary>
	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.layer == 13)
		{
			Count = true;
            audio.Stop();
            BellButton.enabled = true;
			arrow.SetActive(false);
			Arrowprefb.SetActive (false);
			for (i = 0; i <= 9; ++i)
			{
                parkings[i].SetActive(false);
            }
			park = true;
			bike.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            park = true;
        }
   }

	/// <summary>
	/// Stores the steering choice under "optSteering", closes settings and resumes time; optSteer
	/// and optTilt differ only in the stored value.
	/// </summary>
	public void optTouch()
	{
        Time.timeScale = 1f;
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Touch");
        settings.enabled = false;
    }

	public void optSteer()
	{
        Time.timeScale = 1f;
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Steer");
        settings.enabled = false;
    }

	public void optTilt()
	{
        Time.timeScale = 1f;
        Play_ButtonClickSound();
        PlayerPrefs.SetString("optSteering", "Tilt");
        settings.enabled = false;
    }

	void MarkLevelCompleted()
	{
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
		completed = true;
	}

	/// <summary>
	/// Waits two seconds, then picks a destination. A completed level uses Continue when the
	/// MadLevel extension allows it, otherwise the next Level-type entry in the group, otherwise
	/// level select; an uncompleted level goes straight to level select.
	/// </summary>
	IEnumerator WaitForAnimation()
	{
		
		yield return new WaitForSeconds(2f);
		if (completed)
		{
			if (MadLevelManager.MadLevel.hasExtension && MadLevelManager.MadLevel.CanContinue())
			{
				MadLevelManager.MadLevel.Continue();
			}
			else if (MadLevelManager.MadLevel.HasNextInGroup(MadLevelManager.MadLevel.Type.Level))
			{
				
				MadLevelManager.MadLevel.LoadNextInGroup(MadLevelManager.MadLevel.Type.Level);
			}
			else
			{
				
				LoadLevelSelectScreen();
			}
		}
		else
		{
			LoadLevelSelectScreen();
		}
	}

	/// <summary>
	/// Prefers a level named "MainLevel" in the active configuration. Failing that, it loads the
	/// lowest-order Other-type level of the current group, and only logs an error when the group
	/// has none.
	/// </summary>
	public void LoadLevelSelectScreen()
	{
		if (MadLevelManager.MadLevel.activeConfiguration.FindLevelByName("MainLevel") != null)
		{
			MadLevelManager.MadLevel.LoadLevelByName("MainLevel");
		}
		else
		{
			string activeGroupName = MadLevelManager.MadLevel.currentGroupName;
			MadLevelManager.MadLevelConfiguration.Group activeGroup = MadLevelManager.MadLevel.activeConfiguration.FindGroupByName(activeGroupName);
			// For example, if the group holds Other levels with order 2 and 5, ascending order
			// puts 2 first and FirstOrDefault loads it.
			var levels = from level in MadLevelManager.MadLevel.activeConfiguration.levels
						 where level.groupId == activeGroup.id && level.type == MadLevelManager.MadLevel.Type.Other
						 orderby level.order ascending
						 select level;
			
			MadLevelManager.MadLevelConfiguration.Level first = levels.FirstOrDefault();
			if (first != null)
			{
				MadLevelManager.MadLevel.LoadLevelByName(first.name);
			}
			else
			{
				Debug.LogError("Cannot found level to get back to :-(");
			}
		}
	}
}
