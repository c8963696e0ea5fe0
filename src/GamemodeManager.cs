using UnityEngine;

/// <summary>
/// Holds the index of the current game mode.
/// </summary>
public class GamemodeManager : MonoBehaviour {

	public static GamemodeManager Instance;

	public int CurrentGamemode = 0;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}
}
