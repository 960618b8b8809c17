/*
 * Drives the in-race screen overlay of a bike game. Start caches the screen size and loads HUD
 * textures and button skins. Update reads touches for the boost button, the Escape key for
 * pausing, and the crash flag. OnGUI draws whichever of the HUD, pause dialog, game-over dialog
 * and loading screen its flags select. Pausing and game over both freeze play by setting
 * Time.timeScale to 0 and pausing audio, and every way out sets the scale back to 1 before
 * resuming or loading a scene. Scores and coins persist in PlayerPrefs, and coroutines post to and
 * read from a remote leaderboard service.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using System;

[Serializable]
public class GameGUI : MonoBehaviour
{
	public GUIStyle MainGUI;
	/// <summary>
	/// Screen width and height, captured once in Start. Every HUD and dialog rect scales from
	/// these, so a later resolution change is not followed.
	/// </summary>
	private int w;
	private int h;
	private GameObject target;
	private string PlayerName = "Player 1";
	private GameObject Ragdoll;
	private float StartTime;
	/// <summary>
	/// View flags read by OnGUI on each call. ShowDialog opens the game-over dialog, MainDialog
	/// marks it as up and blocks the Escape pause, PauseDialog opens the pause dialog, ShowHUD
	/// draws the HUD, and isLoading covers the screen while a level loads.
	/// </summary>
	private bool ShowDialog;
	private bool MainDialog;
	private bool PauseDialog;
	private bool ShowHUD = true;
	private bool isLoading;
	private string lblString = "Enter Name";
	private int currentSpeed = 0;
	private Texture SpeedMeterNeedle;
	private Texture SpeedMeterBackground;
    private Texture SpeedMeterHarley;
    private Texture SpeedMeterCowboy;
    private Texture SpeedMeterHeavy;
	private Texture LoadingTex;
	private Texture PauseDlgTex;
    private Texture GameOverDlgTex;
    private Texture NameDlgTex;
    private Texture HudBg1;
    private Texture HudBg2;
    public GUIStyle ResumeBtnStyle;
    public GUIStyle MenuBtnStyle;
    public GUIStyle RestartBtnStyle;
    public GUIStyle SubmitBtnStyle;
    public GUIStyle NameTfStyle;
    public GUIStyle PauseBtnStyle;
    public GUIStyle CameraBtnStyle;
    public Texture BoostBtnTex;
	public Rect BoostBtnRect;
	public Rect BarFrameRect;
	public Rect BarInnerRect;
	public Texture BoostBtnSelectedTex;
    public Texture BoostBarFrameTex;
    public Texture BoostBarRedTex;
    public Texture BoostBarBrownTex;
    public Texture BoostBarGreenTex;
	/// <summary>
	/// Set by the first BikeCrashed call, so StartTime marks the crash moment and later calls don't
	/// move it.
	/// </summary>
	private bool CrashTimeNoted;
	/// <summary>
	/// Lets the game-over dialog request its interstitial and banner once, rather than on every
	/// OnGUI call.
	/// </summary>
	public bool isDeathAds=true;
    /// <summary>
    /// Same one-shot guard for the pause dialog's ads. It is set back to true whenever play
    /// resumes, so the next pause shows them again.
    /// </summary>
    public bool ischartboostads = true;

    public GameObject mainCamera;
    public CameraSmoothFollow cameraScript;
	public GameObject bgmusic;

	// Use this for initialization
	public virtual void  Start (){
		w = Screen.width;
		h = Screen.height;

		// The player bike is found by the name stored in GameControl.PlayerBike. Update reads its
		// rigidbody speed each frame and resets its velocity when boost ends.
		target =  GameObject.Find(GameControl.PlayerBike);

		StartCoroutine(GetBestScore());
		if(PlayerPrefs.GetInt("soundstatus") == 1)
			bgmusic.SetActive(true); else bgmusic.SetActive(false);

		SpeedMeterNeedle = (Texture) Resources.Load("Needle");
        SpeedMeterHarley = (Texture)Resources.Load("SpeedMeterHarley");
        SpeedMeterCowboy = (Texture)Resources.Load("SpeedMeterCowboy");
        SpeedMeterHeavy = (Texture)Resources.Load("SpeedMeterHeavy");
		// Only these three names pick a dial face. Any other bike name leaves SpeedMeterBackground
		// unset.
		if (GameControl.PlayerBike == "GangBike")
			SpeedMeterBackground  = SpeedMeterHarley;
		else if(GameControl.PlayerBike == "SuperBike")
			SpeedMeterBackground  = SpeedMeterHeavy;
		else if(GameControl.PlayerBike == "DirtBike")
			SpeedMeterBackground  = SpeedMeterCowboy;

		HudBg1 = (Texture) Resources.Load("HUD1");
		HudBg2 = (Texture) Resources.Load("HUD2");

        PauseBtnStyle.normal.background = (Texture2D)Resources.Load("Pause");
        PauseBtnStyle.hover.background = (Texture2D)Resources.Load("PauseSelected");
        PauseBtnStyle.active.background = (Texture2D)Resources.Load("PauseSelected");

        CameraBtnStyle.normal.background = (Texture2D)Resources.Load("Camera");
        CameraBtnStyle.hover.background = (Texture2D)Resources.Load("CameraSelected");
        CameraBtnStyle.active.background = (Texture2D)Resources.Load("CameraSelected");

		LoadingTex =  (Texture) Resources.Load("LoadingBg");
		PauseDlgTex =  (Texture) Resources.Load("PauseDlgBg");
		GameOverDlgTex =  (Texture) Resources.Load("GameOverBg");
		NameDlgTex =  (Texture) Resources.Load("PopupNameBg");

		ResumeBtnStyle.normal.background = (Texture2D) Resources.Load("ResumeOff");
        ResumeBtnStyle.hover.background = (Texture2D)Resources.Load("ResumeOn");
        ResumeBtnStyle.active.background = (Texture2D)Resources.Load("ResumeOn");

        MenuBtnStyle.normal.background = (Texture2D)Resources.Load("MenuOff");
        MenuBtnStyle.hover.background = (Texture2D)Resources.Load("MenuOn");
        MenuBtnStyle.active.background = (Texture2D)Resources.Load("MenuOn");

        RestartBtnStyle.normal.background = (Texture2D)Resources.Load("RestartOff");
        RestartBtnStyle.hover.background = (Texture2D)Resources.Load("RestartOn");
        RestartBtnStyle.active.background = (Texture2D)Resources.Load("RestartOn");

        SubmitBtnStyle.normal.background = (Texture2D)Resources.Load("SubmitOff");
        SubmitBtnStyle.hover.background = (Texture2D)Resources.Load("SubmitOn");
        SubmitBtnStyle.active.background = (Texture2D)Resources.Load("SubmitOn");

        NameTfStyle.normal.background = (Texture2D)Resources.Load("TextBg");
        
        // The boost button sits 80% across and 65% down. Both sides use the width, so on 1280x720
        // it is a 256x256 square at (1024, 468).
        BoostBtnRect = new Rect(0.8f * w, 0.65f * h, 0.2f * w, 0.2f * w);
		BarFrameRect = new Rect(0.8f * w, 0.65f * h, 0.1f * w, 0.4f * w);
		BarInnerRect = new Rect(0.8f * w, 0.65f * h, 0.2f * w, 0.2f * w);

        BoostBtnTex = (Texture)Resources.Load("Boost");
        BoostBtnSelectedTex = (Texture)Resources.Load("BoostSelected");

        BoostBarFrameTex = (Texture)Resources.Load("BarFrame");
        BoostBarRedTex = (Texture)Resources.Load("BarRed");
        BoostBarBrownTex = (Texture)Resources.Load("BarBrown");
        BoostBarGreenTex = (Texture)Resources.Load("BarGreen");

        mainCamera = GameObject.Find("Camera");
        cameraScript = (CameraSmoothFollow)mainCamera.transform.GetComponent("CameraSmoothFollow"); 

		// The race starts with banner and interstitial hidden; the pause and game-over dialogs
		// show them again.
		AdsManager.SharedObject().HideBanner();
		AdsManager.SharedObject().HideAdmobInterstitial();
	}

	// Update is called once per frame
	public virtual void  Update (){
		// While the crash flag holds, a new BikeCrashed coroutine starts every frame, so several
		// may be running. Each checks the ragdoll state anew.
		if (GameControl.GetInstance().isCrashed) {
			StartCoroutine(BikeCrashed());
		}
		// Speed in units per second, truncated to an int. SetHUD turns it into the needle angle.
		currentSpeed = (int)target.rigidbody.velocity.magnitude;

		foreach (Touch touch in Input.touches) {
			if( touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled){
				// Touch positions count y from the bottom of the screen while GUI rects count from
				// the top, so y is flipped before testing the boost rect.
				Vector2 touchPosUpper = new Vector2(touch.position.x, Screen.height-touch.position.y);
				if( BoostBtnRect.Contains(touchPosUpper)){
					GameControl.isBoosted = true;
					GameControl.GetInstance ().Speed = GameControl.GetInstance ().TopSpeed;
				}
			}
			else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
				// Lifting or cancelling any touch, wherever it is, ends the boost and puts the
				// bike back to normal forward velocity along z.
				GameControl.isBoosted = false;
				GameControl.GetInstance ().Speed = GameControl.GetInstance ().NormalSpeed;
				target.rigidbody.velocity = new Vector3( 0, 0, GameControl.GetInstance ().NormalSpeed);
			}
		}

		// Escape toggles pause, but is ignored once the game-over dialog is up.
		if (Input.GetKeyDown(KeyCode.Escape) && !MainDialog){
			if(!PauseDialog){
				AudioListener.pause = true;
				PauseDialog = true;
				ShowHUD = false;
				Time.timeScale = 0;
			}else{
				Time.timeScale = 1f;
				PauseDialog = false;
				ShowHUD = true;
                ischartboostads = true;

				// Audio is unpaused only if the volume setting is on; otherwise it stays paused
				// after resuming.
				if(GameControl.GetInstance ().VolumeOn)
					AudioListener.pause = false; 

				AdsManager.SharedObject().HideBanner();
			}
		}
	}

	/// <summary>
	/// Decides when a crash ends the run. It freezes time, pauses audio and raises ShowDialog,
	/// which OnGUI turns into the game-over dialog.
	/// </summary>
	public virtual IEnumerator  BikeCrashed (){
		if(!CrashTimeNoted){
			StartTime = Time.time;
			CrashTimeNoted = true;
		}
		
		// Early calls look up the ragdoll's hips by a scene path that depends on the bike type.
		// The speed checks run only once the hips are found.
		if(Ragdoll == null){
			if( GameControl.PlayerBike == "GangBike")
				Ragdoll = GameObject.Find("OutLawBikerRagdoll(Clone)/outlawbiker_character_Hips");
			else if( GameControl.PlayerBike == "SuperBike")
				Ragdoll = GameObject.Find("SuperRiderRagdoll(Clone)/skeleton_Biker_Character_Reference/skeleton_Biker_Character_Hips");
			else if( GameControl.PlayerBike == "DirtBike")
				Ragdoll = GameObject.Find("CowboyRagdoll(Clone)/cowboy_character_Reference/cowboy_character_Hips");
		}
		else{
			// A ragdoll that has nearly stopped (below 1 unit/s) gets two more seconds before the
			// game freezes. One still moving is cut off once more than 10 seconds have passed
			// since the crash.
			if(Ragdoll.transform.rigidbody.velocity.magnitude < 1) {
				yield return new WaitForSeconds(2);
				Time.timeScale=0;
				ShowDialog=true;
				AudioListener.pause = true;
			}else if(Ragdoll.transform.rigidbody.velocity.magnitude >= 1 && (Time.time - StartTime) > 10){
				Time.timeScale=0;
				ShowDialog=true;
				AudioListener.pause = true;
			}
		}
	}

	/// <summary>
	/// Unity may call this several times per frame. Drawing order is game-over dialog, pause
	/// dialog, HUD, then the loading screen, so the loading screen covers the rest.
	/// </summary>
	public virtual void  OnGUI (){
		if(ShowDialog){
			ShowHUD = false;
			int bestscore = 0;

			int score = GameControl.score;
			// With no stored best yet, the current score is stored and bestscore stays 0. The next
			// check then stores it again, and the dialog shows it as the top score.
			if(PlayerPrefs.HasKey(GameControl.BEST_SCORE_KEY))
				bestscore = PlayerPrefs.GetInt(GameControl.BEST_SCORE_KEY);
			else{
				PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, GameControl.score);
				PlayerPrefs.Save();
			}
			
			MainDialog = true;

			if(MainDialog){
				if(bestscore < score)
					PlayerPrefs.SetInt(GameControl.BEST_SCORE_KEY, score);

				string coins = "Coins Collected : " + GameControl.coins;
				string s = "Score : " + score;
				// Shows the larger of the two. For example, a stored best of 120 and a score of
				// 150 shows 150, which was just saved.
				string bs = "Player Top Score : " + (bestscore <= score ? score : bestscore);  
				// Filled by GetBestScore; it reads 0 until that request has succeeded once.
				string gbs = "Over All Top Score : " + PlayerPrefs.GetInt(GameControl.GAME_BESTSCORE_KEY);

				// The dialog is half the screen width, centred horizontally, with height and top
				// offset scaled by width. On 1280x720 it is at x 320, y 116.8, and 640 by 576.
				Rect rect = new Rect(0.5f * w - 0.5f * w * 0.5f, 0.5f * h - 0.38f * w * 0.5f, 0.5f * w, 0.45f * w);
				int width = (int)rect.width;
				int height = (int)rect.height;
				
				
				GUI.BeginGroup(rect);
                GUI.DrawTexture(new Rect(0,0, width,height), GameOverDlgTex);
				MainGUI.normal.textColor = Color.black;
				GUI.Label (new Rect(0.1f * width, 0.30f * height, 0.20f * width, 0.1f * width), coins, MainGUI);
				GUI.Label (new Rect(0.1f * width, 0.40f * height, 0.20f * width, 0.1f * width), s, MainGUI);
				GUI.Label (new Rect(0.1f * width, 0.50f * height, 0.20f * width, 0.1f * width), bs, MainGUI);
				GUI.Label (new Rect(0.1f * width, 0.60f * height, 0.20f * width, 0.1f * width), gbs, MainGUI);
				
				if(isDeathAds){
					AdsManager.SharedObject().ShowAdmobInterstitial();
					AdsManager.SharedObject().ShowBanner();
					isDeathAds = false;
				}
				// Both buttons restore the time scale and add the run's coins to the stored total.
				// They then reset game data and stop this component's coroutines before loading
				// level 1 (menu) or level 2 (restart). isLoading makes OnGUI draw the loading
				// screen meanwhile.
				if( GUI.Button(new Rect(0.05f * width, 0.75f * height, 0.45f * width, 0.14f * height), string.Empty, MenuBtnStyle)){
					Time.timeScale=1;
					ShowDialog=false;
					MainDialog = false;
					isLoading = true;
					SaveCoins();
					GameControl.GetInstance ().ResetGameData();
					StopAllCoroutines();
					Application.LoadLevel(1);
				}
				if( GUI.Button(new Rect(0.5f * width, 0.75f * height, 0.45f * width, 0.15f * height), string.Empty, RestartBtnStyle)){
					Time.timeScale = 1;
					ShowDialog = false;
					MainDialog = false;
					isLoading = true;
					SaveCoins();
					GameControl.GetInstance ().ResetGameData();
					StopAllCoroutines();
					Application.LoadLevel(2);
				}
				
				GUI.EndGroup();				
			}
		}
		
		if(PauseDialog){
			// The pause dialog is a square 45% of the screen width, centred horizontally, with the
			// same top offset as the game-over dialog.
			Rect rect = new Rect(0.5f * w - 0.45f * w * 0.5f, 0.5f * h - 0.38f * w * 0.5f, 0.45f * w, 0.45f * w);
			
			
			GUI.BeginGroup(rect);
			int width = (int)rect.width;
			int height = (int)rect.height;
			GUI.DrawTexture(new Rect(0,0, width,height), PauseDlgTex);

            if (ischartboostads)
            {
                AdsManager.SharedObject().ShowBanner();
                Heyzap.HZInterstitialAd.Show();
                ischartboostads = false;
            }
			if( GUI.Button(new Rect(0.25f * width, 0.30f * height, 0.5f * width, 0.2f * width), string.Empty, ResumeBtnStyle)){
				Time.timeScale = 1;
				PauseDialog = false;
				ShowHUD = true;
                ischartboostads = true;
				if(GameControl.GetInstance ().VolumeOn)
                    AudioListener.pause = false; 

				AdsManager.SharedObject().HideBanner();
			}
			if( GUI.Button(new Rect(0.25f * width, 0.50f * height, 0.5f * width, 0.2f * width), string.Empty, MenuBtnStyle)){
				Time.timeScale=1;
				PauseDialog = false;
				isLoading = true;
				GameControl.GetInstance ().ResetGameData();
				StopAllCoroutines();
				Application.LoadLevel(1);
			}
			if( GUI.Button(new Rect(0.25f * width, 0.70f * height, 0.5f * width, 0.2f * width), string.Empty, RestartBtnStyle)){
				PauseDialog=false;
				isLoading = true;
				Time.timeScale = 1;
				GameControl.GetInstance ().ResetGameData();
				StopAllCoroutines();
				Application.LoadLevel(2);
			}
			
			GUI.EndGroup();
		}
		if(ShowHUD)
			SetHUD();
		if(isLoading)
			ShowLoading();
	}

	/// <summary>
	/// Adds this run's coins to the saved total; GetInt yields 0 when none is stored. For example,
	/// 30 coins on a stored 200 saves 230.
	/// </summary>
	public virtual void  SaveCoins (){
		int totalcoins = GameControl.coins + PlayerPrefs.GetInt(GameControl.COINS_KEY);
		PlayerPrefs.SetInt(GameControl.COINS_KEY, totalcoins);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Boost bar stage, in fill order: 0 green, 1 brown, 2 red.
	/// </summary>
	public int BoostBarCount;
	public float t;
	/// <summary>
	/// Current height in pixels of the boost bar fill.
	/// </summary>
	public float ww;

	public virtual void  SetHUD (){
		bool boosted = GameControl.isBoosted;
		MainGUI.fontSize = 25;

		GUI.DrawTexture( new Rect(0.02f * w, 0, 0.25f * w, 0.11f * h), HudBg1);
		GUI.DrawTexture( new Rect(0.73f * w, 0, 0.25f * w, 0.11f * h), HudBg2);
		GUI.Label(new Rect(0.100f * w, 0.01f * h, 0.20f * w, 0.12f * h), "" + GameControl.score, MainGUI);
		GUI.Label(new Rect(0.820f * w, 0.01f * h, 0.20f * w, 0.12f * h), "" + GameControl.coins, MainGUI);

		// Same pause steps as the Escape key in Update.
		if( GUI.Button(new Rect(0.02f * w, 0.1f * h, 0.1f * w, 0.1f * w), string.Empty, PauseBtnStyle)){
			AudioListener.pause = true;
			PauseDialog = true;
			ShowHUD = false;
			Time.timeScale = 0;
		}
		// While not crashed, the camera button cycles three views. Height 5 goes to 20 (distance
		// 10), 20 goes to 3.5 (distance -0.1, TransformPosZ 50), and 3.5 goes back to 5 (distance
		// 10, TransformPosZ 0). Any other height does nothing.
		if(GUI.Button(new Rect(0.85f*w, 0.1f*h, 0.1f*w, 0.1f*w), string.Empty, CameraBtnStyle)){
            if (cameraScript.height == 5 && !GameControl.GetInstance().isCrashed)
            {
                cameraScript.height = 20;
                cameraScript.distance = 10;
            }
            else if (cameraScript.height == 20 && !GameControl.GetInstance().isCrashed)
            {
                cameraScript.height = 3.5f;
                cameraScript.distance = -0.1f;
                cameraScript.TransformPosZ = 50;
            }
            else if (cameraScript.height == 3.5 && !GameControl.GetInstance().isCrashed)
            {
                cameraScript.height = 5;
                cameraScript.distance = 10;               
                cameraScript.TransformPosZ = 0;
            }
		}


		if (boosted) {
			GUI.DrawTexture(BoostBtnRect, BoostBtnSelectedTex);
		}
		else{
			GUI.DrawTexture(BoostBtnRect, BoostBtnTex);
		}


		// Top limit of the fill in pixels, e.g. 212 on a 720-pixel-high screen.
		int max = (int) (0.295*h);
		Texture tx = null;
		// While boosting, ww grows by 1.2 per OnGUI call. Each time it reaches max, the stage
		// advances and the bar refills from empty; in the red stage it is held at max. When not
		// boosting, the stage resets and a full green bar is drawn.
		if (boosted && ww <= max){
			if( BoostBarCount == 0)
				tx = BoostBarGreenTex;
			else if( BoostBarCount == 1)
				tx = BoostBarBrownTex;
			else if( BoostBarCount == 2)
				tx = BoostBarRedTex;
			
			ww += 1.2f;
			// The top edge is 0.59h minus the fill, so the bottom stays near 0.59h + 0.5 and the
			// bar grows upward.
			GUI.DrawTexture(new Rect(0.024f * w, 0.30f * h  + 0.29f * h - (ww - 0.5f), 0.025f * w, ww), tx);
			if(ww >= max){
				if( BoostBarCount < 2){
					ww = 0;
					BoostBarCount ++;
				}
				else if(ww>max)
					ww = max;
			}
		}else{
			ww = 0;
			BoostBarCount = 0;
			tx = BoostBarGreenTex;
			GUI.DrawTexture(new Rect(0.024f * w, 0.30f * h, 0.025f * w, 0.29f * h), BoostBarGreenTex);
		}
		
		// The frame is drawn after the fill so it overlays the bar.
		GUI.DrawTexture(new Rect(0.02f * w, 0.295f * h, 0.035f * w, 0.3f * h), BoostBarFrameTex);

		  
		// The speed dial is a fixed 200x200-pixel group near the lower left and does not scale
		// with the screen. The pivot at 99.5 is its centre.
		GUI.BeginGroup(new Rect(0.03f*w, 0.65f*h, 200, 200));
		Rect innerdial = new Rect(0, 0, 200, 200);
		GUI.DrawTexture(innerdial, SpeedMeterBackground);
		
		Rect needleRect = new Rect(94,25,12,80);
		Vector2 pivotPoint = new Vector2(99.5f, 99.5f);
		Matrix4x4 backup=GUI.matrix;
        // Needle angle in degrees: speed 0 gives -140, speed 100 gives -62, and about 180 points
        // straight up. The saved matrix is restored afterwards so later GUI isn't rotated.
        GUIUtility.RotateAroundPivot(currentSpeed*0.78f-140, pivotPoint);
		GUI.DrawTexture(needleRect, SpeedMeterNeedle);
		GUI.matrix = backup;
		

		GUI.EndGroup();
		
	}

	/// <summary>
	/// Full-screen loading backdrop with a white label. It also leaves MainGUI's size and colour
	/// changed for later draws.
	/// </summary>
	public virtual void  ShowLoading (){
		GUI.DrawTexture(new Rect(0,0, w, h), LoadingTex);
		MainGUI.fontSize = 76;
		MainGUI.normal.textColor = Color.white;
		GUI.Label (new Rect(0.4f * w, 0.5f * h, 0.3f * w, 0.1f * w), "Loading...", MainGUI);
	}

	//*********************************************************************
	// create player on Scoreoid
	//*********************************************************************
	public virtual IEnumerator  CreatePlayer(string PName){

        // Registers a leaderboard player with the current score. A duplicate-name error reopens
        // the dialog with a retry prompt in lblString. Success stores the name and an exists flag
        // in PlayerPrefs and sets MainDialog.
        string url = "https://api.scoreoid.com/v1/createPlayer";
                
        WWWForm form = new WWWForm();
        form.AddField("api_key","YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
        form.AddField("response","xml");
        form.AddField("username",PName);
		form.AddField("score", GameControl.score);
		form.AddField("unique_id", "2");
        
        
        WWW www = new WWW(url, form);
        
        yield return www;
        if(www.error == null)
        {
            XmlDocument xml = new XmlDocument();
            // With no resolver, the parser won't fetch external resources referenced from the
            // reply.
            xml.XmlResolver = null;
            xml.LoadXml(www.text);
            XmlNodeList ErrorNodes = xml.GetElementsByTagName("error");
            if(ErrorNodes.Count > 0)
            {
                string Error = ErrorNodes[0].InnerText;
                // Only this exact error text is handled; any other error reply is ignored.
                if(Error.Equals("A player with that username already exists"))
                {
					ShowDialog = true;
					lblString = PName + " already exists enter another name.";
                }
            }else {
				Debug.Log("Request Completed!: " + www.text);
				PlayerPrefs.SetString(GameControl.PLAYER_NAME_KEY, PName);
				PlayerPrefs.SetInt(GameControl.PLAYER_EXISTS_KEY, 1);
				PlayerPrefs.Save();
				MainDialog = true;
			}
		}
	    else
	    {
	        Debug.Log("WWW Error: "+ www.error);
	    }

	}

	/// <summary>
	/// Posts the current score under the given name; the reply is only logged.
	/// </summary>
	public virtual IEnumerator  SendScore(string PName){
		Debug.Log("Sending Score");
		string url = "https://api.scoreoid.com/v1/createScore";
		
		
		WWWForm form = new WWWForm();
		form.AddField("api_key","YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
		form.AddField("response","xml");
		form.AddField("username",PName);
		form.AddField("score", GameControl.score);
		
		
		WWW www = new WWW(url, form);
		
		yield return www;
		if(www.error == null)
		{
			Debug.Log("request completed!: " + www.text);
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
		}
		
	}

	//*********************************************************************
	// get data for a player from Scoreoid
	//*********************************************************************
	public virtual IEnumerator  GetPlayer(){
		// Requests one fixed username; the reply is only logged.
		string url = "https://api.scoreoid.com/v1/getPlayer";
		
		WWWForm form = new WWWForm();
		form.AddField("api_key","YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
		form.AddField("response","xml");
		form.AddField("username", "DefaultPlayer");
		
		WWW www = new WWW(url, form);
		
		yield return www;
		if(www.error == null)
		{
			Debug.Log("request completed!: " + www.text);
		}
		else
		{   
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	//*********************************************************************
	// get data for a best score from Scoreoid
	//*********************************************************************
	
	public virtual IEnumerator  GetBestScore(){
		
		// Asks the service for its single highest score and caches that player and score in
		// PlayerPrefs, where the game-over dialog reads the overall top score. Start runs this
		// once per scene.
		string url = "https://api.scoreoid.com/v1/getBestScores";
		
		WWWForm form = new WWWForm();
		form.AddField("api_key","YOUR_SCOREOID_API_KEY");
		form.AddField("game_id","YOUR_SCOREOID_GAME_ID");
		form.AddField("response","xml");
		form.AddField("order_by", "score");
		form.AddField("limit", "1");  // one to get for first one
		
		WWW www = new WWW(url, form);
		
		yield return www;
		if(www.error == null)
		{
			// parse player for max value
			XmlDocument xml = new XmlDocument();
			xml.XmlResolver = null;
			xml.LoadXml(www.text);
			
			//get player; an error reply or an empty score list has none, and the stored best stays
			XmlNodeList players = xml.GetElementsByTagName("player");
			if(players.Count == 0)
				yield break;
			string game_player = players[0].Attributes.GetNamedItem("username").Value; 
			// Reads the first score element's score attribute. int.Parse throws if it isn't an
			// integer, which ends the coroutine before anything is stored.
			int game_bestscore = int.Parse(xml.GetElementsByTagName("score")[0].Attributes.GetNamedItem("score").Value);
			
			//Set player and score
			PlayerPrefs.SetString(GameControl.GAME_BESTSCORED_PLAYER_KEY, game_player);
			PlayerPrefs.SetInt(GameControl.GAME_BESTSCORE_KEY, game_bestscore);
			PlayerPrefs.Save();
			
		}
		else
		{
			Debug.Log("WWW Error: "+ www.error);
		}
	}
	
	//*********************************************************************
	// Check Internet avilability
	//*********************************************************************
	public virtual bool CheckInternet(){
		
		if (Network.player.ipAddress == "0.0.0.0"){
			return false;
		}else{
			return true;
		}
	}
}
