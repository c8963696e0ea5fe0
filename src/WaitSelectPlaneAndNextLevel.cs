using UnityEngine;

/// <summary>
/// Holds a single flag that other code sets and reads through the static Instance.
/// </summary>
public class WaitSelectPlaneAndNextLevel : MonoBehaviour {

	public static WaitSelectPlaneAndNextLevel Instance;
	
	private bool isWait = false;
	
	public bool GetIsNowWait()
	{
		return isWait;
	}
	
	public void SetIsNowWait(bool val)
	{
		Debug.Log("SetIsNowWait = " + val);
		isWait = val;
	}
	
	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}
	
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
