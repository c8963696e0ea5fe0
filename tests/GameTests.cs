using System.Collections.Generic;
using System.Linq;
using EvraBex;
using UnityEngine;
using Xunit;

public class GameTests
{
	public GameTests()
	{
		Engine.NewScene();
		PlayerPrefs.DeleteAll();
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	static GameObject At(string name, float x, float y, float z)
	{
		GameObject item = new GameObject(name);
		item.transform.position = new Vector3(x, y, z);
		return item;
	}

	static GamemodePlanes Planes(params int[] reqStars)
	{
		return new GamemodePlanes { GetPlane = reqStars.Select(stars => new PlaneInfo { ReqStars = stars }).ToList() };
	}

	[Fact]
	public void NewPlaneButtonShowsOncePerTier()
	{
		GameObject managers = new GameObject("Managers");
		managers.AddComponent<GamemodeManager>().CurrentGamemode = 1;
		PlaneManager planes = managers.AddComponent<PlaneManager>();
		// Mode 1 reads the second list, whose thresholds are 0, 5, 10 and 15. With 4 stars only
		// the free plane is reached, so the button stays hidden. 10 stars reaches index 2, which
		// shows the button and stores PopShowed_2. 12 stars stays in that same tier, so the button
		// is hidden again.
		planes.PlaneData.Add(Planes(0, 1, 2, 3));
		planes.PlaneData.Add(Planes(0, 5, 10, 15));
		LevelPassedWnd wnd = new GameObject("LevelPassedWnd").AddComponent<LevelPassedWnd>();
		wnd.BtnNewPlaneInlockedObj = new GameObject("BtnNewPlaneInlocked");

		wnd.SetCurrentStars(4);
		Assert.False(wnd.BtnNewPlaneInlockedObj.activeSelf);
		wnd.SetCurrentStars(10);
		Assert.True(wnd.BtnNewPlaneInlockedObj.activeSelf);
		Assert.True(PlayerPrefs.HasKey("PopShowed_2"));
		wnd.SetCurrentStars(12);
		Assert.False(wnd.BtnNewPlaneInlockedObj.activeSelf);
	}

	static PauseGame PauseInGame()
	{
		// These are made before PauseGame so that both Instance fields are already set when
		// PauseGame gets its first messages.
		new GameObject("Screens").AddComponent<NGUI_ScreenManager>().CurrentScreen = "Ingame";
		new GameObject("Player").AddComponent<Motorcycle_Controller>();
		return new GameObject("PauseGame").AddComponent<PauseGame>();
	}

	[Fact]
	public void FocusLossPausesUntilUnPauseButNotDuringTheBrief()
	{
		PauseGame pause = PauseInGame();
		NGUI_ScreenManager screens = NGUI_ScreenManager.Instance;
		AudioSource music = new GameObject("Music").AddComponent<AudioSource>();
		music.loop = true;
		music.Play();
		AudioSource shot = new GameObject("Shot").AddComponent<AudioSource>();
		shot.Play();
		// This frame sends Start before the focus message, and both sounds are playing before the
		// pause.
		Engine.Frame();

		Engine.Focus(false);
		Engine.Frame();
		Assert.Equal(new[] { "IngamePause" }, screens.OverlayScreens);
		// A timeScale of 0 makes the next frames' deltaTime 0, so game time stands still until
		// UnPause.
		Assert.Equal(0, Time.timeScale);
		Assert.False(shot.isPlaying);
		Assert.True(music.mute);

		pause.UnPause();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
		Assert.False(music.mute);
		Assert.True(music.isPlaying);

		// During the Brief screen, PauseDo is expected to leave timeScale at 1.
		screens.CurrentScreen = "Brief";
		pause.PauseDo();
		Engine.Frame();
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void EscapePausesThenOffersToQuit()
	{
		PauseGame pause = PauseInGame();
		NGUI_ScreenManager screens = NGUI_ScreenManager.Instance;
		Engine.Frame();

		Engine.Press(KeyCode.Escape);
		// The key counts only during the first of these two frames, because Frame clears it
		// afterwards. The second frame is a plain one.
		Frames(2);
		Assert.Equal(new[] { "IngamePause" }, screens.OverlayScreens);
		Assert.Equal(0, Time.timeScale);
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "IngamePause", "Preclose" }, screens.OverlayScreens);

		pause.UnPause();
		screens.OverlayScreens.Clear();
		screens.CurrentScreen = "MainMenu";
		// This leaves a main menu with no player, where Escape is expected to open only Preclose.
		Motorcycle_Controller.Instance = null;
		Engine.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal(new[] { "Preclose" }, screens.OverlayScreens);
	}

	static NewMiniMapCtrl MiniMap()
	{
		NewMiniMapCtrl map = new GameObject("MiniMap").AddComponent<NewMiniMapCtrl>();
		map.PlayerMarker = At("PlayerMarker", 0, 100, 0);
		map.FromMarker = At("FromMarker", 0, 90, 0);
		map.ToMarker = At("ToMarker", 0, 95, 0);
		map.LayerPosForLinePath = At("LinePath", 0, 80, 0);
		map.LineRendererObject = new GameObject("Line").AddComponent<LineRenderer>();
		map.OrtoMapCamera = new GameObject("MapCamera").AddComponent<Camera>();
		map.OrtoMapCamera.orthographicSize = 50;
		// In MapShowPlacesStartAndFinish, NearStart and NearFinish lie close to the start and the
		// finish, and the test expects only Far to stay shown.
		map.OtherAirPortMarkers = new List<GameObject> { At("NearStart", 300, 90, 0), At("NearFinish", 5000, 90, 400), At("Far", 2500, 90, 2500) };
		return map;
	}

	[Fact]
	public void MiniMapFollowsTheFlight()
	{
		NewMiniMapCtrl map = MiniMap();
		Motorcycle_Controller player = new GameObject("Player").AddComponent<Motorcycle_Controller>();
		player.body = At("Body", 10, 40, 20);
		player.body.transform.eulerAngles = new Vector3(0, 90, 0);
		// One frame is enough: the marker is expected to take the body's x and z and its yaw, and
		// to keep its own height of 100.
		Engine.Frame();

		Vector3 marker = map.PlayerMarker.transform.position;
		Assert.Equal(new[] { 10f, 100f, 20f }, new[] { marker.x, marker.y, marker.z });
		Assert.Equal(90, map.PlayerMarker.transform.eulerAngles.y);

		// The expected scales all come from orthographicSize 50. For example, the marker scale is
		// 10 and the line width is 1.
		map.RefreshScales();
		Assert.Equal(10, map.FromMarker.transform.localScale.x);
		Assert.Equal(10, map.PlayerMarker.transform.localScale.y);
		Assert.Equal(1, map.LineRendererObject.startWidth);
		Assert.Equal(6.67, map.OtherAirPortMarkers[2].transform.localScale.z, 2);

		// Together with the earlier frame this makes 176 frames of 0.02 s, or 3.52 s of game time,
		// and 3 trail points are expected at the path layer's height of 80.
		Frames(175);
		Assert.Equal(3, map.LineRendererObject.positionCount);
		Assert.Equal(80, map.LineRendererObject.GetPosition(0).y);
		Assert.Equal(10, map.LineRendererObject.GetPosition(0).x);

		// Once the player is gone, 50 frames (1 s of game time) are expected to clear the trail.
		Motorcycle_Controller.Instance = null;
		Frames(50);
		Assert.Equal(0, map.LineRendererObject.positionCount);
	}

	[Fact]
	public void MapShowPlacesStartAndFinish()
	{
		NewMiniMapCtrl map = MiniMap();
		At("startpointHolder", 100, 0, 200);
		At("loop_finish", 5000, 0, 300);

		map.OnMapShow();

		Vector3 from = map.FromMarker.transform.position;
		Vector3 to = map.ToMarker.transform.position;
		Assert.Equal(new[] { 100f, 90f, 200f, 5000f, 95f, 300f }, new[] { from.x, from.y, from.z, to.x, to.y, to.z });
		Assert.Equal(10, map.ToMarker.transform.localScale.x);
		Assert.Equal(new[] { false, false, true }, map.OtherAirPortMarkers.Select(item => item.activeSelf));
	}

	[Fact]
	public void FixRatioRescalesHeightToTheScreen()
	{
		GameObject banner = new GameObject("Banner");
		// On the 1920x1080 screen the expected height is 2 × 1920 / 1080 ≈ 3.56, and Z is expected
		// to become 1 even though it starts at 5.
		banner.transform.localScale = new Vector3(2, 1, 5);
		banner.AddComponent<FixRatio>();
		Engine.Frame();

		Assert.Equal(2, banner.transform.localScale.x);
		Assert.Equal(3.56, banner.transform.localScale.y, 2);
		Assert.Equal(1, banner.transform.localScale.z);
	}

	[Fact]
	public void ActionStatesAreSetByIndex()
	{
		ActionStateItems states = new ActionStateItems();
		states.items.Add(new ActionStateChecks(false, "first"));
		states.items.Add(new ActionStateChecks(true, "second"));

		// A list longer than the items has its extra value ignored. A shorter list throws once an
		// index passes its end.
		states.UpdateItems(new List<bool> { true, false, true });
		Assert.Equal(new[] { true, false }, states.items.Select(item => item.State));
		Assert.Throws<System.ArgumentOutOfRangeException>(() => states.UpdateItems(new List<bool> { false }));
	}

	[Fact]
	public void DebugWaitAndMuteFlagsAnswer()
	{
		GameObject flags = new GameObject("Flags");
		flags.AddComponent<DebugDisabler>();
		flags.AddComponent<WaitSelectPlaneAndNextLevel>();
		flags.AddComponent<MuteSoundForDebug>();
		// The flag is already set right after AddComponent, before any frame has run.
		Assert.True(DebugDisabler.Instance.IsDebug());
		WaitSelectPlaneAndNextLevel.Instance.SetIsNowWait(true);
		Assert.True(WaitSelectPlaneAndNextLevel.Instance.GetIsNowWait());

		// The listener volume is expected to be 0 after the first frame sends Start and Update to
		// MuteSoundForDebug.
		Engine.Frame();
		Assert.Equal(0, AudioListener.volume);
	}
}
