/*
 * At scene start, places the player at one of two spawn points and activates the level object for
 * the saved SelectedMission index. The start panel is hidden two seconds later.
 */
using UnityEngine;

public class MissionLevelController : MonoBehaviour {

	[Header("Player")]
	public Transform Player;
	[Header("Player Postions")]
	public Transform[] PlayerPos; 
	[Header("All Level Data")]
	public GameObject[] LevelData;

	public GameObject StartPanel;

	void Start () {
		PositionAndActivate ();
		Invoke ("HideIt", 2);
	}

	void HideIt(){
		StartPanel.SetActive (false);

	}

	void PositionAndActivate ()
	{
		// Even missions use PlayerPos[0] and odd ones PlayerPos[1], so mission 3 starts at
		// PlayerPos[1]. The index must also be below LevelData.Length.
		if(PlayerPrefs.GetInt("SelectedMission")%2==0){
			Player.position = PlayerPos [0].position;
		}
		else{
			Player.position = PlayerPos[1].position;
		}

		LevelData [PlayerPrefs.GetInt ("SelectedMission")].SetActive (true);
	}


	// Update is called once per frame
	void Update () {
		
	}
}
