/*
 * Holds shared game state in a singleton that is created on first use. Speed settings and crash
 * and volume flags live on the instance. Score, coins, boost, save key names and track settings
 * are static. Coins award 3 per call, and ResetGameData restores score, coins and track.
 */
using UnityEngine;


[System.Serializable]
public class GameControl{

	static  GameControl instance;
	
	public int Speed;
	public int NormalSpeed;
	public int TopSpeed;
	
	public static bool isBoosted;
	public static int score;
	public static int coins;
 
	public bool isCrashed;
	public bool VolumeOn;						
	
	public static string FIRST_START_KEY = "first_start";
	public static string PLAYER_BIKE_KEY = "player_bike";
	public static string PLAYER_EXISTS_KEY = "player_exists";
	public static string PLAYER_NAME_KEY = "player_name";
	public static string BEST_SCORE_KEY = "best_score";
	public static string COINS_KEY = "coins_collected";
	public static string GAME_BESTSCORED_PLAYER_KEY = "game_bestscored_player";
	public static string GAME_BESTSCORE_KEY = "game_bestscore";	
	
	public static string ActiveTrack = "Track2_1";
	public static int viewDistance = 400;
	public static int destroyAfterDistance = 100;
	public static float distanceToCover = 50f;
	public static string PlayerBike = "GangBike";
	
	
	private GameControl() {
	    Speed = 100;
	    NormalSpeed = 100;
	    TopSpeed = 350;
	    VolumeOn = true;
	    // The static score is reset only here, and the constructor runs just once, on the first
	    // GetInstance call.
	    score = 0;
	}
	
	public static GameControl GetInstance()
	{
	    if(instance == null) {
	        instance = new GameControl();
		}
	    return instance;
	}
	
	public virtual void SetPlayer (string player)
	{
		PlayerBike = player;
	}
	
	public virtual void AddCoins ()
	{
		// Each coin pickup adds 3, not 1.
		coins += 3;
	}
	
	public virtual void AddScore (int scoreToAdd)
	{
		score += scoreToAdd;
	}
	
	public virtual int GetScore ()
	{
		return score;
	}
	
	public virtual void SetSpeedLimits (int normalSpeed, int topSpeed)
	{
		// The current speed starts again from the new normal speed.
		Speed = normalSpeed;
		NormalSpeed = normalSpeed;
		TopSpeed = topSpeed;
	}
	
	public virtual void ResetGameData ()
	{
		// Speeds, the volume flag and PlayerBike keep their values across this reset.
		score = 0;
		coins = 0;
		ActiveTrack = "Track2_1";
	}
}
