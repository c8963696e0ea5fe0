using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Knows the current screen by name and the overlay screens opened over it.
/// </summary>
public class NGUI_ScreenManager : MonoBehaviour {

	public static NGUI_ScreenManager Instance;

	public string CurrentScreen = "MainMenu";

	public List<string> OverlayScreens = new List<string>();

	public void AddOverlayScreen(string screenName)
	{
		Debug.Log("AddOverlayScreen : " + screenName);
		if (!OverlayScreens.Contains(screenName))
		{
			OverlayScreens.Add(screenName);
		}
	}

	public bool IsNowMainMenu()
	{
		return CurrentScreen == "MainMenu";
	}

	public bool IsNowLevelSelection()
	{
		return CurrentScreen == "LevelSelection";
	}

	public bool IsNowBrief()
	{
		return CurrentScreen == "Brief";
	}

	// Use this for initialization
	void Awake () {
		Instance = this;
	}
}
