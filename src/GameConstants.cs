/// <summary>
/// Holds the names of saved PlayerPrefs keys, the store and ad settings, and the shared game state.
/// Because they are static, the state fields keep their values across scene loads for the whole
/// process. Scripts in different scenes therefore read and write them directly. EnemyCar,
/// PlayerHealth and Timer report kills and failure here.
/// </summary>
public static class GameConstants {

	// PlayerPrefs keys
	public const string unlockedLevels = "unlockedLevels";
	public const string removeAds = "removeAds";
	public const string car1 = "car1";
	public const string car2 = "car2";
	public const string car3 = "car3";
	public const string tutorial = "tutorial";
	public const string rateUs = "rateUs";
	public const string pistol = "pistol";
	public const string smg = "smg";
	public const string shotgun = "shotgun";
	public const string rifle = "rifle";
	public const string pistol2 = "pistol2";
	public const string smg2 = "smg2";
	public const string shotgun2 = "shotgun2";
	public const string rifle2 = "rifle2";
	public const string pistol3 = "pistol3";
	public const string smg3 = "smg3";
	public const string shotgun3 = "shotgun3";
	public const string rifle3 = "rifle3";

	// settings: the store pages that rate us, marketing and more apps open, and the Unity Ads game id
	public static string rateUsLink = "https://play.google.com/store/apps/details?id=com.example.carcombat";
	public static string marketingLink = "https://play.google.com/store/apps/details?id=com.example.promoted";
	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example";
	public static string UnityAndroidAdID = "0000000";

	// game state
	public static int activeLevel = 1;
	public static int activeCharacter = 1;
	public static bool isLevelComplete;
	/// <summary>
	/// Set true by PlayerHealth.TakeDamage when health reaches 0, and by Timer.Update when timeLeft
	/// runs out.
	/// </summary>
	public static bool isLevelFail;
	public static bool firstObjectiveCleared;
	public static bool secondObjectiveCleared;
	public static bool thirdObjectiveCleared;
	public static bool isAlert;
	public static bool lastEnemyCheck;
	public static bool pauseCheck;
	public static bool isShooting;
	public static bool isRocket;
	public static bool grenadeCheck;
	/// <summary>
	/// EnemyCar.Damage raises this by one when a car's health first drops to 0 or below. Later hits
	/// on that car return early, so each car counts once.
	/// </summary>
	public static int enemyDeadCount;
	public static int hitCount;
	public static int bulletCount;
	public static int policeCarMax;
	public static int swatCarMax;
	public static int starCount;
	public static int rateUsCount;
	public static int toggleAdCheck = 1;

	// enemy cars to destroy on each level (index level-1)
	public static int[] deadCount = { 2, 3, 4, 4, 5, 5, 5, 5, 6 };
}
