/*
 * Downloads one JSON banner list when Start runs and files each slot's link and image URL under an
 * index taken from the last digit of its slot id. It then downloads images for indices 1 to 3
 * only, one after another, into textures that the getters return by index. The getters return an
 * empty string or null for indices outside 0 to 3, and they return whatever is stored so far while
 * the coroutine is still running. instantiate adds a GameManager object only when none exists in
 * the scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class GameManager : MonoBehaviour {
	
	private const string preCloseUrl = "http://ads.example/ad/23.json";
	
	public static GameManager Instance;
	
	/// <summary>
	/// All three arrays share the banner index 0 to 3; index 0 can get a URL, but no texture is
	/// ever downloaded for it.
	/// </summary>
	private string[] preBannerURL = new string[4] {string.Empty, string.Empty, string.Empty, string.Empty};
	private string[] preBannerImageURL = new string[4] {string.Empty, string.Empty, string.Empty, string.Empty};
	private Texture[] preBannerTextures = new Texture[4];
	
	// Use this for initialization
	void Start () 
	{	
	    Instance = this;
		StartCoroutine("FetchPreCloseBannerData");
	}
	public static void instantiate()
    {
		if (FindObjectsOfType<GameManager>().Length == 0)
		{
			new GameObject("GameManager").AddComponent<GameManager>();
		}
    }
	
	public string GetPreAdURL(int bannerID = 0)
	{
		if (bannerID > -1 && bannerID < preBannerURL.Length)
		{
			return preBannerURL[bannerID];
		}
		else
		{
			return string.Empty;
		}
	}
	
	public Texture GetPreBannerTexture(int bannerID = 0)
	{
		if (bannerID > -1 && bannerID < preBannerTextures.Length)
		{
			return preBannerTextures[bannerID];
		}
		else
		{
			return null;
		}
	}
	
	IEnumerator FetchPreCloseBannerData()
	{
		// Get banner data
		WWW wwwJSON = new WWW(preCloseUrl);
		yield return wwwJSON;
		JSONNode rootNode = JSON.Parse(wwwJSON.text);
				
		// Parse banner data; a failed request or a body that is not JSON gives no root node
		if (rootNode != null)
		foreach (JSONNode node in rootNode["slots"].AsArray)
		{
			string slotid = node["slotid"];
			int bannerID;
			// Example: slotid "slot_2" gives bannerID 2; an id ending in "7" is out of range, and
			// an id ending in a letter fails TryParse, so both are skipped.
			if (string.IsNullOrEmpty(slotid)
				|| !int.TryParse(new string(slotid[slotid.Length-1],1), out bannerID)
				|| bannerID < 0 || bannerID >= preBannerURL.Length)
			{
				continue;
			}
			preBannerURL[bannerID] = node["adurl"];
			preBannerImageURL[bannerID] = node["imgurl"];
			
			// Strip the time component from the URL address
			int queryIndex = preBannerImageURL[bannerID].IndexOf("?");
			if (queryIndex >= 0)
			{
				preBannerImageURL[bannerID] = preBannerImageURL[bannerID].Substring(0, queryIndex);
			}
		}
		wwwJSON.Dispose();

		// Setup rotating banner
		for (int i = 1; i <= 3; i++)
		{
			// An index with no matching slot in the JSON still holds string.Empty here.
			WWW wwwImage = new WWW(preBannerImageURL[i]);
			yield return wwwImage;

			preBannerTextures[i] = wwwImage.texture;
			wwwImage.Dispose();
		}
	}
}
