/*
 * Wraps Unity's Social API for the Play Games platform behind one lazily created instance that the
 * game scripts use for sign-in, leaderboard posting and display, achievements and saved-state
 * slots. Several calls first check that the local user is authenticated and do nothing otherwise.
 * Saving and loading cast Social.Active to PlayGamesPlatform and pass this object as the listener,
 * so the platform reports back through OnStateSaved, OnStateLoaded and OnStateConflict.
 */
using UnityEngine;

using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;



public class gameServicesManager :  OnStateLoadedListener
{


	private string mStatusText;
	/// <summary>
	/// Set while a sign-in request is pending and cleared in its callback.
	/// </summary>
	private bool mWaitingForAuth = false;

	private static gameServicesManager instance;

	// Use this for initialization
	void Start () {

		PlayGamesPlatform.Activate();
	}
	
	// Update is called once per frame
	void Update () {
			
	}

	/// <summary>
	/// Created with new rather than attached to a GameObject.
	/// </summary>
	public static gameServicesManager getInstance()
	{
		if (instance == null)
						instance = new gameServicesManager ();
		return instance;
	}

	public void authenticateUser()
	{
		// Already signed-in users skip the request. On success, the callback loads achievements
		// and their descriptions, whose counts OnLoadAC and OnLoadACDesc log.
		if (!isUserLoggedIn ()) {
			mWaitingForAuth = true;
			mStatusText = "Authenticating...";
			Debug.Log ("g+ " + mStatusText);
			Social.localUser.Authenticate ((bool success) => {
				mWaitingForAuth = false;
				mStatusText = success ? "Successfully authenticated" : "Authentication failed.";
			
				if(success)
				{
					Debug.Log ("g+ " + mStatusText);
					Social.LoadAchievements (OnLoadAC);
					Social.LoadAchievementDescriptions (OnLoadACDesc);
				}
				else
				{
					Debug.Log ("g+ " + mStatusText);
				}
			});
		}
	}

	public string getUserName(){
		if(isUserLoggedIn())
		{
		return Social.localUser.userName;
		}
		return "g+ user not loggedIn ";
	}

	public bool isUserLoggedIn()
	{
		if (Social.localUser.authenticated)
						return true;
				else
						return false;

	}

	public void signOutUser()
	{
		// The cast requires PlayGamesPlatform to be the active social platform.
		if (isUserLoggedIn ()) {
						mStatusText = "Signing out.";
						Debug.Log ("g+ " + mStatusText);
						((PlayGamesPlatform)Social.Active).SignOut ();
				}

	}





	#region Leaderboard Achievement Stuff
	
	//Show LeaderBoard UI
	public void showLeaderBoardUI()
	{
		if (isUserLoggedIn ()) {
						Debug.Log ("g+ leaderBoardUI");
						Social.ShowLeaderboardUI ();
				}

	}


	//show Achievements UI
	public void showAchievementsUI()
	{   
		if (isUserLoggedIn ()) {
						Debug.Log ("g+ ShowAchievementsUI");
						Social.ShowAchievementsUI ();
				}

	}
	
	
	//show specific leaderboard
	public void showSpecificLeaderBoard(string leaderBoardId)
	{
		//make sure to have ID available
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(leaderBoardId);
	}
	
	
	
	//Post a new score to global leaderboard
	public void postScoreToLeaderboard(string leaderBoardId, int score)
	{
		
		// Scores from signed-out players are dropped, and the report's result is ignored.
		if (!isUserLoggedIn ()) {
						return;
				}
		Social.ReportScore(score, leaderBoardId, (bool success) => {
		});
	}
	
	
	//unlock achievement
	public void unlockAchievement(string achievementId)
	{
		
		if (!isUserLoggedIn ()) {
						return;
				}
		// Progress of 100.0 marks the achievement fully complete.
		Social.ReportProgress (achievementId, 100.0, (bool success) => {
			if(success)
			{
				Debug.Log("Achievement Unlocked!");
			}
			else
			{
				Debug.Log("Achievement Unlock Failed!");
			}
		});	
	}
	
	public void OnLoadAC(IAchievement[] achievements)
	{
		Debug.Log("GPGUI: Loaded Achievements: " + achievements.Length);
	}
	
	public void OnLoadACDesc(IAchievementDescription[] acDesc)
	{
		Debug.Log("GPGUI: Loaded Achievement Description: " + acDesc.Length);
	}
	
	#endregion     
	
	
	#region Saved Game State Stuff
	
	public void saveGameState ()
	{
		string dataToBeSaved = "some data to be saved in Google Cloud";
		// Two bytes per char: the 37-char text becomes 74 bytes, copied raw from the char array.
		byte[] dataInByteFormat = new byte[dataToBeSaved.Length * sizeof(char)];
		System.Buffer.BlockCopy(dataToBeSaved.ToCharArray(), 0, dataInByteFormat, 0, dataInByteFormat.Length);
		// Slot 0 is where loadGameState(0) would read it back.
		int saveSlot = 0;
		
		
		((PlayGamesPlatform)Social.Active).UpdateState(saveSlot, dataInByteFormat, this);
	}
	
	public void loadGameState (int slot)
	{
		((PlayGamesPlatform)Social.Active).LoadState(slot, this);
	}
	
	
	
	#region OnStateLoadedListener
	
	public void OnStateSaved(bool success, int slot)
	{
		if (success)
		{
			// if data was saved successfully
		}
		else
		{
			// if there is an error
			Debug.Log("data saving failed");
		}
	}
	
	public void OnStateLoaded(bool success, int slot, byte[] data)
	{
		
		if (success)
		{
			// Unicode here is UTF-16 little-endian, matching the two-byte chars that saveGameState
			// copies on little-endian devices.
			string decodedString = Encoding.Unicode.GetString(data);
			Debug.Log("dataLoaded: " + decodedString);
		}
		else
		{
			Debug.Log("data Loading failed");
			// if there is an error
		}
		
	}

	
	public byte[] OnStateConflict (int slot, byte[] local, byte[] server)
	{
		
		Debug.Log ("conflict occurs");
		return null;
		
	}
	
	#endregion
	
	#endregion
	
	
}
