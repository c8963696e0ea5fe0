// Stand-in for the Unity engine: a download by URL, made with HttpClient so that the standard
// proxy setting applies, and decoded as an image with StbImageSharp.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		byte[] bytes = new byte[0];
		readonly Task download;

		public WWW(string url)
		{
			download = Download(url);
		}

		// A failed download leaves the body empty.
		async Task Download(string url)
		{
			try
			{
				bytes = await client.GetByteArrayAsync(url);
			}
			catch (Exception e)
			{
				Debug.LogWarning("WWW " + url + ": " + e.Message);
			}
		}

		public bool isDone { get { return download.IsCompleted; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				ImageResult image = Decode();
				return image == null ? null : new Texture2D(image.Width, image.Height, TextureFormat.ARGB32, false);
			}
		}

		public void LoadImageIntoTexture(Texture2D texture)
		{
			ImageResult image = Decode();
			if (image != null)
			{
				texture.width = image.Width;
				texture.height = image.Height;
			}
		}

		ImageResult Decode()
		{
			try
			{
				return ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return null;
			}
		}

		public void Dispose()
		{
		}
	}
}
