/*
 * Represents one ad slot whose image is downloaded and turned into a texture. init copies the slot
 * id and the URLs from an AdStruct, and it starts the DownloadStuff coroutine only when the image
 * URL contains "http". When the download ends, the coroutine converts the image at once unless
 * convertOnDemand is set, then marks the advert ready. Otherwise getTexture converts on its first
 * call by copying the loader's image into a new ARGB32 texture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IASAdvert : MonoBehaviour
{
	public WWW myLoader;
	public bool hasConverted;
	
	private string slotName = "slot_unassigned";
	private string imgurl = "img_unassigned";
	private string linkurl = "link_unassigned";
	
	public bool added;
	
	private bool mIsReady;
	
	public Texture2D tempTex;
	
	/// <summary>
	/// Static, so it is shared by every advert; while true, conversion waits until getTexture is
	/// first called.
	/// </summary>
	public static bool convertOnDemand = true;
	
	private static void quickDebug (string inString)
	{
	}
	
	IEnumerator DownloadStuff()
	{
		quickDebug("Slot " + slotName + " Attempting to download url - " + imgurl);
		myLoader = new WWW(imgurl);
        yield return myLoader;
		
		if(!convertOnDemand)
		{
			convert();
		}
		
		mIsReady = true;
	}
	
	private bool isready()
	{
		return mIsReady;
	}
	
	public void init(AdStruct inStruct)
	{
		parseStruct(inStruct);
		
		// With no "http" in the URL no loader is created, so doneLoading and finished both stay
		// false.
		if(imgurl.IndexOf("http") > -1)
		{
			StartCoroutine("DownloadStuff");
		}
	}
	
	public bool doneLoading()
	{
		// Reports the loader's raw progress, whereas finished becomes true only after the
		// coroutine has also run its optional conversion.
		if (myLoader != null)
		{
			return myLoader.progress >= 1;
		}
		else
		{
			return false;
		}
	}
	
	public void parseStruct(AdStruct inStruct)
	{
		slotName = inStruct.slotid;
		imgurl = inStruct.imgurl;
		linkurl = inStruct.adurl;
	}
	
	public bool finished()
	{
		return mIsReady;
	}
			
	public void convert()
	{
		if(!hasConverted)
		{
			// The flag is set before the null check, so a null loader texture is not retried and
			// tempTex stays null.
			hasConverted = true;
			// Each read of the loader's texture makes a new texture, so it is read once and destroyed
			// after the copy.
			Texture2D loaderTex = myLoader.texture;
			if (loaderTex != null)
			{
				tempTex = new Texture2D(loaderTex.width, loaderTex.height, TextureFormat.ARGB32, false);
				myLoader.LoadImageIntoTexture(tempTex);
				tempTex.Apply();
				Destroy(loaderTex);
			}
			else
			{
				Debug.Log ("IASAdvert - Loader texture is null : " + slotName);
			}
		}
	}
	
	public Texture getTexture()
	{
		if(!hasConverted){convert();}
		return tempTex;
	}
	
	public string getSlotName()
	{
		return slotName;
	}
	
	public string getLinkURL()
    {
        return linkurl;
    }
}
