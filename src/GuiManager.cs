/*
 * Drives the menus and in-level HUD of a Unity game. It switches between panels held in uiPanels
 * by index, answers UI buttons and a few keys, and keeps cash, kills, unlocked levels and the high
 * score in PlayerPrefs. Start branches on the active scene's build index: scene 0 sets up the menu
 * cameras and totals, while other scenes enable the gun, pick a skybox by the local hour and find
 * the player's controller and gun handler by tag. Pause, game over and level complete freeze or
 * restore Time.timeScale and show or remove banners through AdsManager. The "nextlevel" key
 * carries a choice across a scene load so that Start in scene 0 opens the right panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Linq;
using System;



public class GuiManager : MonoBehaviour {



    /// <summary>
    /// Set in Awake to the GuiManager that woke last, so other scripts can reach the GUI through
    /// the instance property without holding a reference.
    /// </summary>
    static GuiManager Instance;

    public static GuiManager instance {
        get {
            return Instance;
        }
    }

    public             bool                    unityAdsOnce;

    /// <summary>
    /// Indices used here: 0 main, 1 from OnPlay and levelsMenu, 2 from MenuPlay and levlsback, 3
    /// in-level HUD, 4 pause, 5 game over, 6 level complete, 7 guns and first play, 8 about, 9
    /// daily reward, 10 settings.
    /// </summary>
    public GameObject[]                uiPanels;


    /// <summary>
    /// rateus and contactForm light these, up to the number they are given.
    /// </summary>
    public GameObject[]                stars;
    public GameObject[]                simpleStar;

    public GameObject[]                stars2;
    public GameObject[]                stars3;
    public GameObject[]                simpleStar2;
    public GameObject[]                descriptionPanels;


    public GunHanddle                gunHanddle;
    public FPSController            FPSmotor;        
    public Slider                    zoomSlider;

    public GameObject                actionCam;

    public Button                    NextButton;


    /// <summary>
    /// Holds the last index passed to SetUiPanels; the Escape handling in Update reads it to decide
    /// between going back, quitting and leaving the level.
    /// </summary>
    public int                        currentPanel;

    /// <summary>
    /// Main camera pose saved in Start; SkipVideo puts the camera back here when it cuts the camera
    /// animation short.
    /// </summary>
    public Vector3                    cameraStartPos;
    public Quaternion                cameraStartRot;

    public Text                        aboutUsVersionText;

    /// <summary>
    /// Reset to 0 in Start. On game over in build index 1 it is added to TotalCash one for one, and
    /// SaveScore compares it with the stored high score.
    /// </summary>
    public int                        monstersKilled;

    /// <summary>
    /// Set to 1 by Run and 0 by Stop, and passed to SoundManager.PlayerRunning to start or stop the
    /// running sound.
    /// </summary>
    public float                    moveForward;

    public Text                        level6Kills;

    public Text                        logText;

    // For level 6
    public GameObject                level6KillsPanel;


    public Text                        highScore;

    public GameObject                bloodImage;

    public GameObject                headShot;

    public GameObject                hintImage;

    public GameObject                removeAdsButton;

    public GameObject                bullet1;
    public GameObject                bullet2;
    public GameObject                bullet3;

    public GameObject[]                scarImage;

    /// <summary>
    /// Run sets this and schedules RunFalse 0.2 s later; Start and OnPause also clear it.
    /// </summary>
    public            bool                runFlag;


    public ScrollRect            textDesc;

    // Reklam needed
    int adCounter;

    /// <summary>
    /// Counted up to 1000 by the valueChanged coroutine, one per frame; testValue2 is counted the
    /// same way in Update.
    /// </summary>
    public float testValue;
    public float testValue2;

    /// <summary>
    /// In a level, skybox1 is used with fog from hour 5 through hour 18 inclusive; skybox2 is used
    /// at other hours.
    /// </summary>
    public Material          skybox1;
    public Material          skybox2;

    public GameObject                  sprite;

    /// <summary>
    /// cam1 is the normal menu camera; Guns switches to cam2 and shows sprite, and GunsBack,
    /// settingsGUnsPAnel and dailyrewardGunsPanel switch back.
    /// </summary>
    public       GameObject                  cam1;
    public       GameObject                  cam2;

    public       Text                      totalcash;

    public Text totalkills_clear, totalkills_fail;


    public Text totalCash_clear, totalCash_fail;

    public Text levlsopen;

    public GameObject        mode;

    /// <summary>
    /// Awake runs before any Start, so instance is set before other scripts look it up in their
    /// Start.
    /// </summary>
    void Awake(){
        Instance = this;
    }

    void OnApplicationQuit() {
    }

    // Use this for initialization
    bool onceOnly;
    /// <summary>
    /// The later SetUiPanels calls override the earlier ones, so the panel left showing depends on
    /// the order of the checks below.
    /// </summary>
    void Start () {
        Debug.Log (PlayerPrefs.GetInt ("SelectedMission1")+ "WEWEWEWEWE111--==-=-=-=-=-");
        Debug.Log (PlayerPrefs.GetInt ("unlockedlevel")+ "WEWEWEWEWE111--==-=-=-=-=-");

        if (SceneManager.GetActiveScene().buildIndex == 0) {
            cam1.SetActive(true);
            cam2.SetActive (false);
            totalcash.text = PlayerPrefs.GetInt ("TotalCash").ToString ();
            // Shows the stored index plus one; a stored 2 displays "3".
            levlsopen.text = (PlayerPrefs.GetInt ("unlockedlevel")+1).ToString ();
            if (AdsManager.instance) {
                AdsManager.instance.destroy_banner ();
            }
            
        }
		
        DateTime dt = DateTime.Now;

        if (SceneManager.GetActiveScene().buildIndex != 0) {

            // Uses the gunHanddle assigned in the Inspector; the tag lookup further down replaces
            // it afterwards.
            gunHanddle.CurrentGun.GetComponent<Gun>().enabled = true;
            print (dt.Hour);
            // Hour 18 (18:00–18:59) still counts as day, and 19 and later use the night skybox
            // without changing fog.
            if (dt.Hour >= 5 && dt.Hour <= 18) {
                RenderSettings.skybox = skybox1;
                RenderSettings.fog = true;
                RenderSettings.fogDensity = 0.03f;
            } else {
                RenderSettings.skybox = skybox2;

            }
            // Removes the mode object five seconds into the level.
            Destroy (mode, 5f);
            if (AdsManager.instance) {
                AdsManager.instance.Show_Banner ();
                AdsManager.instance.ShowBanner ();
            }
           
        }

        StartCoroutine (valueChanged (1000f));
        adCounter               = 0;

        Debug.Log ("Time " + DateTime.Now);


        RunFalse ();
        Invoke ("DisableHint", 10);
        // Because gamestart is set to 1 here, the check below always finds it 1 in scene 0 and
        // takes the Animator-off branch.
        PlayerPrefs.SetInt ("gamestart", 1);
        PlayerPrefs.SetInt ("fisrtplay", 1);


        if (SceneManager.GetActiveScene ().buildIndex != 0) {
            FPSmotor = GameObject.FindGameObjectWithTag ("Player").GetComponent<FPSController> ();
            gunHanddle = GameObject.FindGameObjectWithTag ("Player").GetComponent<GunHanddle> ();

        }

        // GUI level 6
        if (SceneManager.GetActiveScene ().buildIndex == 1) {
            highScore.text = string.Empty + PlayerPrefs.GetInt ("highscore");

        } else {
        }


           
        monstersKilled          = 0;

        if (aboutUsVersionText != null) {
            aboutUsVersionText.text = "Version " + Application.version;
        }

        cameraStartPos          = Camera.main.transform.position;
        cameraStartRot          = Camera.main.transform.rotation;

        Debug.Log ("First Play " + PlayerPrefs.GetInt ("fisrtplay"));

        // There is no next level after number 10, so the Next button is made unclickable.
        if (LevelManager.levelnum == 10) {
            NextButton.interactable = false;
        }
        actionCam = GameObject.FindGameObjectWithTag ("actioncam");
        if (PlayerPrefs.GetInt ("gamestart") == 1 && SceneManager.GetActiveScene().buildIndex == 0) {

            Camera.main.GetComponent<Animator> ().enabled = false;

        } else {
            // Outside scene 0 this panel is replaced almost at once by the HUD panel 3 set below.
            SetUiPanels (9);
            CamAnimatorOff ();
        }


        // With the camera Animator off, the main panel opens after 1 s; if the Animator is still
        // on, it opens after 26 s so the camera animation can play first.
        if (SceneManager.GetActiveScene().buildIndex == 0 && Camera.main.GetComponent<Animator> ().enabled == false) {
            Invoke ("ShowMainPanel", 1);
        } else if (SceneManager.GetActiveScene().buildIndex == 0 && Camera.main.GetComponent<Animator> ().enabled == true) {
            Invoke ("ShowMainPanel", 26);


        } else {
            SetUiPanels (3);

        }
       


        // OnNext writes 1 when leaving any level other than build index 3. CancelInvoke cancels
        // every pending Invoke on this object, including ShowMainPanel and DisableHint, so the
        // delayed main panel cannot replace panel 1.
        if (PlayerPrefs.GetInt ("nextlevel") == 1) {
            Debug.Log ("Next");
            SetUiPanels (1);
            PlayerPrefs.SetInt ("nextlevel", 0);
            CancelInvoke ();
			 
        }
        // Value 4 comes from OnNext in build index 3 and opens panel 3 instead, again cancelling
        // the pending invokes.
        if (PlayerPrefs.GetInt ("nextlevel") == 4) {
            SetUiPanels (3);
            PlayerPrefs.SetInt ("nextlevel", 0);
            CancelInvoke ();

        }

        // check fisrtplay athor play
        if (PlayerPrefs.GetInt ("fisrtplay") == 0) {
            if (SceneManager.GetActiveScene().buildIndex == 0) {

                Debug.Log ("First Play");
                SetUiPanels (7);
                GameObject.FindGameObjectWithTag ("MainCamera").SetActive (false);

            }
        }
        Invoke ("CheckAdStatus", 2F);

            
    }

    public void ShowMainPanel(){
        SetUiPanels (0);
        if (AdsManager.instance) {
            AdsManager.instance.Show_Banner2 ();
        }

    }


    /// <summary>
    /// Opens panel 7 with cam2 and sprite showing; GunsBack undoes all three changes and returns to
    /// panel 0.
    /// </summary>
    public void Guns() {
        sprite.SetActive (true);
        SetUiPanels (7);
        cam1.SetActive (false);
        cam2.SetActive (true);


    }

    public void GunsBack() {
        sprite.SetActive (false);
        SetUiPanels (0);
        cam1.SetActive (true);
        cam2.SetActive (false);

    }

    /// <summary>
    /// Only sets the gamestart flag; the Animator itself is left as it is.
    /// </summary>
    public void CamAnimatorOff() {
        PlayerPrefs.SetInt ("gamestart", 1);

    }

    // Called from zoom custom slider
    public void ZoomValueChangeCheck(int val) {
        // Passes the slider value straight to the current gun as its zoom index.
        gunHanddle.CurrentGun.IndexZoom = val;

    }



    /// <summary>
    /// F fires as the shoot button does. On Escape, panel 1 goes back to 0, panel 0 quits, and any
    /// other panel leaves for MainMenu.
    /// </summary>
    void Update() {


        if (Input.GetKeyUp (KeyCode.F)) {
            Shoot ();


        }

        if (testValue2 < 1000) {
            testValue2+=1;
        }


       
        if (Input.GetKeyDown (KeyCode.Escape)) {
            if (currentPanel == 1) {
                SetUiPanels (0);
            } else if (currentPanel == 0) {
                Application.Quit ();

            } else {
                // Pause and level complete leave timeScale at 0, and the value stays in effect
                // after a scene load, so it is restored before loading.
                Time.timeScale = 1;
                SceneManager.LoadScene ("MainMenu");
            }
        }

    }

    public void Walk() {
        FPSmotor.Move (new Vector3 (0f, 0f, 1f));
    }

    /// <summary>
    /// Boost 2.7 and sound level 1; clearing the EventSystem selection stops the pressed button
    /// staying selected.
    /// </summary>
    public void Run() {

        runFlag = true;
        Invoke ("RunFalse", 0.2f);
        moveForward             = 1f;
        FPSmotor.Boost (2.7f);
        SoundManager.instance.PlayerRunning (moveForward);
        EventSystem.current.SetSelectedGameObject (null);
    }

    public void RunFalse() {
        runFlag = false;
    }


    /// <summary>
    /// Passes the same 2.7 boost as Run; only the 0 sent to PlayerRunning differs.
    /// </summary>
    public void Stop() {
        moveForward             = 0f;

        FPSmotor.Boost (2.7f);
        SoundManager.instance.PlayerRunning (moveForward);

    }

    public void Shoot() {


        gunHanddle.Shoot ();

    }  

    public void zoom1(int val) {
        
    }

    /// <summary>
    /// gunHanddle.Zoom toggles zoom first, so the zoom index is applied only when that toggle
    /// leaves the gun zooming.
    /// </summary>
    public void Zoom(int val) {
        gunHanddle.Zoom ();
        if (gunHanddle.CurrentGun.Zooming) {
            gunHanddle.CurrentGun.IndexZoom = val; 
        }
    }

    public void ZoomIn() {
        print ("zoom");
        // ZoomIn and ZoomOut step the zoom by +1 and −1 through gunHanddle.ZoomAdjust.
        gunHanddle.ZoomAdjust (1);
    }
    public void ZoomOut() {
        gunHanddle.ZoomAdjust (-1);
    }

    /// <summary>
    /// Shows only the panel at value and hides the rest; with 11 panels, SetUiPanels(4) shows index
    /// 4, and a value outside the array hides every panel.
    /// </summary>
    public void SetUiPanels(int value) {
        currentPanel = value;
        for (int i = 0; i < uiPanels.Length; i++) {
            if (i == value)
                uiPanels[i].SetActive (true);
            else if (uiPanels[i] != null)
                uiPanels[i].SetActive (false);
        }
    }

    /// <summary>
    /// Same one-shown rule as SetUiPanels, applied to descriptionPanels.
    /// </summary>
    public void SetDescriptionPanels(int value) {
        for(int i = 0; i < descriptionPanels.Length; i++) {
            if(i == value) {
                descriptionPanels[i].SetActive(true);
            } else {
                descriptionPanels[i].SetActive(false);
            }
        }
    }


    public void OnPlay() {
        SetUiPanels (1);
        SoundManager.instance.ButtonAudioSource.Play();
    }

    public void settings() {
        SetUiPanels (10);

        SoundManager.instance.ButtonAudioSource.Play();
    }

    /// <summary>
    /// Leaves the guns view before opening settings by restoring cam1 and hiding sprite.
    /// </summary>
    public void settingsGUnsPAnel() {
        SetUiPanels (10);
        sprite.SetActive (false);
        cam1.SetActive (true);
        cam2.SetActive (false);
        SoundManager.instance.ButtonAudioSource.Play();
    }

    /// <summary>
    /// Does not touch timeScale, so the gameplay clock keeps running behind panel 5 while the gun
    /// and action camera are off.
    /// </summary>
    public void OnGameOver() {
        PlayerPrefs.SetInt ("levelOpened", 1);
        if (AdsManager.instance) {
            AdsManager.instance.Show_Banner2 ();
        }
        gunHanddle.CurrentGun.GetComponent<Gun>().enabled = false;

        if (SceneManager.GetActiveScene().buildIndex == 1) {
            print ("monster killed " + monstersKilled);
            // Each kill is worth one cash in build index 1; 120 stored plus 7 kills saves 127.
            int cash = PlayerPrefs.GetInt ("TotalCash");
            cash += monstersKilled;
            PlayerPrefs.SetInt ("TotalCash", cash);
            print (cash);

        }

        totalCash_fail.text = PlayerPrefs.GetInt ("TotalCash").ToString();
        totalkills_fail.text = monstersKilled.ToString();

        SetUiPanels(5);
        actionCam.SetActive (false);
        // The interstitial and the "Fail" analytics events follow 0.1 s later.
        Invoke ("ShowInterstitialAd", 0.1f);

    }



    /// <summary>
    /// Every clear adds a flat 50 cash; 127 becomes 177.
    /// </summary>
    public void OnLevelComplete() {

		PlayerPrefs.SetInt ("levelOpened", 1);
        
        Debug.Log("Level complete GUI");

        int cash = PlayerPrefs.GetInt ("TotalCash");
        cash = cash + 50;
        PlayerPrefs.SetInt ("TotalCash", cash);
        print (cash);

        totalkills_clear.text = monstersKilled.ToString();
        totalCash_clear.text =PlayerPrefs.GetInt ("TotalCash").ToString();
        SetUiPanels(6);
        actionCam.SetActive (false);

        LevelManager.instance.LevelUnlocking();

        if (Application.loadedLevel == 2) {
            Debug.Log ("We ARe");
            // Unlocks one past the mission just cleared only when that mission is at or beyond the
            // stored unlock; clearing mission 4 with 4 stored saves 5, while clearing mission 2
            // with 5 stored changes nothing.
            if (PlayerPrefs.GetInt ("SelectedMission1") >= PlayerPrefs.GetInt ("unlockedlevel")) {
                PlayerPrefs.SetInt ("unlockedlevel", PlayerPrefs.GetInt ("SelectedMission1")+1);
            }
            Debug.Log ("_____mission complete"+PlayerPrefs.GetInt ("SelectedMission1")+"1111111111111111111111");

        }
        if (Application.loadedLevel == 3) {
            Debug.Log ("We ARe");
            // Build index 3 keeps its own pair of keys, SelectedMission and unlockedlevel2, with
            // the same rule.
            if (PlayerPrefs.GetInt ("SelectedMission") >= PlayerPrefs.GetInt ("unlockedlevel2")) {
                PlayerPrefs.SetInt ("unlockedlevel2", PlayerPrefs.GetInt ("SelectedMission")+1);

            }

        }



#region Ad Code
        // Shows the preloaded interstitial if one is ready; otherwise it schedules
        // ShowInterstitialAd instead.
        if (InterstitialAdTest.Instance && InterstitialAdTest.Instance.isLoaded) 
        {
            InterstitialAdTest.Instance.ShowInterstitial();
        } 
        else 
        {
            Invoke("ShowInterstitialAd", 0.2f);
        }

#endregion Ad Code
        // onceOnly limits this banner to the first level complete seen by this GuiManager.
        if (AdsManager.instance && !onceOnly) {
            AdsManager.instance.Show_Banner2 ();
            onceOnly = true;
        }
        // Freezes gameplay behind panel 6; OnNext, OnRestart and OnMainMenu set timeScale back to
        // 1.
        Time.timeScale = 0;
        
    }

    /// <summary>
    /// Disables the gun at once and opens the level-complete screen three seconds later.
    /// </summary>
    public void OnLevelCompleteDM() {

        gunHanddle.CurrentGun.GetComponent<Gun>().enabled = false;
        Invoke ("OnLevelComplete", 3);

    }


    public void OnAboutUsBack() {
        SetUiPanels(0);
    }

    public void levlsback() {
        SetUiPanels (2);
        if (AdsManager.instance) {
            AdsManager.instance.Show_Banner2 ();
        }

    }
    public void dailyreward() {
        SetUiPanels (9);

    }

    public void dailyrewardGunsPanel() {
        SetUiPanels (9);
        sprite.SetActive (false);
        cam1.SetActive (true);
        cam2.SetActive (false);

    }
    public void OnAboutUs() {
        SetUiPanels(8);
    }

    public void OnQuit() {
        Application.Quit();
    }

    /// <summary>
    /// Stops the camera animation and restores field of view 60 and the pose saved in Start before
    /// showing the main panel.
    /// </summary>
    public void SkipVideo() {
        Camera.main.GetComponent<Animator>().enabled = false;
        Camera.main.fieldOfView = 60;
        Camera.main.transform.position = cameraStartPos;
        Camera.main.transform.rotation = cameraStartRot;
        SetUiPanels(0);
    }
    



    //Invoked on the Start button.
    public void OnStartLevel() {
        SoundManager.instance.ButtonAudioSource.Play();
        StartCoroutine (TapToPlay ());
    }

    /// <summary>
    /// Shows the three bullets 0.2 s apart and starts the level about 0.6 s after the tap.
    /// WaitForSeconds runs on scaled time, so this needs timeScale above 0.
    /// </summary>
    IEnumerator TapToPlay() {

        bullet1.SetActive (true);

        yield return new WaitForSeconds (0.2f);

        bullet2.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        bullet3.SetActive (true);
        yield return new WaitForSeconds (0.2f);
        LevelManager.instance.StartLevel ();


    }






    /// <summary>
    /// Shows a Unity Ads ad only if one is ready, then logs the pause event to the analytics
    /// manager and to Firebase.
    /// </summary>
    public void pauseAd() {

        if (UnityEngine.Advertisements.Advertisement.IsReady ()) {
            UnityEngine.Advertisements.Advertisement.Show ();
            print ("Ads");
        }
        if (AnalyticsManager.instance) {
            AnalyticsManager.instance.SendAnalyticsHit ("pause");
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent ("onpause",
            "percent1", 2.4f);
    }


    #region Ingame Gui Callbacks

    // Called by the Pause Button
    public void OnPause() {



        // Hides the blood, headshot and scar overlays and stops running so nothing is left over
        // behind the pause panel.
        PlayerPrefs.SetInt ("levelOpened", 1);
        if (AdsManager.instance) {
            AdsManager.instance.Show_Banner2 ();
        }
        if (bloodImage.activeSelf) {
            bloodImage.SetActive (false);

        }
        if (headShot.activeSelf) {
            headShot.SetActive (false);
        }

        // Expects scarImage to hold at least four entries.
        scarImage [0].SetActive (false);
        scarImage [1].SetActive (false);
        scarImage [2].SetActive (false);
        scarImage [3].SetActive (false);

        RunFalse ();
        Stop ();
        SoundManager.instance.ButtonAudioSource.Play();
        SetUiPanels (4);
        actionCam.SetActive (false);
        // The counter goes back to 0 on every second pause.
        adCounter++;
        gunHanddle.CurrentGun.GetComponent<Gun>().enabled = false;
        if (adCounter == 2) {
            adCounter = 0;
        }
        // Freezes gameplay; OnResume reverses each step here and shows the HUD panel 3 again.
        Time.timeScale = 0;

    }

        


    // Called by the Resume Button inside of the pause menu panel.
    public void OnResume() {

        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner2 ();
        }

        gunHanddle.CurrentGun.GetComponent<Gun>().enabled = true;
        SoundManager.instance.ButtonAudioSource.Play();
        actionCam.SetActive (true);
        Time.timeScale = 1;
        SetUiPanels (3);

    }

    public void ShowRewardedVideo() {
        // Unity Ads reports the outcome to HandleShowResult.
        ShowOptions options = new ShowOptions ();
        options.resultCallback = HandleShowResult;
        Advertisement.Show ("rewardedVideo", options);

    }

    void HandleShowResult(ShowResult result) {

        // Only a finished video pays, adding 20 cash and refreshing the menu total; skipped and
        // failed videos only log.
        if (result == ShowResult.Finished) {
            int cash = PlayerPrefs.GetInt ("TotalCash");
            cash += 20;
            PlayerPrefs.SetInt ("TotalCash", cash);
            print (cash);
            Debug.Log ("Video completed - Offer a reward to the player");

            totalcash.text = PlayerPrefs.GetInt ("TotalCash").ToString ();

        } else if (result == ShowResult.Skipped) {
            Debug.LogWarning ("Video was skipped - Do NOT reward the player");

        } else if (result == ShowResult.Failed) { 
            Debug.LogError ("Video failed to show");
        }
    }


    public void MenuPlay() {

        SetUiPanels(2);
    }
    public void levelsMenu() {
        SetUiPanels (1);
    }



    /// <summary>
    /// Lights stars[0] up to stars[num−1], so num 3 lights three, then opens the store page. The
    /// loop stops at simpleStar.Length, however large num is.
    /// </summary>
    public void rateus(int num) {

        for (int i = 0; i < simpleStar.Length; i++) {

            if (i < num) {
                stars [i].SetActive (true);
            }
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiedefence");

    }
    public void contactForm(int num) {

        




        for (int i = 0; i< simpleStar.Length; i++) {

            if (i < num) {
                stars [i].SetActive (true);
            }
        }
        Application.OpenURL("https://studio.example/contact/");


    }



    /// <summary>
    /// Same as rateus, using the stars2 set on the completion panel.
    /// </summary>
    public void completerateus(int num) {

        for (int i = 0; i < simpleStar2.Length; i++) {

            if (i < num) {
                stars2 [i].SetActive (true);
            }
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiedefence");

    }
    public void CompletecontactForm(int num) {


        for (int i = 0; i < simpleStar2.Length; i++) {

            if (i < num) {
                stars2 [i].SetActive (true);
            }
        }
        Application.OpenURL("https://studio.example/contact/");


    }

    /// <summary>
    /// Same pattern for the pause panel, lighting stars3 before opening the contact page.
    /// </summary>
    public void pausecontactForm(int num) {


        for (int i = 0; i < stars3.Length; i++) {

            if (i < num) {
                stars3 [i].SetActive (true);
            }
        }
        Application.OpenURL("https://studio.example/contact/");


    }



    public void pauseterateus(int num) {

        for (int i = 0; i < stars3.Length; i++) {

            if (i < num) {
                stars3 [i].SetActive (true);
            }
        }
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombiedefence");

    }

    public void more()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");


    }

    /// <summary>
    /// Removes both banners and restores the clock and gun before reloading the current scene by
    /// name. LoadScene finishes on a later frame, so the calls after it still run here.
    /// </summary>
    public void OnRestart()
    {
        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner2 ();
            AdsManager.instance.destroy_banner ();
        }
        gunHanddle.CurrentGun.GetComponent<Gun>().enabled = true;
        Time.timeScale = 1;
        SoundManager.instance.ButtonAudioSource.Play();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner ();
        }
    }

    public void OnMainMenu() {
        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner2 ();
            AdsManager.instance.destroy_banner ();
        }

        SoundManager.instance.ButtonAudioSource.Play();
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner ();
        }

    }

    public void link() {

        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zombietarget");

    }
    /// <summary>
    /// Always returns to scene 0 and leaves "nextlevel" for its Start to read: 4 from build index
    /// 3, 1 from any other scene.
    /// </summary>
    public void OnNext() {
        if (AdsManager.instance) {
            AdsManager.instance.destroy_banner2 ();
            AdsManager.instance.destroy_banner ();
        }
        Time.timeScale = 1;

        int level = SceneManager.GetActiveScene().buildIndex ;

        if (level != 3) {
            PlayerPrefs.SetInt ("nextlevel", 1);
        }

        if (level == 3)
            PlayerPrefs.SetInt ("nextlevel", 4);

        SoundManager.instance.ButtonAudioSource.Play();
        SceneManager.LoadScene(0);

    }


   


    /// <summary>
    /// Shows an interstitial and requests the next one at once, then logs the "Fail" and "onFail"
    /// events; level complete calls this too when no test interstitial is loaded.
    /// </summary>
    public void ShowInterstitialAd()
    {
        if (AdsManager.instance) {
            AdsManager.instance.ShowInterstitial ();
            AdsManager.instance.RequestInterstitial ();
        }
        if (AnalyticsManager.instance) {
            AnalyticsManager.instance.SendAnalyticsHit ("Fail");
        }
        Firebase.Analytics.FirebaseAnalytics.LogEvent ("onFail",
            "percent1", 2.4f);
    }





#endregion Ingame Gui Callbacks

    public void ShowScarOnHit(){
        // Random.Range with int bounds excludes the upper bound, so any scar index is valid.
        // Turning it off and on again runs its enable handling even if it was already showing.
        int randomValue = UnityEngine.Random.Range (0, scarImage.Length);
        scarImage [randomValue].SetActive (false);
        scarImage [randomValue].SetActive (true);
    }
        /// <summary>
        /// Same off-then-on restart for the headshot marker.
        /// </summary>
        public void ShowHeadShot()
        {
            headShot.SetActive(false);
            headShot.SetActive(true);
        }

    public void SaveScore()
        {
            // Saves only on a strictly higher kill count; 12 kills against a high score of 12
            // changes nothing.
            if (monstersKilled > PlayerPrefs.GetInt("highscore"))
            {
                PlayerPrefs.SetInt("highscore", monstersKilled);
                highScore.text = string.Empty + PlayerPrefs.GetInt("highscore");
            }
        }



    /// <summary>
    /// Runs 10 s after Start unless a "nextlevel" branch cancelled the pending invokes.
    /// </summary>
    public void DisableHint() {
        hintImage.SetActive (false);
    }

    public void ShareAppUrl()
        {
            SocialNetworks.ShareURL("Fight With Zombies | Play Now !", "https://play.google.com/store/apps/details?id=com.example.zombiedefence&referrer=utm_source%3Dzombieshooting");

        }

    void valueChangedMeth(float target){
        while (testValue < target) {
            testValue +=1;
        } 
    }


    /// <summary>
    /// Adds 1 to testValue each frame, so starting from 0 it reaches 1000 after 1000 frames.
    /// </summary>
    IEnumerator valueChanged(float target){
        while (testValue < target) {
            testValue +=1;
            yield return null;
        }


    }

   


    void CheckAdStatus()
        {

        
        }

    }
