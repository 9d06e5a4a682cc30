/*
 * Wraps Google Play Games sign-in, achievements, leaderboards and score reporting in static
 * helpers built on Unity's Social API. Start activates the Play Games platform so that Social
 * calls route to it. The helpers authenticate on demand: when the user is not signed in, their
 * action runs only inside the success callback. Sign-in results are broadcast through two static
 * events, and the first score entry of a leaderboard lands asynchronously in the shared
 * topScoreInfo object.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class GoogleGameCenter : MonoBehaviour {

	public static string leaderBoardId = "YOUR_LEADERBOARD_ID";

    public static string achievement_level_1_complete = "YOUR_ACHIEVEMENT_LEVEL_1_COMPLETE_ID";
    public static string achievement_5_car_hits = "YOUR_ACHIEVEMENT_5_CAR_HITS_ID";
    public static string achievement_successful_landing = "YOUR_ACHIEVEMENT_SUCCESSFUL_LANDING_ID";
    public static string achievement_all_rings_collected = "YOUR_ACHIEVEMENT_ALL_RINGS_COLLECTED_ID";
    public static string achievement_unlock_vehicle = "YOUR_ACHIEVEMENT_UNLOCK_VEHICLE_ID";
    public static string achievement_unlock_challenge_mode = "YOUR_ACHIEVEMENT_UNLOCK_CHALLENGE_MODE_ID";
    public static string achievement_10_levels_complete = "YOUR_ACHIEVEMENT_10_LEVELS_COMPLETE_ID";
    // Use this for initialization
    void  Start () {
        Debug.Log("Building Player....");

		// Makes Play Games the active Social platform; the helpers below rely on this, and the
		// cast in signOut fails without it.
		PlayGamesPlatform.Activate();
	}

	public delegate void OnSignInSuccess();

	/// <summary>
	/// Raised from the authentication callback of beginSignIn, which null-checks it first so
	/// raising with no subscribers does nothing.
	/// </summary>
	public static event OnSignInSuccess OnSignInSuccessEvent;

	public delegate void OnSignInFail();

	public static event OnSignInFail OnSignInFailEvent;


	/// <summary>
	/// Calling this method will Begin Login Process , If your game has no plugins like FBNetwork to be used then Call this method On Void Start() otherwise
	/// On singin for FBIntegrtion.
	/// </summary>
	public static void beginSignIn()
	{	Debug.Log ("Trying to SignIn...");
		// When the user is already signed in, nothing happens and neither event fires.
		if (!Social.localUser.authenticated) {
						Social.localUser.Authenticate ((bool success) => {
								if (success) {
										Debug.Log("Signed In...");
										if (OnSignInSuccessEvent != null) {
												OnSignInSuccessEvent ();
										}
								
								} else {
							Debug.Log("Failed to In...");
										if (OnSignInFailEvent != null) {
												OnSignInFailEvent ();
										}
								}
						});
				}
	}

	public static void signOut()
	{
		// Any exception is swallowed, including a failed cast when another platform is active, so
		// sign-out failures are silent.
		try
		{
			((PlayGamesPlatform) Social.Active).SignOut();
		}
		catch(Exception)
		{
		}
	}
	
	/// <summary>
	/// Shows the All Achievemt List.
	/// </summary>
	public static void showAcievements(){
		// If the user is not signed in, authentication runs first and the UI opens only on
		// success; a failed sign-in is just logged.
		if (!Social.localUser.authenticated) {
						Social.localUser.Authenticate ((bool success) => {
								if (success) {
					Social.ShowAchievementsUI ();
								} else {
										Debug.Log ("Failed to In...");
								}
						});
				} else if (Social.localUser.authenticated) {
						Social.ShowAchievementsUI ();
				}
	}
	
	/// <summary>
	/// Shows the leaderboard. using leaderboard id
	/// </summary>
	/// <param name="leaderboardid">Leaderboardid.</param>
	public static void showLeaderboard(string leaderboardid){
		if (!Social.localUser.authenticated) {
						Social.localUser.Authenticate ((bool success) => {
								if (success) {
										PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardid);
								} else {
										Debug.Log ("Failed to In...");
								}
						});
				} else if (Social.localUser.authenticated) {
						PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardid);
				}
	}
	
	/// <summary>
	/// Unlocks the achievement.
	/// </summary>
	/// <param name="achievementID">Achievement I.</param>
	public static void unlockAchievement(string achievementID){
		if (!Social.localUser.authenticated) {
						Social.localUser.Authenticate ((bool success) => {
								if (success) {
										// Progress 100 marks the achievement as fully unlocked;
										// the result callback ignores success or failure.
										Social.ReportProgress (achievementID, 100f, (bool succ) => {
												;
										});
								} else {
										Debug.Log ("Failed to In...");
								}
						});
				} else if (Social.localUser.authenticated) {

						Social.ReportProgress (achievementID, 100f, (bool succ) => {
								;
						});
				}


	}
	
	/// <summary>
	/// Submits the score.
	/// </summary>
	/// <param name="leaderboardID">Leaderboard I.</param>
	/// <param name="score">Score.</param>
	public static void SubmitScore(string leaderboardID,int score){
		if(!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate((bool success) => {
				if (success) {
					// The score is reported after authentication, and its outcome is discarded, so
					// a failed submission is neither retried nor logged.
					Social.ReportScore(score,leaderboardID,(bool succ)=>{
						
					});
				} else {
					Debug.Log("Failed to In...");
				}
			});
		}
		else if(Social.localUser.authenticated)
		{
		        Social.ReportScore(score,leaderboardID,(bool success)=>{
			
			     });
		}
	}
	
	public static bool isSignedIn()
	{
		
		return Social.localUser.authenticated;
	}
   public class TopScore
   {
    public string name = "Ben";
     public long score = 100;
   }
    public static TopScore topScoreInfo;
	public static void getTopScore (string leaderboardID)
	{
		
		// Created lazily so callers have an object to read before loading completes; its default
		// values remain until the callbacks fill it in.
		if (topScoreInfo == null)
		{
			topScoreInfo = new TopScore();
		}
		// Unlike the other helpers, this calls Authenticate even when the user is already signed
		// in.
		Social.localUser.Authenticate ((bool success) => {
			if (success) {
				ILeaderboard lb = PlayGamesPlatform.Instance.CreateLeaderboard();
				lb.id =leaderboardID;
				lb.timeScope = TimeScope.AllTime;
				lb.userScope=UserScope.Global;
				lb.LoadScores(ok => {
					// A failed or empty load only logs an error and leaves topScoreInfo unchanged.
					if (ok && lb.scores != null && lb.scores.Length > 0) {
					// Looks up the profile of the first score entry so that its display name can
					// be stored.
					Social.LoadUsers(new string[] { lb.scores[0].userID }, (users) =>{
					string msg = "Leaderboard loading: " + lb.title +" count = " + lb.scores.Length;
					IUserProfile myself = users.Length > 0 ? users[0] : null;
					IScore myScore = lb.scores[0];
					msg += "\n"+ myScore.formattedValue + " by " + (myself != null ? myself.userName : "**unk_" + myScore.userID + "**");
					Debug.Log(msg);
					// When no profile comes back, the name falls back to the user ID wrapped in
					// unk markers, e.g. ID 42 gives **unk_42**.
					topScoreInfo.name = myself != null ? myself.userName : "**unk_" + myScore.userID + "**";
					topScoreInfo.score = myScore.value;
					Debug.Log("Top User Fetched with UserName:::"+topScoreInfo.name +" Having Score:: "+ topScoreInfo.score);
										
				});
					}
						else {
						Debug.Log("Error retrieving leaderboardi");
						}
				});
			}
		});
	}


}
