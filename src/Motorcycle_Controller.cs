using UnityEngine;

/// <summary>
/// The player's vehicle; body is the object whose transform follows the flight.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour {

	public static Motorcycle_Controller Instance;

	public GameObject body;

	public bool isPlayerLive = true;

	// Use this for initialization
	void Awake () {
		Instance = this;
	}
}
