using UnityEngine;

public class LevelSelectManager : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Track what levels have been completed
		// and show the level selection buttons accordingly
		int levelIndex = PlayerPrefs.GetInt("blmnrd_37", 0);
		
		// Buttons numbered above levelIndex + 1 are hidden and level_001 always stays visible,
		// e.g. levelIndex 3 hides level_005 to level_008. A missing key gives 0, leaving only
		// level_001.
		if (levelIndex >= 7)
		{
			// No levels to disable. All visible.
		}
		else
		{
			// Disable the last level
			GameObject.Find("level_008").SetActive(false);
			
			if (levelIndex >= 6)
			{
				// No additional levels to disable
			}
			else
			{
				// Each Find runs before anything is deactivated, since Find cannot see inactive
				// objects.
				GameObject.Find("level_007").SetActive(false);
				
				if (levelIndex >= 5)
				{
					// No additional levels to disable
				}
				else
				{
					GameObject.Find("level_006").SetActive(false);
					
					if (levelIndex >= 4)
					{
						// No additional levels to disable
					}
					else
					{
						GameObject.Find("level_005").SetActive(false);
						
						if (levelIndex >= 3)
						{
							// No additional levels to disable
						}
						else
						{
							GameObject.Find("level_004").SetActive(false);
							
							if (levelIndex >= 2 )
							{
								// No additional levels to disable
							}
							else
							{
								GameObject.Find("level_003").SetActive(false);
								
								if (levelIndex >= 1 )
								{
									// No additional levels to disable
								}
								else
								{
									GameObject.Find("level_002").SetActive(false);
								}	
							}	
						}
					}
				}
			}
		}
	}
	
	// This is called by the level selection button to open the clicked level
	public void LoadLevel( int level )
	{
		// Single-digit numbers map to padded scene names, e.g. 5 gives "Level05".
		Application.LoadLevel ("Level0"+level);
	}
	
	// This is called when the user is ready to exit the level and go to the main menu screen
	public void ExitToMenu()
	{
		Application.LoadLevel ("MainMenu");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
