/*
 * Stretches the object's y scale to follow the screen aspect ratio while x stays unchanged and z
 * is forced to 1. Example: a starting scale of (2, 1) on a 16:9 screen gives y = 1 / 0.5 × 1.78 ≈
 * 3.56.
 */
using UnityEngine;

public class FixRatio : MonoBehaviour {
	float originalRatio = 0;
	float originalX = 0;
	float originalY = 0;
	
	int frameCount = 0;
	
	// Use this for initialization
	void Start () {
		originalRatio = transform.localScale.y / transform.localScale.x;
		
		originalX = transform.localScale.x;
		originalY = transform.localScale.y;
	}
	
	// Update is called once per frame
	void Update () {
		if (frameCount % 5 == 0)
		{
		    float screenRatio = (float)Screen.width / Screen.height;
			float scaleY = originalY / originalRatio * screenRatio;
			transform.localScale = new Vector3(transform.localScale.x, scaleY, 1);
		}
	}
}
