/*
 * Runs the menu and scoring. Start pauses time, sizes the GUI text from screen width, shows the
 * stored best and offers sign-in once per launch. Update raycasts each ended touch to pick
 * restart, the leaderboard or store links. While gameState is 0, a touch on anything else starts
 * the run by setting timeScale to 1 and gameState to 1. Each time a car tagged AI_1 enters this
 * object's trigger, a lap is added and shown.
 */
using UnityEngine;


public class GameControllerScript : MonoBehaviour 
{
	private Communicator stats;
	
	public GUIText tapToStart;
	public GUIText tapToStartShadow;
	public GUIText highScore;
	public GUIText highScoreShadow; 
	
	public GUIText score;
	public GUIText scoreShadow; 
	
	public AudioClip point;
	
	public GameObject playButton;
	
	public GameObject leadboardButton;
	
	public GUITexture googlePlus;
	
	// Use this for initialization
	void Start () 
	{
		
		stats = Communicator.GetInstance();
		
		
		// Nothing moves until a tap starts the run.
		Time.timeScale = 0.0f;

		googlePlus.pixelInset = new Rect(0, 0 ,Screen.width/15.0f, Screen.width/15.0f);
	
		// "tried" is 1 only after an earlier scene start in this launch; quitting writes 5, so
		// sign-in is offered once per app launch.
		if(PlayerPrefs.GetInt("tried") != 1)
		{
			if(!gameServicesManager.getInstance().isUserLoggedIn())
			{
					gameServicesManager.getInstance().authenticateUser();
				
			}
		}
		
		PlayerPrefs.SetInt("tried",1);
		PlayerPrefs.Save();

		// Sizes scale with width: on a 960-pixel screen the prompts get 20, the best text 16 and
		// the score 86.
		tapToStart.fontSize = Mathf.RoundToInt(Screen.width/48.0f);
		tapToStartShadow.fontSize = Mathf.RoundToInt(Screen.width/48.0f);
		highScore.fontSize = Mathf.RoundToInt(Screen.width/60.0f);
		highScoreShadow.fontSize = Mathf.RoundToInt(Screen.width/60.0f);
		score.fontSize =  Mathf.RoundToInt(Screen.width/11.162f);
		scoreShadow.fontSize = Mathf.RoundToInt(Screen.width/11.162f);
		
		// A first launch has no isNew flag, so it sets the best laps to 0 instead of showing them.
		if(PlayerPrefs.GetInt("isNew") == 1)
		{
			highScore.text = "best "+PlayerPrefs.GetInt("laps");
			highScoreShadow.text = "best "+PlayerPrefs.GetInt("laps");
			
		}
		else if(PlayerPrefs.GetInt("isNew") != 1)
		{
			PlayerPrefs.SetInt("isNew",1);
			PlayerPrefs.SetInt("laps",0);
			PlayerPrefs.Save();
			
		}
	}

	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("tried",5);
		PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyUp(KeyCode.Escape))
		{
			PlayerPrefs.SetInt("tried",5);
			PlayerPrefs.Save();
			Application.Quit();
		}
		
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Ray touchRay = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit;
				if(Physics.Raycast(touchRay,out hit , 100.0f))
				{
					if(hit.collider.tag == "PlayButton" && stats.gameState == 2)
					{
						// Dropping the shared instance before reloading gives the new scene laps 0
						// and gameState 0.
						stats.DestroyInstance();
						
						Application.LoadLevel(Application.loadedLevel);
					}
					else if(hit.collider.tag == "Leadboard")
					{
						if(stats.gameState == 2 || stats.gameState == 0)
						{
							if(gameServicesManager.getInstance().isUserLoggedIn())
							{
								
								gameServicesManager.getInstance().postScoreToLeaderboard("YOUR_LEADERBOARD_ID",PlayerPrefs.GetInt("laps"));
								gameServicesManager.getInstance().showLeaderBoardUI();
								
							}
							else
							{
								gameServicesManager.getInstance().authenticateUser();
							}
						
						}
						

					}
					else if(hit.collider.tag == "more")
					{
						if(stats.gameState == 2 || stats.gameState == 0)
						{
							Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
						}
					}
					else if(hit.collider.tag == "rate")
					{
						if(stats.gameState == 2 || stats.gameState == 0)
						{
							Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.WrongWayRace");
						}
					}
					else
					{
						// Any other hit starts the run, but only from the waiting state.
						if(stats.gameState == 0)
						{
							Time.timeScale = 1.0f;
							stats.gameState = 1;
						}
					}
				}


				// The icon is tested by screen position apart from the raycast, so one touch can
				// reach both.
				if(googlePlus.HitTest(Input.GetTouch(0).position))
				if(stats.gameState == 2 || stats.gameState == 0)
				{
					if(!gameServicesManager.getInstance().isUserLoggedIn())
					{
						gameServicesManager.getInstance().authenticateUser();
					}
				}

			}
		}

	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "AI_1")
		{
			stats.laps = stats.laps+1;
			score.text = ""+stats.laps;
			scoreShadow.text = ""+stats.laps;
			
			audio.PlayOneShot(point);
		}
	
	}

	public void Policy(){
		
        Application.OpenURL("http://examplestudio.example/p/privacy-policy.html");
	}
}
