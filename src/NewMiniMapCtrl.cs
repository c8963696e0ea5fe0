/*
 * Drives a minimap whose markers and path line share the scene positions of the motorcycle body.
 * Every frame, Update moves the player marker onto the body's position and rotation, keeping the
 * marker's own height. A coroutine started in Start adds one body position per second to
 * PlayerPathPointsList and redraws the whole line from it. When there is no motorcycle instance,
 * the list is cleared. OnMapShow places the start and finish markers on the objects named
 * "startpointHolder" and "loop_finish". It then hides the other airport markers near either end
 * and scales all markers from the map camera's orthographic size, so it should be called after
 * that size is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NewMiniMapCtrl : MonoBehaviour 
{
	public static NewMiniMapCtrl Instance;

	public GameObject PlayerMarker = null;
	public GameObject FromMarker = null;
	public GameObject ToMarker = null;

	public GameObject LayerPosForLinePath = null;

	public LineRenderer LineRendererObject = null;

    public List<GameObject> OtherAirPortMarkers;

	public Camera OrtoMapCamera = null;
	
	private List<Vector3> PlayerPathPointsList = new List<Vector3>();
	
	public void OnMapShow()
	{
		RefreshStartPoint();
		RefreshToPoint();
		HideStartFinishSmalMarkers();
		RefreshScales();
	}
	
	private void HideStartFinishSmalMarkers()
	{
	    // Every marker is reactivated first, so markers hidden near the previous start or finish
	    // come back before the new distance test.
	    foreach (GameObject item in OtherAirPortMarkers)
	    {
	        item.SetActive(true);
	    }

	    foreach (GameObject item in OtherAirPortMarkers)
	    {
	        // The distance is measured in 3D, so a height difference also counts toward the 500
	        // units.
	        float distFrom = Vector3.Distance(item.transform.position, FromMarker.transform.position);
	        if (distFrom < 500)
	        {
	            item.SetActive(false);
	        }
            float distTo = Vector3.Distance(item.transform.position, ToMarker.transform.position);
            if (distTo < 500)
            {
	            item.SetActive(false);
	        }
	    }
	}
	
	public void Refresh()
	{
		if (!PlayerMarker)
		{
			return;
		}

 		RefreshPlayer();
	}
	
	public void RefreshScales()
	{
		if (!OrtoMapCamera)
		{
			return;
		}
		// Example: an orthographic size of 100 gives a marker scale of 20, a line width of 2 and
		// an airport scale of 20 / 1.5 ≈ 13.3.
		float camOrtSize = OrtoMapCamera.orthographicSize;
		camOrtSize = camOrtSize / 5;
		if (FromMarker)
		{
			FromMarker.transform.localScale = new Vector3(camOrtSize, camOrtSize, camOrtSize);
		}
		if (ToMarker)
		{
			ToMarker.transform.localScale = new Vector3(camOrtSize, camOrtSize, camOrtSize);
		}
		if (PlayerMarker)
		{
			PlayerMarker.transform.localScale = new Vector3(camOrtSize, camOrtSize, camOrtSize);
		}
		
		if (LineRendererObject)
		{
			LineRendererObject.SetWidth(camOrtSize/10, camOrtSize/10);
		}
		RefreshScaleOtherAirports(camOrtSize/1.5f);
	}

    private void RefreshScaleOtherAirports(float value)
    {
        foreach (var item in OtherAirPortMarkers)
        {
            item.transform.localScale = new Vector3(value, value, value);
        }
    }
	
	IEnumerator LineRefresh() 
	{
	    while (true)
	    {
			// The first point is added one second after the coroutine starts. The list grows
			// without limit until CleanUp runs.
			yield return new WaitForSeconds(1); 
			AddLineSegment();
		}  
	}
	
	private void AddLineSegment()
	{
		if (!LineRendererObject)
		{
			return ;
		}
		
		// When the motorcycle is gone, the path is cleared, so the next ride draws a fresh line.
		if (!Motorcycle_Controller.Instance)
		{
			CleanUp();
			return ;
		}
		
		float yPos = 0f;
		if (LayerPosForLinePath)
		{
			yPos = LayerPosForLinePath.transform.position.y;
		}
		else
		{
			Debug.LogError("LayerPosForLinePath == null cant setup line up pos");
		}
		
		Vector3 pos = Motorcycle_Controller.Instance.body.transform.position;
		// The path is drawn at the height of LayerPosForLinePath, or at 0 when it is missing.
		pos.y = yPos;
		PlayerPathPointsList.Add(pos);
		
		// Every position is written again each second, so the cost grows with the length of the
		// path.
		LineRendererObject.SetVertexCount(PlayerPathPointsList.Count);
		for (int i = 0; i < PlayerPathPointsList.Count; i++)
		{
			LineRendererObject.SetPosition(i, PlayerPathPointsList[i]);
		}
	}
	
	
	/// <summary>
	/// Unlike AddLineSegment, it does not check for a missing LineRendererObject, so outside
	/// callers need one assigned.
	/// </summary>
	public void CleanUp()
	{
		LineRendererObject.SetVertexCount(0);
		if (PlayerPathPointsList.Count > 0)
		{
			PlayerPathPointsList.Clear();
		}
	}
	
	private void RefreshPlayer()
	{
		if (!PlayerMarker)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : PlayerMarker == null setup marker in inspector to NewMiniMapCtrl");
			
			return ;
		}
		if (Motorcycle_Controller.Instance)
		{
			Vector3 pos = Motorcycle_Controller.Instance.body.transform.position;
			Vector3 rot = Motorcycle_Controller.Instance.body.transform.eulerAngles;
			
			// Only x and z follow the body; the full rotation is copied.
			pos.y = PlayerMarker.transform.position.y;
			
			PlayerMarker.transform.position = pos;
			PlayerMarker.transform.eulerAngles = rot;
 		}
	}
	
	private void RefreshStartPoint()
	{
		if (!FromMarker)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : FromMarker == null setup marker in inspector to NewMiniMapCtrl");
			
			return ;
		}

		GameObject startPoint = GameObject.Find("startpointHolder");
 		if (startPoint)
 		{
 			Vector3 pos = startPoint.transform.position;
 			// The marker keeps its own height and only takes the start object's x and z.
 			pos.y =  FromMarker.transform.position.y;
 			FromMarker.transform.position = pos;
 		}
 		else
 		{
 			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint cant find obj with name = startpointHolder");
 		}
	}
	
	private void RefreshToPoint()
	{
		if (!ToMarker)
		{
			Debug.LogError("NewMiniMapCtrl : RefreshStartPoint : ToMarker == null setup marker in inspector to NewMiniMapCtrl");
			
			return ;
		}
		
		GameObject toPoint = GameObject.Find("loop_finish");
 		if (toPoint)
 		{
 			Vector3 pos = toPoint.transform.position;
 			pos.y =  ToMarker.transform.position.y;
 			ToMarker.transform.position = pos;
 		}
 		else
 		{
 			Debug.LogError("NewMiniMapCtrl : RefreshToPoint cant find obj with name = loop_finish");
 		}
	}
	
	// Use this for initialization
	void Awake () 
	{
		Instance = this;
	}
	
	void Start()
	{
		// Without a line renderer, no path is recorded at all, although the markers still refresh.
		if (!LineRendererObject)
		{
			Debug.LogError("NewMiniMapCtrl : AddLineSegment : LineRendererObject == null");
			
			return ;
		}
		StartCoroutine(LineRefresh());
	}

	// Update is called once per frame
	void Update () 
	{
		Refresh();
	}
}
