/*
 * Drives rewarded videos through the Supersonic agent. Start creates the manager prefab and
 * initialises rewarded video with the app key and the device identifier. OnEnable and OnDisable
 * add and remove the same handlers. ShowRewardedVideo raises RewardedVideoStartedEvent with
 * whether a video was available, and the reward callback sets rewardRecieved. The close callback,
 * only after a show started here, waits briefly, then raises RewardedVideoFinishedEvent with that
 * flag and clears the state.
 */
using System.Collections;
using UnityEngine;

public class RewardedVideoManager : MonoBehaviour {

	public string RewardedVideoAppKeyIOS = string.Empty;
	public string RewardedVideoAppKeyAndroid = string.Empty;


	private string RewardedVideoAppKey = string.Empty;
	private bool isAdShowing = false;
	private bool rewardRecieved = false;
	private bool videoStarted = false;

	public GameObject SupersonicManager;

	public static event System.Action<bool> RewardedVideoFinishedEvent;

	public static event System.Action<bool> RewardedVideoStartedEvent;
	
	private void Awake(){

		// Always takes the Android key.
		RewardedVideoAppKey = RewardedVideoAppKeyAndroid;


	}

	// Use this for initialization
	private void Start () {
		Instantiate (SupersonicManager);

		Supersonic.Agent.start ();
		Supersonic.Agent.initRewardedVideo (RewardedVideoAppKey, SystemInfo.deviceUniqueIdentifier);
	}

	/// <summary>
	/// Forwards app pause and resume to the agent.
	/// </summary>
	private void OnApplicationPause(bool isPaused) {
		if (isPaused) {
			Supersonic.Agent.onPause ();	
		}
		else {
			Supersonic.Agent.onResume ();
		}
		
	} 

	/// <summary>
	/// OnDisable removes each of these handlers, so re-enabling the component does not attach a
	/// second copy of any handler.
	/// </summary>
	void OnEnable() {

		SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent; // Raised when init attempt succeeded. 
		//Means we can show video! 
		SupersonicEvents.onRewardedVideoInitFailEvent += HandleonRewardedVideoFailedEvent; // Raised when init attempt failed. 
		SupersonicEvents.onRewardedVideoAdOpenedEvent += HandleonRewardedVideoLeavingApplicationEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent += HandleonRewardedVideoReceivedRewardEvent; // Raised when video was 
		//finished and reward can be given. 
		SupersonicEvents.onRewardedVideoAdClosedEvent += HandleonRewardedVideoClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent += HandleonRewardedVideoLoadedEvent; // Raised when video availability 
		//changed,true if ad is available
		SupersonicEvents.onVideoStartEvent += VideoStartEvent; // Raised when video is started to play
		SupersonicEvents.onVideoEndEvent += VideoEndEvent; // Raised when video ended and reward can be given
	
	}
	
	#region Events
	void RewardedVideoInitSuccessEvent ()
	{
	}
	
	void HandleonRewardedVideoReceivedRewardEvent (SupersonicPlacement placement)
	{
		rewardRecieved = true;
	}
	
	void HandleonRewardedVideoLoadedEvent (bool available)
	{
	}
	
	/// <summary>
	/// Sets the OutFromAppForActions flag when the ad opens; the same flag is set on close and by
	/// PosterLoader's promo click.
	/// </summary>
	void HandleonRewardedVideoLeavingApplicationEvent ()
	{
		SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, "YOUR_PREFS_KEY");
	}
	
	void VideoStartEvent ()
	{
	}

	void VideoEndEvent ()
	{
	}
	
	void HandleonRewardedVideoFailedEvent (SupersonicError error)
	{
	}
	
	void HandleonRewardedVideoClosedEvent ()
	{
        // videoStarted stops a close that did not follow ShowRewardedVideo from reporting a
        // result. Clearing it first stops a second close from reporting twice.
        if (videoStarted)
        {
            videoStarted = false;

            SecurePlayerPrefs.SetInt("OutFromAppForActions", 1, "YOUR_PREFS_KEY");
            StartCoroutine(RecieveReward());
        }

	}

    IEnumerator RecieveReward()
    {
        // A reward callback that arrives within the 0.3 seconds after the close still sets
        // rewardRecieved, so it is reported. isAdShowing stays true until this wait ends.
        yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));


        if (RewardedVideoFinishedEvent != null)
        {
            RewardedVideoFinishedEvent(rewardRecieved);
        }

        // Reset so that the next video starts without a reward.
        rewardRecieved = false;

        isAdShowing = false;
    }
	#endregion 

	void OnDisable() {

		SupersonicEvents.onRewardedVideoInitSuccessEvent -= RewardedVideoInitSuccessEvent; // Raised when init attempt succeeded. 
		//Means we can show video! 
		SupersonicEvents.onRewardedVideoInitFailEvent -= HandleonRewardedVideoFailedEvent; // Raised when init attempt failed. 
		SupersonicEvents.onRewardedVideoAdOpenedEvent -= HandleonRewardedVideoLeavingApplicationEvent;
		SupersonicEvents.onRewardedVideoAdRewardedEvent -= HandleonRewardedVideoReceivedRewardEvent; // Raised when video was 
		//finished and reward can be given. 
		SupersonicEvents.onRewardedVideoAdClosedEvent -= HandleonRewardedVideoClosedEvent;
		SupersonicEvents.onVideoAvailabilityChangedEvent -= HandleonRewardedVideoLoadedEvent; // Raised when video availability 
		//changed,true if ad is available
		SupersonicEvents.onVideoStartEvent -= VideoStartEvent; // Raised when video is started to play
		SupersonicEvents.onVideoEndEvent -= VideoEndEvent; // Raised when video ended and reward can be given
		
	}


	public void ShowRewardedVideo(){
		// When no video is available, no flags change and listeners receive false.
		if (Supersonic.Agent.isRewardedVideoAvailable ()) {
			if (RewardedVideoStartedEvent != null) {
				RewardedVideoStartedEvent (true);
			}

			isAdShowing = true;
			videoStarted = true;
			Supersonic.Agent.showRewardedVideo ();

		} else if (RewardedVideoStartedEvent != null) {
			RewardedVideoStartedEvent (false);
		}

	}

	public bool IsRewardedVideoAvailable(){

		return Supersonic.Agent.isRewardedVideoAvailable ();

	}

	public bool AdIsShowing()
	{
		return isAdShowing;
	}
	
}
