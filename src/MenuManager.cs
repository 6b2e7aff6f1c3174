/*
 * Runs the main menu. Start caches the sound and music buttons by name and, for each pair, shows
 * the one that matches the stored PlayerPrefs value; a missing key reads as 0, meaning off. The
 * toggles store 1 or 0 under the same SoundEnabled and MusicEnabled keys that the in-game pause
 * screen reads, so these settings carry into levels. The remaining methods load scenes by name.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour 
{
	GameObject btn_soundOn;
	GameObject btn_soundOff;
	GameObject btn_musicOn;
	GameObject btn_musicOff;

	void Start () 
	{
		btn_soundOn = GameObject.Find("btn_soundOn");
		btn_soundOff = GameObject.Find("btn_soundOff");
		btn_musicOn = GameObject.Find("btn_musicOn");
		btn_musicOff = GameObject.Find("btn_musicOff");

		bool sndon = false;
		bool musicon = false;
		
		if (PlayerPrefs.GetInt ("SoundEnabled") == 1)
		{
			sndon = true;
		}
		

		if (PlayerPrefs.GetInt ("MusicEnabled") == 1)
		{
			musicon = true;
		}

		btn_soundOn.SetActive (!sndon);
		btn_soundOff.SetActive (sndon);
		
		btn_musicOn.SetActive (!musicon);
		btn_musicOff.SetActive (musicon);
	}

	void Update() 
	{
	}

	public void LoadLevel( int level )
	{
		// Adds a single leading 0 to the number, so 5 opens "Level05".
		Application.LoadLevel ("Level0"+level);
	}


	public void ExitToMenu()
	{
		Application.LoadLevel ("MainMenu");
	}

	public void StartGame()
	{
		Application.LoadLevel ("LevelSelect");
	}

	public void SoundToggle (bool enabled)
	{
		if (enabled == true) {
			PlayerPrefs.SetInt("SoundEnabled", 1);
		} else {
			PlayerPrefs.SetInt("SoundEnabled", 0);
		}
		
		btn_soundOn.SetActive (!enabled);
		btn_soundOff.SetActive (enabled);
	}

	public void MusicToggle (bool enabled)
	{
		if (enabled == true) {
			PlayerPrefs.SetInt("MusicEnabled", 1);
		} else {
			PlayerPrefs.SetInt("MusicEnabled", 0);
		}

		// Unlike the in-game MusicToggle, this does not switch any audio object; only the
		// preference and the buttons change.
		btn_musicOn.SetActive (!enabled);
		btn_musicOff.SetActive (enabled);
	}

	public void btnRateGame()
	{
		Application.OpenURL ("market://details?id=com.belrebexgames.markettycoon");
	}

}
