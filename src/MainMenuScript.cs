/*
 * Runs the main menu with Unity's immediate-mode GUI. Start restores global audio and time
 * settings, reads the saved sound choice, loads button and dialog textures from Resources into the
 * inspector-assigned styles, and sizes every rect as a fraction of the screen. Update watches
 * Escape to open a quit dialog, and while it is open OnGUI draws only that dialog. Otherwise OnGUI
 * draws the title and calls MapMenu, which shows the sound toggle and a button group that slides
 * in by LeanTween on its first pass. The Play button loads scene 2 and hides the banner.
 */
using UnityEngine;
using System;

[System.Serializable]
public class MainMenuScript : MonoBehaviour
{
	/// <summary>
	/// Screen size captured once in Start; every rect below is built from these, so a later
	/// resolution change does not move them.
	/// </summary>
	int w;
	int h;
	
	//Textures..
	public GUITexture BackgroundTexture;
	Texture AboutTex;
	Texture TitleTex;
	Texture LoadingTex;
	
	bool isLoading = false;
	bool showAbout = false;
	
	//GUI styles..
	public GUIStyle MainGUI;
	public GUIStyle AboutMoreAppsStyle;
	public GUIStyle BackButtonStyle;
	public GUIStyle PlayBtnStyle;
	public GUIStyle MoreAppsStyle;
	public GUIStyle SoundBtnStyle;

	bool firstStart = true;
	
	//Rects...
	LTRect AboutWindowRect;
	LTRect ButtonsGroupRect;
	LTRect SoundBtnRect;
	LTRect TileBtnRect;
	LTRect PlayBtnRect;
	LTRect MoreAppsBtnRect;
	LTRect TitleTexRect;
	/// <summary>
	/// Set to 1 by Escape and back to 0 by the No button; while it is 1, OnGUI draws the quit
	/// dialog.
	/// </summary>
	public int count;
	
	public static bool isMenuAds = true;
	public GUIStyle skin;
	public GUIStyle noButtonStyle,yesButtonStyle;
	
	// Exit Dialog.....
	LTRect exitDialogRect;
	LTRect noButtonRect;
	LTRect yesButtonRect;
	/// <summary>
	/// While true, OnGUI returns right after the dialog, so the menu behind it is neither drawn nor
	/// clickable.
	/// </summary>
	bool ExitDialog;
	
	Texture SoundOn;
	Texture SoundOff;
	
	public bool sound;
	public GameObject BgMusic;
	
	//Starting...
	
	
	public virtual void Start ()
	{
		// Pause, time scale and volume are global, so this undoes any pause, slow motion or mute
		// an earlier scene left in place.
		AudioListener.pause=false;
		Time.timeScale=1;
		AudioListener.volume=1;
		
		// On first install the key is absent and reads 0, so sound starts on and BgMusic keeps its
		// scene state; on later launches soundstatus 1 means on and any other value means off.
		if(PlayerPrefs.GetInt("frsttyminstall")==0)
		{
			sound=true;
			PlayerPrefs.SetInt("frsttyminstall",1);
		}
		else
		{
			if(PlayerPrefs.GetInt("soundstatus")==1)
			{
				sound = true;
				BgMusic.SetActive(true);
			}
			else
			{
				sound=false;
				BgMusic.SetActive(false);
			}
		}
		
		w = Screen.width;
		h = Screen.height;
		ExitDialog = false;
		//Loading the textures..
		AboutTex = Resources.Load("aboutus") as Texture;
		TitleTex = Resources.Load("Title") as Texture;
		LoadingTex = Resources.Load("LoadingBg") as Texture;
		
		SoundOn = Resources.Load("btnSound") as Texture;
		SoundOff = Resources.Load("btnSoundPressed") as Texture;
		
		//Loading styles...
		AboutMoreAppsStyle.normal.background = Resources.Load("moreApps") as Texture2D;
		AboutMoreAppsStyle.hover.background = Resources.Load("moreAppsPressed") as Texture2D;
		AboutMoreAppsStyle.active.background = Resources.Load("moreAppsPressed") as Texture2D;
		
		BackButtonStyle.normal.background = Resources.Load("BackOff") as Texture2D;
		BackButtonStyle.hover.background = Resources.Load("BackOn") as Texture2D;
		BackButtonStyle.active.background = Resources.Load("BackOn") as Texture2D;
		
		PlayBtnStyle.normal.background = Resources.Load("btnPlay") as Texture2D;
		PlayBtnStyle.hover.background = Resources.Load("btnPlayPressed") as Texture2D;
		PlayBtnStyle.active.background = Resources.Load("btnPlayPressed") as Texture2D;
		
		MoreAppsStyle.normal.background = Resources.Load("btnMoreApps") as Texture2D;
		MoreAppsStyle.hover.background = Resources.Load("btnMoreAppsPressed") as Texture2D;
		MoreAppsStyle.active.background = Resources.Load("btnMoreAppsPressed") as Texture2D;
		
		// Only the normal background is set here; MapMenu swaps it between SoundOn and SoundOff on
		// every pass.
		SoundBtnStyle.normal.background = Resources.Load("btnSound") as Texture2D;
		
		
		//Calculating Rects..
		AboutWindowRect = new LTRect(0,0,w,h);
		// For a 1280x720 screen the group starts at x -384, y 36, 512 wide and 720 tall, so it
		// begins mostly off the left edge until the tween in MapMenu moves it to (0,0).
		ButtonsGroupRect = new LTRect(-0.3f*w,0.05f*h,0.4f*w,1*h);
		// Button heights are fractions of w, not h, so buttons keep their proportions on any
		// aspect ratio.
		SoundBtnRect = new LTRect(0.03f*w,0.03f*h,0.06f*w,0.05f*w);
		TileBtnRect = new LTRect(0*w,0.05f*h,0.9f*w,0.3f*h);
		PlayBtnRect = new LTRect(0.1f*w,0.5f*h,0.3f*w,0.12f*w);
		MoreAppsBtnRect = new LTRect(0.1f*w,0.72f*h,0.3f*w,0.12f*w);
		TitleTexRect = new LTRect(0.1f*w,0.18f*h,0.4f*w,0.18f*w);
		count=0;
		
		skin.normal.background=Resources.Load("dialog") as Texture2D;
		noButtonStyle.normal.background=Resources.Load("btnNo") as Texture2D;
		noButtonStyle.active.background=Resources.Load("btnNoPressed") as Texture2D;
		yesButtonStyle.normal.background=Resources.Load("btnYes") as Texture2D;
		yesButtonStyle.active.background=Resources.Load("btnYesPressed") as Texture2D;
		// For 1280x720 the dialog is 640x320 at (320, 230.4); Yes sits at x 409.6 and No at 742.4,
		// both at y 358.4.
		exitDialogRect=new LTRect(0.5f*w-0.25f*w, 0.5f*h-0.18f*h, 0.5f*w, 0.25f*w);
		yesButtonRect= new LTRect(0.5f*w-0.25f*w+0.07f*w, 0.5f*h-0.18f*h+0.1f*w,0.1f*w,0.1f*w);
		noButtonRect = new LTRect(0.5f*w-0.25f*w+0.33f*w,0.5f*h-0.18f*h+0.1f*w,0.1f*w,0.1f*w);
		
		
	}

	public virtual void Update ()
	{
		// In Unity, Escape also reports the Android back key.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			count=1;
			ExitDialog =true;
		}
	}
		
	public virtual void OnGUI ()
	{
		// The dialog is drawn before the early return below, so it stays visible while the rest of
		// the menu is skipped.
		if (count == 1)
		{
			
			GUI.Box(exitDialogRect.rect, "",skin);
			if (GUI.Button(yesButtonRect.rect,"",yesButtonStyle))
				Application.Quit();
			if (GUI.Button(noButtonRect.rect,"",noButtonStyle))
			{
				count =0;
				ExitDialog = false;
			}
		}
		if(ExitDialog == true)
		return;
    	
		
		GUI.DrawTexture(TitleTexRect.rect,TitleTex);
		// The background is stretched to the current Screen size on each pass, not to the w and h
		// saved in Start.
		BackgroundTexture.pixelInset = new Rect(0,0,Screen.width,Screen.height);

		//Showing buttons...
		MapMenu();
		if(showAbout)
			ShowAboutWindow();
		if(isLoading)
			ShowLoading();
	}
	//GUI Functions...
	public virtual void MapMenu()
	{
		// GUI.Toggle returns the new state when clicked. The branch below runs on every GUI pass,
		// rewriting the music object, GameControl and the saved preference even when nothing
		// changed.
		sound = GUI.Toggle(SoundBtnRect.rect, sound,"",SoundBtnStyle);
		if(sound)
		{
			SoundBtnStyle.normal.background = SoundOn as Texture2D;
			GameControl.GetInstance().VolumeOn = true;
			BgMusic.SetActive(true);
			PlayerPrefs.SetInt("soundstatus",1);
		}
		else
		{
			SoundBtnStyle.normal.background = SoundOff as Texture2D;
			GameControl.GetInstance().VolumeOn = false;
			BgMusic.SetActive(false);
			PlayerPrefs.SetInt("soundstatus",0);
		}
		if(firstStart == true)
		{
			// Moves the group to (0,0) over one second with easeOutQuad; firstStart makes the
			// tween start only once.
			LeanTween.move(ButtonsGroupRect,new Vector2(0f*w,0*h),1f,new object[]{"ease",LeanTweenType.easeOutQuad});
			firstStart = false;
		}
		
		Color guiColor = GUI.color;
		guiColor.a = 1;
		GUI.color = guiColor;
		
		// Button rects inside the group are relative to its animated position, so they slide in
		// with it.
		GUI.BeginGroup(ButtonsGroupRect.rect);
		
		if(GUI.Button(PlayBtnRect.rect,"",PlayBtnStyle))
			{
					isLoading = true;
					// isLoading is set first so ShowLoading, called later in this same OnGUI pass,
					// covers the screen until the level load takes effect.
					Application.LoadLevel(2);
					AdsManager.SharedObject().HideBanner();
			}
		if(GUI.Button(MoreAppsBtnRect.rect,"",MoreAppsStyle))
			Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
		GUI.EndGroup();
		
		
	}
	
	/// <summary>
	/// Draws a full-screen image with a store-link button and a Back button that clears showAbout.
	/// </summary>
	public virtual void ShowAboutWindow()
	{
		
		GUI.BeginGroup(AboutWindowRect.rect);
		GUI.DrawTexture(AboutWindowRect.rect,AboutTex);
		if(GUI.Button(new Rect(0.7f*w,0.8f*h,0.25f*w,0.05f*w),"",AboutMoreAppsStyle))
			Application.OpenURL("http://www.amazon.com/s/ref=bl_sr_mobile-apps?_encoding=UTF8&field-brandtextbin=Example%20Studio&node=2350149011");
		
		
		if(GUI.Button(new Rect(0.05f*w,0.91f*h,0.18f*w,0.06f*w),"",BackButtonStyle))
			showAbout = false;
		GUI.EndGroup();
	}
	
	
	public virtual void ShowLoading()
	{
		GUI.DrawTexture(new Rect(0,0,w,h),LoadingTex);
		
		// These size and color changes stay on the shared MainGUI style after this call.
		MainGUI.fontSize = 76;
		MainGUI.normal.textColor = Color.white;
		GUI.Label(new Rect(0.4f*w,0.5f*h,0.3f*w,0.1f*w),"Loading...",MainGUI);
		
	}
	public static void loadDisplayAd()
	{
		
	}
}
