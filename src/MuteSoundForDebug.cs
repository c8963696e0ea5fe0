using UnityEngine;

/// <summary>
/// Silences all audio through the global listener volume as soon as this object starts.
/// </summary>
public class MuteSoundForDebug : MonoBehaviour {

	// Use this for initialization
	void Start () {
		AudioListener.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
