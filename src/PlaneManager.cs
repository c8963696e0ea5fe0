using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The planes of each game mode, one PlaneData entry per mode, as the inspector fills them.
/// </summary>
public class PlaneManager : MonoBehaviour {

	public static PlaneManager Instance;

	public List<GamemodePlanes> PlaneData = new List<GamemodePlanes>();

	// Use this for initialization
	void Awake () {
		Instance = this;
	}
}

[System.Serializable]
public class GamemodePlanes
{
	public List<PlaneInfo> GetPlane = new List<PlaneInfo>();
}

[System.Serializable]
public class PlaneInfo
{
	// Stars needed to unlock the plane.
	public int ReqStars;
}
