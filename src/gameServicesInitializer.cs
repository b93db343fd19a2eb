using UnityEngine;

using GooglePlayGames;
using UnityEngine.SocialPlatforms;

// use this class to initialize GooglePlayServices
public class gameServicesInitializer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		// Makes Play Games the active Social platform; the Social calls in gameServicesManager go
		// through it.
		PlayGamesPlatform.Activate ();
        
        Debug.Log("g+ game service Activated");
		
	
	}
	

	
	// Update is called once per frame
	void Update () {
	
	}
}
