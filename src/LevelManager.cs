/*
 * Tracks the chosen level, runs the delayed scene loads behind a filling loading bar, and unlocks
 * level buttons from saved prefs. Menu buttons call LoadLevel, MissionLevel, StartLevel or the two
 * menu methods. Each of these either shows the loading image, starts the bar filling in Update and
 * invokes a loader by name two seconds later, or switches a GuiManager panel. In build index 2,
 * Start copies that level's kill target and Update reports completion once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
public class LevelManager : MonoBehaviour {
    private static LevelManager Instance;//Single Instance Of The Class
    public static LevelManager instance
    {
        get
        {
            return Instance;
        }
    }
    public GameObject loadingImge;
    public int currentlevelNo;
    public int currentlevelIndex;
    /// <summary>
    /// Static, so the number set in LoadLevel survives the scene load and is read in the next scene
    /// by Start here and by OrcGenerator.
    /// </summary>
    public static int levelnum;
    /// <summary>
    /// Kill targets indexed by levelnum minus 1, so level 1 reads entry 0.
    /// </summary>
    public int []levelKills;
    public int currentLevelKills;
    public Button[] levelButtons;//For Unlocking Level Buttons...
    public Button[] levelButtons2;//For Unlocking Level Buttons...
    public GameObject[] locks;//For Unlocking Level Buttons...
    public GameObject[] locks2;//For Unlocking Level Buttons...
    public bool onceFlag;
    public Text toalnum;
   

    /// <summary>
    /// fill and loadingBar are set together by the load methods, and Update grows the bar only
    /// while fill is true.
    /// </summary>
    bool fill;
    GameObject loadingBar;
    /// <summary>
    /// Selects what storeLevel does: 1 reloads GamePlay, 2 opens panel 1, 3 opens panel 3, and any
    /// other value, including the default 0, does nothing.
    /// </summary>
    int storedChoice;
    void Awake()
    {
        Instance = this; //Creating Reference Of This Class...
    }
    void Start()
    {
        onceFlag = true;
        currentlevelIndex = SceneManager.GetActiveScene().buildIndex;
        if (currentlevelIndex == 0)
        {
            loadingImge.SetActive(false);
        }
        if (currentlevelIndex == 2)
        {
            // levelnum must be at least 1 and within levelKills here, or the index throws.
            currentLevelKills = levelKills[levelnum - 1];
            toalnum.text = currentLevelKills.ToString();
        }
        ResetLevelButtons();//Lets Unlock Buttons...
        ResetLevelButtons2();//Lets Unlock Buttons...
    }
    void Update()
    {
        // onceFlag lets OnLevelCompleteDM run once when the kills reach zero, not every frame.
        if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            if (currentLevelKills <= 0 && currentlevelIndex != 0 && onceFlag)
            {
                onceFlag = false;
                print("complete");
                Debug.Log("OnLevelCompleteDM");
                GuiManager.instance.OnLevelCompleteDM();
            }
        }
        if (fill)
        {
            // At 0.9 per second the bar reaches 1 after about 1.1 s, before the 2-second Invoke
            // loads the scene.
            loadingBar.GetComponent<Image>().fillAmount += 0.9F * Time.deltaTime;
        }
    }
    public void storeLevel()
    {
        if (storedChoice == 1)
        {
            
                loadingImge.SetActive(true);
                fill = true;
                loadingBar = loadingImge.transform.GetChild(0).gameObject;
            if (AdsManager.instance)
            {
                AdsManager.instance.destroy_banner2();
            }
            Invoke("loadleveldelay", 2);
        }
        else if (storedChoice == 2)
        {
            if (AdsManager.instance)
            {
                AdsManager.instance.destroy_banner2();
            }
            GuiManager.instance.SetUiPanels(1); //Go To Level Select Panel
        }
        else if (storedChoice == 3)
        {
            if (AdsManager.instance)
            {
                AdsManager.instance.destroy_banner2();
            }
            GuiManager.instance.SetUiPanels(3);
        }
    }//Loads The Desired Level...
    public void LoadLevel(int levelNo)
    {
        if (AdsManager.instance)
        {
            AdsManager.instance.RequestInterstitial();
        }
        if (SoundManager.instance)
        {
            SoundManager.instance.ButtonAudioSource.Play();
        }
        // The number goes to the instance field, the static levelnum and the SelectedMission1 pref
        // before GamePlay 1 loads.
        currentlevelNo = levelNo; //New Level To Play
        levelnum = currentlevelNo;
        PlayerPrefs.SetInt("SelectedMission1", levelNo);
        loadingImge.SetActive(true);
        fill = true;
        loadingBar = loadingImge.transform.GetChild(0).gameObject;
        if (AdsManager.instance)
        { 
        }
        Invoke("loadleveldelay1", 2);
        print(currentlevelNo);
    } //Loads The Desiered Level...
    public void MissionLevel(int levelNo)
    {
        // Unlike LoadLevel, this assumes the sound manager exists and throws if it is missing.
        if (AdsManager.instance)
        {
            AdsManager.instance.RequestInterstitial();
        }
        SoundManager.instance.ButtonAudioSource.Play();
       
        // Saved under SelectedMission, a different key from LoadLevel's, and MissionMode loads two
        // seconds later.
        PlayerPrefs.SetInt("SelectedMission", levelNo);
        loadingImge.SetActive(true);
        fill = true;
        loadingBar = loadingImge.transform.GetChild(0).gameObject;
        if (AdsManager.instance)
        {
        }
        Invoke("loadleveldelay2", 2);
    }

    //Loads The Desiered Level...
    public void levelsMenu(){
        storedChoice = 2;
        storeLevel();
    }
    public void levelsMenu2()
    {
        storedChoice = 3;
        storeLevel();
    }
    //Restarts Current Level...
    public void StartLevel(){
        storedChoice = 1;
        storeLevel();
    } //Play The Current Level...
    public void LevelUnlocking()
    {
        if ((levelnum) > PlayerPrefs.GetInt("unlockedlevel") && onceFlag)
        {
        }
    }//Levels Locked And unlocked...
    public void ResetLevelButtons(){
		// A null first slot means the scene has no level buttons, so nothing is set.
		if(levelButtons[0]==null){
			return;
		}
        // The achievement unlock is requested every time this runs with unlockedlevel at 2 or 3.
        if (PlayerPrefs.GetInt("unlockedlevel") == 2)
        {
            playServiceScript.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_2");
        }
        if (PlayerPrefs.GetInt("unlockedlevel") == 3)
        {
            playServiceScript.UnlockAchievement("ACHIEVEMENT_ID_LEVEL_3");
        }
        // Index 0 is left as it is in the scene, and button a opens only while a is below
        // unlockedlevel; unlockedlevel 3 opens buttons 1 and 2 and locks 3 onward.
        for (int a = 1; a < levelButtons.Length; a++) {
			if(a < PlayerPrefs.GetInt("unlockedlevel"))
			{
                UnityEngine.Debug.Log("************************************************************************************");
                levelButtons[a].interactable = true;
				locks[a].SetActive(false);

			}else {
                UnityEngine.Debug.Log("-===============--------------------================================------------------=-=-=-=-=-=----=-=");
                levelButtons[a].interactable = false;
				locks[a].SetActive(true);
			
			}
		}
	}//Reset Or Lock More LEvels...
    public void ResetLevelButtons2()
    {
        if (levelButtons2[0] == null)
        {
            return;
        }
        // This list starts at 0 and uses <=, so unlockedlevel2 at 0 opens button 0 only.
        for (int a = 0; a < levelButtons2.Length; a++)
        {
            if (a <= PlayerPrefs.GetInt("unlockedlevel2"))
            {
                levelButtons2[a].interactable = true;
                locks2[a].SetActive(false);

            }
            else
            {
                levelButtons2[a].interactable = false;
                locks2[a].SetActive(true);

            }
        }
    }//Reset Or Lock More LEvels...

    /// <summary>
    /// The three loaders are invoked by name through strings, so renaming them stops the delayed
    /// loads.
    /// </summary>
    public void loadleveldelay()
    {
        SceneManager.LoadScene("GamePlay");
    }
    public void loadleveldelay1()
    {
        if (AdsManager.instance)
        {
        }
        SceneManager.LoadScene("GamePlay 1");
    }
    public void loadleveldelay2()
    {
        if (AdsManager.instance)
        {
        }
        SceneManager.LoadScene("MissionMode");
    }
}
