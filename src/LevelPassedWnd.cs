/*
 * After a level, compares the player's total stars with the star requirements of planes 1 to 3 in
 * the current gamemode. It shows the new-plane button at most once per plane. Each plane that has
 * been shown is recorded as a PlayerPrefs key, "PopShowed_" plus the plane index. The three star
 * ranges are checked in order. With ascending requirements, only the highest requirement that has
 * been reached is matched. Example: with requirements 10, 20 and 30 and 25 stars, only plane 2 is
 * checked. The first time, the button is shown and the key is saved. After that, it stays hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelPassedWnd : MonoBehaviour {

	public static LevelPassedWnd Instance;

	public GameObject BtnNewPlaneInlockedObj;

	private int currentStars = 0;
	
	public void SetCurrentStars(int currentPassedAllStars)
	{
		int currentGamemode = GamemodeManager.Instance.CurrentGamemode;

		List<PlaneInfo> planeInfo = PlaneManager.Instance.PlaneData[currentGamemode].GetPlane;

		// planeInfo needs at least four entries; entry 0 is never read.
		int plainUnlockNeedStars_1 = planeInfo[1].ReqStars;
		int plainUnlockNeedStars_2 = planeInfo[2].ReqStars;
		int plainUnlockNeedStars_3 = planeInfo[3].ReqStars;
		
		Debug.Log("Plane need stars for unlock: \n plainUnlockNeedStars_1=" + plainUnlockNeedStars_1 + "\n plainUnlockNeedStars_2 = " +  plainUnlockNeedStars_2 + "\n plainUnlockNeedStars_3 = " + plainUnlockNeedStars_3);
		Debug.Log("currentPassedAllStars = " + currentPassedAllStars);
	
		// The button is hidden first so that it stays hidden when no range matches, for example
		// with fewer stars than plane 1 needs.
		BtnNewPlaneInlockedObj.SetActive(false);
		// Check  for 1 unlock
		if (currentPassedAllStars >= plainUnlockNeedStars_1 &&  currentPassedAllStars < plainUnlockNeedStars_2)
		{
			Debug.Log("plane 1 unlocked");
			// A plane whose range is skipped, because the stars jumped past it, never gets its key
			// saved and so is never shown.
			if (IsPlaneNewShowed(1) == false)
			{
				Debug.Log("Unlock 1 plane not showed  - show NOW");
				BtnNewPlaneInlockedObj.SetActive(true);
				// Save 
				SaveAlreadyShowedNewPlaneBtn(1);	
			}
			else
			{
				BtnNewPlaneInlockedObj.SetActive(false);
				Debug.Log("Unlock 1 plane showed  - NOT show");
			}
		}
		
		// check for 2 unlock 
		if (currentPassedAllStars >= plainUnlockNeedStars_2 && currentPassedAllStars < plainUnlockNeedStars_3)
		{
			Debug.Log("plane 2 unlocked");
			if (IsPlaneNewShowed(2) == false)
			{
				Debug.Log("Unlock 2 plane not showed  - show NOW");
				BtnNewPlaneInlockedObj.SetActive(true);
				// Save 
				SaveAlreadyShowedNewPlaneBtn(2);	
			}
			else
			{
				BtnNewPlaneInlockedObj.SetActive(false);
				Debug.Log("Unlock 2 plane showed  - NOT show");
			}
		}
		
		//check for 3 unlock
		if (currentPassedAllStars >= plainUnlockNeedStars_3)
		{
			Debug.Log("plane 3 unlocked");
			if (IsPlaneNewShowed(3) == false)
			{
				Debug.Log("Unlock 3 plane not showed  - show NOW");
				BtnNewPlaneInlockedObj.SetActive(true);
				// Save 
				SaveAlreadyShowedNewPlaneBtn(3);	
			}
			else
			{
				BtnNewPlaneInlockedObj.SetActive(false);
				Debug.Log("Unlock 3 plane showed  - NOT show");
			}
		}
	}

	/// <summary>
	/// Only whether the key exists matters; the value stored by SaveAlreadyShowedNewPlaneBtn is
	/// never read.
	/// </summary>
	private bool IsPlaneNewShowed( int planeIdex)
	{
		string configString = "PopShowed_" + planeIdex.ToString();
		
		if (PlayerPrefs.HasKey(configString))
		{
			return true;
		}
		else
		{
			return false;
		}
	}	
	
	private void SaveAlreadyShowedNewPlaneBtn(int index)
	{
		Debug.Log("SaveAlreadyShowedNewPlaneBtn :" + index);
		
		string configString = "PopShowed_" + index.ToString();
		PlayerPrefs.SetString(configString,":)");
	}

	void OnEnable()
	{
	}
	
	// Use this for initialization
	void Awake () {
		Instance = this;
	}

}
