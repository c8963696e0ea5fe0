// The engine's part for a try of the game's scripts: builds the scene as the game's scene would,
// runs frames with the engine stand-in's loop, does what the player would, and prints what each
// script gave. Banners need the stand-in ad server and http_proxy pointed at it (see README).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraBex;
using UnityEngine;

/// <summary>
/// Runs at most 500 frames and sleeps 10 ms after each one, which gives the HttpClient downloads
/// behind WWW time to finish between frames. It returns when done holds or when the limit is
/// reached, and it does not say which happened, so a later line can still print "no image".
/// </summary>
static class Example
{
	static void FramesUntil(Func<bool> done)
	{
		for (int i = 0; i < 500 && !done(); i++)
		{
			Engine.Frame();
			Thread.Sleep(10);
		}
	}

	static GameObject At(string name, float x, float y, float z)
	{
		GameObject item = new GameObject(name);
		item.transform.position = new Vector3(x, y, z);
		return item;
	}

	/// <summary>
	/// Builds the plane list for one game mode, with one PlaneInfo per argument in the order given.
	/// For example, Planes(0, 3, 6, 9) gives four planes that need 0, 3, 6 and 9 stars.
	/// </summary>
	static GamemodePlanes Planes(params int[] reqStars)
	{
		return new GamemodePlanes { GetPlane = reqStars.Select(stars => new PlaneInfo { ReqStars = stars }).ToList() };
	}

	/// <summary>
	/// The test works through Object's implicit bool conversion, so a null texture prints "no
	/// image" instead of throwing.
	/// </summary>
	static string Size(Texture texture)
	{
		return texture ? texture.width + "x" + texture.height : "no image";
	}

	static void Main()
	{
		Engine.NewScene();

		GameManager.instantiate();
		// The condition is checked before every frame, so the Instance check guards the calls that
		// happen before GameManager has set itself.
		FramesUntil(() => GameManager.Instance && GameManager.Instance.GetPreBannerTexture(3));
		for (int id = 1; id <= 3; id++)
		{
			Console.WriteLine("== Banner " + id + ": " + GameManager.Instance.GetPreAdURL(id) + ", " + Size(GameManager.Instance.GetPreBannerTexture(id)));
		}

		IASAdvert advert = new GameObject("Advert").AddComponent<IASAdvert>();
		advert.init(new AdStruct { slotid = "preclose_2", adurl = "http://ads.example/go/2", imgurl = "http://ads.example/ad/preclose_2.png?time=1765651200" });
		// advert.finished is passed as a method group and polled before each frame.
		FramesUntil(advert.finished);
		Console.WriteLine("== Ad slot " + advert.getSlotName() + ": " + advert.getLinkURL() + ", " + Size(advert.getTexture()));

		NewMiniMapCtrl map = new GameObject("MiniMap").AddComponent<NewMiniMapCtrl>();
		map.PlayerMarker = At("PlayerMarker", 0, 100, 0);
		map.FromMarker = At("FromMarker", 0, 90, 0);
		map.ToMarker = At("ToMarker", 0, 95, 0);
		map.LayerPosForLinePath = At("LinePath", 0, 80, 0);
		map.LineRendererObject = new GameObject("Line").AddComponent<LineRenderer>();
		map.OrtoMapCamera = new GameObject("MapCamera").AddComponent<Camera>();
		map.OrtoMapCamera.orthographicSize = 50;
		map.OtherAirPortMarkers = new List<GameObject> { At("Airport_A", 200, 90, 100), At("Airport_B", 3100, 90, 1100), At("Airport_C", 1500, 90, -2000) };
		// No field points at these two objects, so they can only be reached by name. In
		// GameTests.MapShowPlacesStartAndFinish, OnMapShow is expected to put FromMarker and
		// ToMarker on them.
		At("startpointHolder", 0, 0, 0);
		At("loop_finish", 3000, 0, 1200);
		Motorcycle_Controller player = new GameObject("Player").AddComponent<Motorcycle_Controller>();
		player.body = At("Body", 0, 50, 0);
		player.body.transform.eulerAngles = new Vector3(0, 68, 0);
		// Moves the body by (10, 0, 4) every frame and does not sleep between frames. At i = 249
		// it ends at (2490, 50, 996), which is near loop_finish at (3000, 0, 1200).
		for (int i = 0; i < 250; i++)
		{
			player.body.transform.position = new Vector3(i * 10, 50, i * 4);
			Engine.Frame();
		}
		map.OnMapShow();
		Console.WriteLine("== Map: player marker " + map.PlayerMarker.transform.position + ", start " + map.FromMarker.transform.position + ", finish " + map.ToMarker.transform.position + ", marker scale " + map.FromMarker.transform.localScale.x);
		Console.WriteLine("== Map: airports shown " + string.Join(", ", map.OtherAirPortMarkers.Where(item => item.activeSelf).Select(item => item.name)) + ", trail points " + map.LineRendererObject.positionCount);

		GameObject managers = new GameObject("Managers");
		// Each AddComponent runs Awake at once, so both Instance fields are set before the plane
		// lists are filled. Mode 1 uses the second list, whose thresholds are 0, 5, 10 and 15.
		managers.AddComponent<GamemodeManager>().CurrentGamemode = 1;
		PlaneManager planes = managers.AddComponent<PlaneManager>();
		planes.PlaneData.Add(Planes(0, 3, 6, 9));
		planes.PlaneData.Add(Planes(0, 5, 10, 15));
		LevelPassedWnd wnd = new GameObject("LevelPassedWnd").AddComponent<LevelPassedWnd>();
		wnd.BtnNewPlaneInlockedObj = new GameObject("BtnNewPlaneInlocked");
		// Called twice with the same 10 stars, so the printout can compare the button's state
		// after the first call with its state after the repeat.
		wnd.SetCurrentStars(10);
		bool shownFirst = wnd.BtnNewPlaneInlockedObj.activeSelf;
		wnd.SetCurrentStars(10);
		Console.WriteLine("== Level passed with 10 stars: new-plane button shown " + shownFirst + ", then " + wnd.BtnNewPlaneInlockedObj.activeSelf);

		NGUI_ScreenManager screens = new GameObject("Screens").AddComponent<NGUI_ScreenManager>();
		screens.CurrentScreen = "Ingame";
		PauseGame pause = new GameObject("PauseGame").AddComponent<PauseGame>();
		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		music.loop = true;
		music.Play();
		AudioSource shot = new GameObject("Shot").AddComponent<AudioSource>();
		shot.Play();
		// The lambda reads every value when it is called, so each step prints the state as it is
		// at that moment.
		Action<string> state = step => Console.WriteLine("== " + step + ": overlays [" + string.Join(", ", screens.OverlayScreens) + "], timeScale " + Time.timeScale + ", one-shot playing " + shot.isPlaying + ", music playing " + music.isPlaying + " muted " + music.mute);
		// This first frame sends Start to every behaviour before any focus message arrives,
		// because Engine.Frame starts behaviours that are not started yet.
		Engine.Frame();
		// OnApplicationFocus(false) goes at once to every behaviour on an active object, outside
		// of any frame.
		Engine.Focus(false);
		Engine.Frame();
		state("Focus lost");
		pause.UnPause();
		Engine.Frame();
		state("UnPause");
		// Back on the main menu, with no player.
		screens.CurrentScreen = "MainMenu";
		// Only the static field is cleared. The Player object and its component stay in the scene.
		Motorcycle_Controller.Instance = null;
		// The key counts only for the next Frame, which sets it back to None at its end.
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		state("Escape on the main menu");

		GameObject banner = new GameObject("Banner");
		// NewScene set the screen to 1920x1080, so the ratio applied here is 16:9.
		banner.transform.localScale = new Vector3(2, 1, 1);
		banner.AddComponent<FixRatio>();
		Engine.Frame();
		Console.WriteLine("== FixRatio: 2 by 1 on " + Screen.width + "x" + Screen.height + " gives " + banner.transform.localScale.x + " by " + banner.transform.localScale.y.ToString("F2") + ", Z " + banner.transform.localScale.z);

		ActionStateItems states = new ActionStateItems();
		states.items.Add(new ActionStateChecks(false, "engine on"));
		states.items.Add(new ActionStateChecks(false, "gear up"));
		// The list has one value per item, in item order. GameTests shows that a shorter list
		// throws and a longer one has its extra values ignored.
		states.UpdateItems(new List<bool> { true, false });
		Console.WriteLine("== Action states: " + string.Join(", ", states.items.Select(item => item.LogMessage + " " + item.State)));

		GameObject flags = new GameObject("Flags");
		flags.AddComponent<DebugDisabler>();
		// AddComponent returns the component right after its Awake, so the wait flag is set before
		// any frame runs.
		flags.AddComponent<WaitSelectPlaneAndNextLevel>().SetIsNowWait(true);
		flags.AddComponent<MuteSoundForDebug>();
		// This frame sends Start and Update to the three flag components.
		Engine.Frame();
		Console.WriteLine("== Debug " + DebugDisabler.Instance.IsDebug() + ", waiting " + WaitSelectPlaneAndNextLevel.Instance.GetIsNowWait() + ", listener volume " + AudioListener.volume);
	}
}
