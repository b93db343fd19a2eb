using UnityEngine;
using Chartboost;

public class InitializeChartBoost : MonoBehaviour 
{
	public InitializeChartBoost(){}

	// Use this for initialization
	void Start () 
	{
	}

	
	// Update is called once per frame
	void Update () 
	{

	}

	void OnEnable()
	{
		// Initialises the ad SDK each time this object is enabled; OnDisable tears it down again.
		CBBinding.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");		
	}

	void OnApplicationPause(bool paused) 
	{
		// Passes the app pause state on to the ad SDK so it can suspend and resume.
		CBBinding.pause(paused);
	}

	void OnDisable()
	{
		CBBinding.destroy();
	}
}
