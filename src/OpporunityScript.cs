/*
 * Runs a timed offer. When a returned-level flag or a pending offer is stored in PlayerPrefs, it
 * shows an offer button and counts down m_TimerinMins minutes from a saved start time, recomputed
 * once per second. Pressing the button stops the countdown and plays a rewarded video. The video's
 * callbacks either re-show the button or unlock the next level tier and advance the stored offer
 * step.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class OpporunityScript : MonoBehaviour {
	/// <summary>
	/// Static, so it is shared across instances. Start resets it to false.
	/// </summary>
	public static bool m_isStarted = false;
	public bool m_LevelBacked;
	[Range(1,20)]
	public int m_TimerinMins;
	public int m_CurrentChoiceNuber;
	public Text m_timerText;
	public Text m_ChoiceText;
	private int TimeLimit;
	private int ElapsedTime;
	private int mm;
	private int ss;
	private DateTime currentDate;
	private double result;
	public GameObject OfferButton;
	public static OpporunityScript Instance;
	// Use this for initialization
	void Start () {
		
		if(Instance == null)
		Instance = this;
		
		m_isStarted = false;
		m_LevelBacked = false;
		// Seconds allowed; for example, 5 minutes gives 300.
		TimeLimit = m_TimerinMins * 60;
		OfferButton.gameObject.SetActive(false);
		// Offer step 3 is stored after level 7 is unlocked, so nothing is started.
		if (PlayerPrefs.GetInt ("offer") == 3)
		{
			return;	
		}
		else
		{
			CheckofStatus ();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		// mm and ss are not zero-padded, so 2:05 shows as "2 : 5".
		if(m_LevelBacked)
		m_timerText.text = mm + " : " + ss;
	}
	
	void CheckofStatus()
	{
		print ("Levelopened = " + PlayerPrefs.GetInt ("levelOpened"));
		if (PlayerPrefs.GetInt ("levelOpened") == 1)
		{
			print ("Levelopened = " + PlayerPrefs.GetInt ("levelOpened"));
			PlayerPrefs.SetInt ("levelOpened", 0);
			m_LevelBacked = true;
		}
		// An offer left pending by an earlier session resumes its countdown from the start time
		// saved then.
		if (PlayerPrefs.GetInt ("OfferAvailable") == 1 && !m_isStarted)
		{
			InvokeRepeating ("StartTimer", 0f, 1f);
			OfferButton.gameObject.SetActive (true);
			m_isStarted = true;
			m_LevelBacked = true;
		}
		// Only a fresh start saves the current time as the countdown origin, stored as a binary
		// DateTime string.
		if (m_LevelBacked && !m_isStarted)
		{
         
			m_isStarted = true;
			PlayerPrefs.SetString ("SystemSavedTime", DateTime.Now.ToBinary ().ToString ());
			OfferButton.gameObject.SetActive (true);
			PlayerPrefs.SetInt ("OfferAvailable", 1);
			InvokeRepeating ("StartTimer", 0f, 1f);
		}
		// Any other offer value leaves the text unchanged.
		switch (PlayerPrefs.GetInt ("offer"))
		{
		case 0:
			m_ChoiceText.text = "Unlock Level 3";break;
		case 1:
			m_ChoiceText.text = "Unlock Level 5";break;
		case 2:
			m_ChoiceText.text = "Unlock Level 7";break;
				
			
		}
	}
	void StartTimer()
	{
		currentDate = System.DateTime.Now;
		DateTime systemDateTime = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("SystemSavedTime")));
		result = currentDate.Subtract(systemDateTime).TotalSeconds;
		ElapsedTime = (int)result;

		if (ElapsedTime >= TimeLimit)
		{
			StopTimer ();
			return;
		}
		// With a 300 s limit and 125 s elapsed, 175 s remain, giving mm 2 and ss 55.
		mm = (TimeLimit - ElapsedTime) / 60; 
		ss = (TimeLimit - ElapsedTime) % 60;
		
	}
	void StopTimer()
	{
		if (IsInvoking ("StartTimer"))
		{
			CancelInvoke ("StartTimer");
		}
		PlayerPrefs.SetString ("SavedDate", "0");
		PlayerPrefs.SetString ("SystemSavedTime", "0");
		PlayerPrefs.SetInt ("OfferAvailable", 0);
		m_isStarted  = false;
		m_LevelBacked = false;
	}
	
	public void OnOfferButton()
	{
		StopTimer ();
		RewardedVideoAdTest.Instance.ShowRewardedVideo ();
	}
  
    public void OfferButtonEffectFailed()
    {
        OfferButton.gameObject.SetActive(true);
    }
    public void OfferButtonEffect()
    {
        // Each tier unlocks the next odd level: 2 or less becomes 3, 3–4 becomes 5, 5–6 becomes 7.
        // Above 6 nothing changes and the timer keeps running.
        if (PlayerPrefs.GetInt("unlockedlevel") <= 2)
        {
            PlayerPrefs.SetInt("unlockedlevel", 3);
            PlayerPrefs.SetInt("offer", 1);
            LevelManager.instance.ResetLevelButtons();
            StopTimer();
        }
        else if (PlayerPrefs.GetInt("unlockedlevel") <= 4)
        {
            PlayerPrefs.SetInt("unlockedlevel", 5);
            PlayerPrefs.SetInt("offer", 2);
            LevelManager.instance.ResetLevelButtons();
            StopTimer();
        }
        else if (PlayerPrefs.GetInt("unlockedlevel") <= 6)
        {
            PlayerPrefs.SetInt("unlockedlevel", 7);
            PlayerPrefs.SetInt("offer", 3);
            LevelManager.instance.ResetLevelButtons();
            StopTimer();
        }
    }
}
