/*
 * Runs the bike selection screen. Three bike objects sit on a plate that spins each frame, and
 * only one of them is active at a time. The Prev and Next buttons move through a fixed loop of
 * bikes, keeping the active object, the shared GameControl.PlayerBike string and the title text in
 * step. The coin total read from PlayerPrefs in Start decides whether the Super Bike (2000 coins)
 * or Dirt Bike (1000 coins) is locked. A locked bike shows a lock image in place of the Start
 * button. Start loads scene 2 and Back loads scene 0.
 */
using UnityEngine;

[System.Serializable]
public class SelectionMenuScript : MonoBehaviour
{
	
	int w;
	int h;

	#region Bikes
	//Bikes...
	public GameObject SuperBike;
	public GameObject GangBike;
	public GameObject DirtBike;
	/// <summary>
	/// Found by name in Start and rotated by Update.
	/// </summary>
	Transform Plate;
	#endregion
	
	#region GUI Styles
	//GUI styles..
	public GUIStyle MainGUI;
	public GUIStyle PrevBtnStyle;
	public GUIStyle NextBtnStyle;
	public GUIStyle BackBtnStyle;
	public GUIStyle StartBtnStyle;
	#endregion
	
	#region Textures
	//Textures..
	Texture CoinsBarTex;
	Texture LoadingTex;
	
	Texture LockedTex;
	
	Texture PrevBtnTex,PrevSelectedBtnTex;
	Texture NextBtnTex,NextSelectedBtnTex;
	Texture BackBtnTex,BackSelectedBtnTex;
	Texture StartBtnTex,StartSelectedBtnTex;
	Texture BikeTitleFrame;
	#endregion
	
	//Bike Title and Top Speed..
	string BikeName = "Gang Bike";
	string BikeStatus = "Top Speed 180 km/h"; 
	
	//Coins Collected..
	int CoinsCollected;
	
	bool isLocked = false;
	bool isLoading = false;	
	
	
	public virtual void Start ()
	{
		w = Screen.width;
		h = Screen.height;
		// GameObject.Find returns null when no active object is named plate, and reading
		// .transform on null then throws.
		Plate = GameObject.Find("plate").transform;
		
		// The buttons only deactivate the bike named here, so the scene must begin with only
		// GangBike active for the shown bike and this string to agree.
		GameControl.PlayerBike = "GangBike";
		
		//Checking first start..
		if(PlayerPrefs.GetString(GameControl.FIRST_START_KEY)=="false")
		CoinsCollected = PlayerPrefs.GetInt(GameControl.COINS_KEY,0);
		else
		{
			PlayerPrefs.SetString(GameControl.FIRST_START_KEY,"false");
			PlayerPrefs.SetInt(GameControl.COINS_KEY,0);
			PlayerPrefs.Save();
		}
		 //Textures...
		
		  BikeTitleFrame = Resources.Load("BikeBanner") as Texture;
		  LockedTex = Resources.Load("Locked") as Texture;
		  LoadingTex = Resources.Load("LoadingBg") as Texture;
		  CoinsBarTex = Resources.Load("CoinsBar") as Texture;
		
		//Styles...
		  PrevBtnStyle.normal.background = Resources.Load("PrevOff") as Texture2D;
		  PrevBtnStyle.hover.background = Resources.Load("PrevOn") as Texture2D;
		  PrevBtnStyle.active.background = Resources.Load("PrevOn") as Texture2D;
		
		  NextBtnStyle.normal.background = Resources.Load("NextOff") as Texture2D;
		  NextBtnStyle.hover.background = Resources.Load("NextOn") as Texture2D;
		  NextBtnStyle.active.background = Resources.Load("NextOn") as Texture2D;
		
		  BackBtnStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		  BackBtnStyle.hover.background = Resources.Load("BackOn") as Texture2D;
	      BackBtnStyle.active.background = Resources.Load("BackOn") as Texture2D;
		
		  StartBtnStyle.normal.background = Resources.Load("StartOff") as Texture2D;
		  StartBtnStyle.hover.background = Resources.Load("StartOn") as Texture2D;
		  StartBtnStyle.active.background = Resources.Load("StartOn") as Texture2D;
	}
	
	public virtual void Update ()
	
	{
		// Turns 0.5 degrees per frame, so the spin speed follows the frame rate.
		Plate.Rotate(Vector3.up*0.5f,Space.Self);
	}
	
	public virtual void OnGUI ()
	{
		//Coins Collcted Bar..
		Rect CoinsGroup = new Rect(0.07f*w,0*h,0.2f*w,0.06f*w);
		GUI.BeginGroup(CoinsGroup);
		int coinsW = (int)CoinsGroup.width;
		int coinsH = (int)CoinsGroup.height;
		GUI.DrawTexture(new Rect(0,0,coinsW,coinsH),CoinsBarTex);
		MainGUI.fontSize = 20;
		MainGUI.normal.textColor = Color.gray;
		GUI.Label(new Rect(0.4f*coinsW,0.2f*coinsH,0.3f*coinsW,0.1f*coinsW),string.Empty+CoinsCollected,MainGUI);
		
		GUI.EndGroup();
		
		//Bike's Title & Top Speed..
		
		Rect TitleGroup = new Rect(0.2f*w,0*h,0.6f*w,0.28f*w);
		GUI.BeginGroup(TitleGroup);
		
		int titleW = (int)TitleGroup.width;
		int titleH = (int)TitleGroup.height;
		GUI.DrawTexture(new Rect(0,0,titleW,titleH),BikeTitleFrame);
		
		MainGUI.fontSize = 35;
		MainGUI.normal.textColor = Color.black;
		GUI.Label(new Rect(0.2f*titleW,0.56f*titleH,0.3f*titleW,0.1f*titleW),BikeName,MainGUI);
		
		MainGUI.fontSize = 24;
		MainGUI.normal.textColor = new Color(193/255f,193/255f,193/255f);
		GUI.Label(new Rect(0.2f*titleW,0.72f*titleH,0.3f*titleW,0.1f*titleW),BikeStatus,MainGUI);
		
		GUI.EndGroup();
		//PrevBike Button..
		if(GUI.Button(new Rect(0.005f*w,0.5f*h,0.23f*w,0.11f*w),"",PrevBtnStyle))
		{
			// The else-if chain makes one click advance exactly one step.
			if(GameControl.PlayerBike == "GangBike")				
			{
				GangBike.SetActive(false);	SuperBike.SetActive(true);
				GameControl.PlayerBike = "SuperBike";
				BikeName = "Super Bike";
				if(CoinsCollected>=2000)
					BikeStatus = "Top Speed 350 km/h";
				else
					BikeStatus = "Get 2000 Coins to unlock this Bike";
				
			}
			else if(GameControl.PlayerBike=="SuperBike")
			{
				SuperBike.SetActive(false);	DirtBike.SetActive(true);
				GameControl.PlayerBike = "DirtBike";
				BikeName = "Dirt Bike";
				if(CoinsCollected>=1000)
					BikeStatus = "Top Speed 150 km/h";
				else
					BikeStatus = "Get 1000 Coins to unlock this Bike";
				
			}
			else if(GameControl.PlayerBike=="DirtBike")
			{
				DirtBike.SetActive(false);	GangBike.SetActive(true);
				GameControl.PlayerBike = "GangBike";
				BikeName = "Gang Bike";
				BikeStatus = "Top Speed 180 km/h";
			}
			
			
		}
	
		//Next Bike Button..
		if(GUI.Button(new Rect(w-0.23f*w-0.001f*w,0.5f*h,0.23f*w,0.11f*w),"",NextBtnStyle))
		{
			if(GameControl.PlayerBike=="GangBike")				
			{
				GangBike.SetActive(false);	DirtBike.SetActive(true);
				GameControl.PlayerBike = "DirtBike";
				BikeName = "Dirt Bike";
				if(CoinsCollected>=1000)
					BikeStatus = "Top Speed 150 km/h";
				else
					BikeStatus = "Get 1000 Coins to unlock this Bike";
				
			}
			else if(GameControl.PlayerBike=="DirtBike")
			{
				DirtBike.SetActive(false);	SuperBike.SetActive(true);
				GameControl.PlayerBike = "SuperBike";
				BikeName = "Super Bike";
				if(CoinsCollected>=2000)
					BikeStatus = "Top Speed 350 km/h";
				else
					BikeStatus = "Get 2000 Coins to unlock this Bike";
			}
			else if (GameControl.PlayerBike =="SuperBike")
			{
				SuperBike.SetActive(false);	GangBike.SetActive(true);
				GameControl.PlayerBike = "GangBike";
				BikeName = "Gang Bike";
				BikeStatus = "Top Speed 180 km/h";
			}
		}
		
		//Back Btn
		if(GUI.Button(new Rect(0.005f*w,0.85f*h,0.23f*w,0.11f*w),"",BackBtnStyle))
			Application.LoadLevel(0);
		
		//Play Btn..
		if(GameControl.PlayerBike=="DirtBike" && CoinsCollected <1000 || GameControl.PlayerBike == "SuperBike" && CoinsCollected<2000)
		{
			GUI.DrawTexture(new Rect(0.38f*w,0.45f*h,0.3f*w,0.22f*w),LockedTex);
		}
		else if (GUI.Button(new Rect(w-0.23f*w-0.001f*w,0.85f*h,0.23f*w,0.11f*w),"",StartBtnStyle))
		{
			// Set before loading so ShowLoading, called below in this same pass, covers the screen
			// until the load takes effect.
			isLoading = true;
			Application.LoadLevel(2);
		}
			
		if(isLoading)
			ShowLoading();
	}
	public virtual void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0,0,w,h),LoadingTex);
		MainGUI.fontSize = 76;
		// Centers the label: x is 0.5w minus half of its 0.3w width, which is 0.35w. The 76 font
		// size stays on MainGUI, and the next OnGUI pass resets it before drawing.
		GUI.Label(new Rect(0.5f*w-0.3f*w*0.5f,0.5f*h-0.1f*w*0.5f,0.3f*w,0.1f*w),"Loading...",MainGUI);
		
	}
}
