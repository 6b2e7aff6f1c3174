/*
 * Runs the in-game pause screen and its sound and music settings. Start looks up scene objects by
 * name, hides the pause panel and its two confirm images, and turns the music object on only when
 * the stored MusicEnabled value is 1. The other methods use those cached references, so Start must
 * run before any button calls them. PauseToggle flips GameManager's gamePaused flag, sets game
 * speed to 0 or 1, shows or hides the panel, and on pausing refreshes the sound and music buttons
 * from PlayerPrefs.
 */
using UnityEngine;

public class InGameUIManager : MonoBehaviour 
{
	private GameManager gmScript;

	public GameObject audioSource;

	private GameObject panelPause;
	private GameObject btn_soundOn;
	private GameObject btn_soundOff;
	private GameObject btn_musicOn;
	private GameObject btn_musicOff;

	private GameObject imgpause_main;
	private GameObject imgpause_exitmenu;
	private GameObject imgpause_restartlevel;

	void Start () 
	{
		gmScript = GameObject.Find("GameManager").GetComponent<GameManager>();

		btn_soundOn = GameObject.Find("btn_soundOn");
		btn_soundOff = GameObject.Find("btn_soundOff");
		btn_musicOn = GameObject.Find("btn_musicOn");
		btn_musicOff = GameObject.Find("btn_musicOff");
		panelPause = GameObject.Find("panel_pausescreen");
		imgpause_main = GameObject.Find("imgpause_main");
		imgpause_exitmenu = GameObject.Find("imgpause_exitmenu");
		imgpause_restartlevel = GameObject.Find("imgpause_restartlevel");
		// These objects are found before being hidden because GameObject.Find returns only active
		// objects; hiding them first would leave the fields null.
		imgpause_exitmenu.SetActive(false);
		imgpause_restartlevel.SetActive(false);
		panelPause.SetActive(false);

		bool startMusic = false;

		// GetInt returns 0 for a missing key, so music starts off until MusicToggle(true) has
		// stored 1.
		if (PlayerPrefs.GetInt ("MusicEnabled") == 1)
		{
			startMusic = true;
		}
		
		audioSource.SetActive (startMusic);

	}
	
	void Update() 
	{
	}

	public void SoundToggle (bool enabled)
	{
		if (enabled == true) {
			PlayerPrefs.SetInt("SoundEnabled", 1);
		} else {
			PlayerPrefs.SetInt("SoundEnabled", 0);
		}
		
		// Each On/Off pair shows exactly one button, the one that switches to the opposite state.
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

		audioSource.SetActive (enabled);
		
		btn_musicOn.SetActive (!enabled);
		btn_musicOff.SetActive (enabled);
	}

	public void ExitMenuConfirm()
	{
		imgpause_main.SetActive (false);
		imgpause_exitmenu.SetActive (true);
	}

	public void RestartLevelConfirm()
	{
		imgpause_main.SetActive (false);
		imgpause_restartlevel.SetActive (true);
	}

	public void PauseMain()
	{
		imgpause_restartlevel.SetActive (false);
		imgpause_exitmenu.SetActive (false);
		imgpause_main.SetActive (true);
	}

	public void RestartLevel()
	{
		gmScript.HideBanner ();
		// Reloads the scene at the current index, which restarts the level.
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ExitToMenu()
	{
		gmScript.HideBanner ();
		Application.LoadLevel ("MainMenu");
	}

	public void LoadLevel( int level )
	{
		string sel_string = string.Empty;
		
		// Pads the number to two digits, so 3 opens "Level03" and 12 opens "Level12".
		if (level < 10) {
			sel_string = "0" + level;
		}else{
			sel_string = string.Empty + level;
		}
		
		Application.LoadLevel ("Level"+sel_string);
	}

	public void PauseToggle()
	{
		gmScript.panelAc (0);

		bool tog = !gmScript.gamePaused;
		

		gmScript.gamePaused = tog;

		// Speed 0 freezes play while paused, and 1 restores normal speed on resume.
		if (tog == true) {
			gmScript.SetGameSpeed (0);
		}else{
			gmScript.SetGameSpeed (1);
		}


		panelPause.SetActive (tog);

		if (tog == true) {

			bool sndon = false;
			bool musicon = false;
			
			// The buttons are refreshed from stored preferences on every pause because MenuManager
			// writes the same keys.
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
			
			gmScript.RequestBanner();
			
		}else{
			gmScript.HideBanner ();
		}
	}
}
