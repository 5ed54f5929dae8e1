/*
 * Keeps one shared instance that sets up Google Play Game Services on start-up, then submits
 * leaderboard scores and opens leaderboards through it. Awake decides once whether the service is
 * used. reportScore and openLeadeboard both check that flag and the Amazon build switch, and skip
 * every service call on Amazon builds. Leaderboard keys are mapped to service ids through
 * GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS. The achievement methods return false or do nothing.
 */
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class AchievementsAndScoresOperations : MonoBehaviour
{
	

	private bool GAMECENTER_ENABLED = true;
	
	private bool GOOGLE_PLAY_SERVICES_ENABLED = true;

	[System.NonSerialized]
	public static AchievementsAndScoresOperations instance;
	
	private bool gameCenterAvailable;

	private bool gameCircleReady;
	
	private bool googlePlayGameServicesReady;
	
	public virtual void Awake ()
	{
		// A second copy only logs. It neither replaces the stored instance nor sets its own ready
		// flag, so its calls never reach the service.
		if ( instance )
		{
			print("Only one instance of the AchievementsAndScoresOperations script in a scene is allowed");
			return;
		}
		instance = this;
		
		if ( Configuration.AMAZON_BUILD )
		{
			return;
		}
		
		googlePlayGameServicesReady = GOOGLE_PLAY_SERVICES_ENABLED;

		if ( googlePlayGameServicesReady )
		{
			PlayGameServices.init( Configuration.PLAY_GAME_SERVICES_ID, true, true, true );

			PlayGameServices.authenticate();
		}
	}
	
	public virtual bool hasAchievement ( string id )
	{
		return false;
	}

	
	public virtual void reportScore ( int points,  string leaderBoardId  )
	{
		if ( Configuration.AMAZON_BUILD )
		{
			return;
		}
		
		if ( googlePlayGameServicesReady )
		{
			// leaderBoardId must be a key of the id table, because the looked-up value is what the
			// service receives.
			string idString = (string)GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS[leaderBoardId];
			
			PlayGameServices.submitScore(idString, points);
			return;
		}
	}

	
	public virtual void reportAchievement ( string id,  float percent )
	{
	}
	
	
	public virtual void openAchievements (  )
	{
	}
	
	
	public virtual void openLeadeboard ( string leaderboardId )
	{	
		if( googlePlayGameServicesReady && !PlayGameServices.isSignedIn() )
		{
			PlayGameServices.authenticate();
		}

		// Adds up the points for every puzzle id, so the total is submitted before the leaderboard
		// opens; for example, puzzles worth 3 and 5 report 8.
		var score = 0;
		
		foreach ( string puzzleId in PuzzleData.PUZZLES_IDS )
		{
			score += Configuration.pointsForPuzzle(puzzleId);
		}
		
		reportScore(score , leaderboardId );

		if ( Configuration.AMAZON_BUILD )
		{
			return;
		}
		
		if ( googlePlayGameServicesReady )
		{
			string idString = (string)GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS[leaderboardId];
			
			PlayGameServices.showLeaderboard(idString);
			return;
		}
	}
	
	public virtual void onGameCircleServiceReady (  )
	{
		gameCircleReady = true;
	}

	public virtual void OnDestroy (  )
	{
	}
}
