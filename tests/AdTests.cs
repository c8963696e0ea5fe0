using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AdTests
{
	static AdTests()
	{
		HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + AdServer.Start(0));
	}

	public AdTests()
	{
		Engine.NewScene();
	}

	static void FramesUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	[Fact]
	public void PreCloseBannersComeFromTheAdServer()
	{
		GameManager.instantiate();
		// The second call is expected to add nothing: the assert requires exactly one GameManager
		// in the scene.
		GameManager.instantiate();
		Assert.Single(Object.FindObjectsOfType<GameManager>());

		FramesUntil(() => GameManager.Instance && GameManager.Instance.GetPreBannerTexture(3) != null);

		GameManager banners = GameManager.Instance;
		// Banner ids run from 1 to 3. Ids 0 and 4, which lie outside that range, are expected to
		// give an empty string.
		Assert.Equal(new[] { "", "http://ads.example/go/1", "http://ads.example/go/2", "http://ads.example/go/3" }, Enumerable.Range(0, 4).Select(id => banners.GetPreAdURL(id)));
		Assert.Equal(new[] { 320, 300, 468 }, Enumerable.Range(1, 3).Select(id => banners.GetPreBannerTexture(id).width));
		Assert.Equal(new[] { 50, 250, 60 }, Enumerable.Range(1, 3).Select(id => banners.GetPreBannerTexture(id).height));
		Assert.Equal(string.Empty, banners.GetPreAdURL(4));
		Assert.Null(banners.GetPreBannerTexture(-1));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AdvertSlotDownloadsItsImage(bool convertOnDemand)
	{
		IASAdvert.convertOnDemand = convertOnDemand;
		int loadedTextures = Object.FindObjectsOfType<Texture2D>().Length;
		IASAdvert advert = new GameObject("Advert").AddComponent<IASAdvert>();
		advert.init(new AdStruct { slotid = "preclose_2", adurl = "http://ads.example/go/2", imgurl = "http://ads.example/ad/preclose_2.png?time=1" });

		FramesUntil(advert.finished);
		// The static flag is set back to true before any assert can fail, so later tests do not
		// inherit false.
		IASAdvert.convertOnDemand = true;

		Assert.True(advert.doneLoading());
		Assert.Equal(convertOnDemand, advert.tempTex == null);
		Assert.Equal(300, advert.getTexture().width);
		Assert.Equal(250, advert.getTexture().height);
		// Exactly one new Texture2D stays loaded in both modes, counted against the number loaded
		// before the advert was made.
		Assert.Equal(loadedTextures + 1, Object.FindObjectsOfType<Texture2D>().Length);
		Assert.Equal("preclose_2", advert.getSlotName());
		Assert.Equal("http://ads.example/go/2", advert.getLinkURL());
	}

	[Fact]
	public void AdvertSlotWithoutHttpImageNeverFinishes()
	{
		IASAdvert advert = new GameObject("Advert").AddComponent<IASAdvert>();
		// This image URL has no http scheme, and after 50 frames the slot is expected to be
		// neither finished nor loaded.
		advert.init(new AdStruct { slotid = "preclose_1", imgurl = "ads.example/ad/preclose_1.png" });

		for (int i = 0; i < 50; i++)
		{
			Engine.Frame();
		}

		Assert.False(advert.finished());
		Assert.False(advert.doneLoading());
	}
}
