/*
 * Pausing is driven by one flag. PauseDo sets isNowPaused unless the brief screen is showing, and
 * FixedUpdate applies it, either stopping time and sounds or restoring them. Losing focus or
 * pressing Escape calls PauseDo. Escape while already paused, or on the level selection or main
 * menu screens, opens the "Preclose" overlay instead. UnPause clears the flag.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {

	public static PauseGame Instance;
	
	bool isNowPaused;
	
	void OnApplicationFocus( bool focusStatus ) 
	{
		Debug.Log("OnApplicationFocus = " + focusStatus);
		
		if (focusStatus)
		{
		}
		else
		{
			// The pause overlay is added only while the player is alive, but the flag is set
			// regardless.
			PauseDo();
			
			if (Motorcycle_Controller.Instance && Motorcycle_Controller.Instance.isPlayerLive)
            {
                NGUI_ScreenManager.Instance.AddOverlayScreen("IngamePause");
            }
		}
	}
	
	void UpdateAndroidBAckButton()
	{
		if (Input.GetKeyDown(KeyCode.Escape)) 
		{
			// The first Escape press pauses; a press while paused opens the pre-close overlay.
			if( !isNowPaused && Motorcycle_Controller.Instance && Motorcycle_Controller.Instance.isPlayerLive)
			{	
				NGUI_ScreenManager.Instance.AddOverlayScreen("IngamePause");
				PauseDo();
			}
			else if (isNowPaused)
			{
				NGUI_ScreenManager.Instance.AddOverlayScreen("Preclose");
			}
			
			// This check does not depend on the pause state, so on these screens Escape adds
			// "Preclose", even after the branch above already did.
			if (NGUI_ScreenManager.Instance.IsNowLevelSelection() || NGUI_ScreenManager.Instance.IsNowMainMenu())
			{	
				NGUI_ScreenManager.Instance.AddOverlayScreen("Preclose");
			}
		}
	}
	
	public void PauseDo()
	{
		Debug.Log("PauseDo");
	    if (NGUI_ScreenManager.Instance.IsNowBrief()) 
	    {
            Debug.Log("PauseDo : now brief and IGNORE");
	        return;
	    }
		isNowPaused = true;
	}
	
	public void UnPause()
	{
		Debug.Log("UnPause");
		isNowPaused = false;
		// Time is restored here directly, because Unity does not call FixedUpdate while timeScale
		// is 0.
		Time.timeScale = 1f;
	}
	
	void Awake()
	{
		Instance = this;
		
		// The app keeps running without focus, so the focus handler can pause it.
		Application.runInBackground = true;
	}
	
	// Use this for initialization
	void Start () 
	{
		isNowPaused = false;
	}
	
	// Frame rate independent
	void FixedUpdate()
	{
		if (isNowPaused)
		{
			// After this step, FixedUpdate stops running until something sets timeScale back.
			Time.timeScale = 0f;
			
			SoundHandler.StopAllSounds();
			SoundHandler.MuteLoopingSounds(true);
		}
		else
		{
			Time.timeScale = 1f;
			
			SoundHandler.MuteLoopingSounds(false);
			
			isNowPaused = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateAndroidBAckButton();
	}
}
