/*
 * Thin static wrappers over the GameAnalytics SDK: screen views and named values become design
 * events, and level start, completion and failure become progression events filed under GamePlay
 * and Level, carrying the level number.
 */
using UnityEngine;

public static class Analytics{

	public static void LogScreen(string screenName){
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent("screenName:" + screenName);
	}

	public static void LogEvent(string eventCategory, string eventName, float value){
		// The parts are joined with colons, so LogEvent("GamePlay",
		// "RewardedVideo:UnlockCharacter", 3) sends the id GamePlay:RewardedVideo:UnlockCharacter
		// with the value 3.
		GameAnalyticsSDK.GameAnalytics.NewDesignEvent(eventCategory + ":" + eventName, value);
	}

	public static void LogLevelStart(int levelNo){
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "GamePlay", "Level", levelNo);
	}

	public static void LogLevelComplete(int levelNo){
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "GamePlay", "Level", levelNo);
	}

	public static void LogLevelFail(int levelNo){
		GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "GamePlay", "Level", levelNo);
	}


}
