/*
 * Checks the menu screens, partly through Do commands and partly by calling game components
 * directly. It covers navigation and the back key, sound settings kept across Restart, the
 * settings panel's timing, chapter and level buttons built from saved clouds, aspect bands, the
 * news image, and behaviours on objects made in the test. Save data is written first, and the
 * screens that read it are opened afterwards.
 */
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static Build;

public class MenuTests : GameTest
{
	// Lock label, locked or open, chapter clouds label (hidden or not), clickable, buy overlay, coming soon.
	static string Chapter(int n)
	{
		// Each part reads a child of the button, and on treats a missing child like an inactive
		// one. For example "11/12 locked 0/27 hidden" means lock label 11/12 with the lock shown,
		// cloud label 0/27 with its group hidden, and no enabled collider.
		Transform b = Find("ChapterButton0" + n).transform;
		System.Func<string, bool> on = p => b.Find(p) != null && b.Find(p).gameObject.activeSelf;
		return b.Find("chapterLocked/needCloudsForThis_Label").GetComponent<UILabel>().text + (on("chapterLocked") ? " locked " : " open ")
			+ b.Find("achievedClouds/achievedClouds_Label").GetComponent<UILabel>().text + (on("achievedClouds") ? "" : " hidden")
			+ (b.GetComponent<BoxCollider>().enabled ? " clickable" : "") + (on("BuyChapter") ? " buy" : "") + (on("comingSoonSprite") ? " soon" : "");
	}

	/// <summary>
	/// The settings panel's y scale: 0 when closed, about 0.422 when fully open.
	/// </summary>
	static float PanelHeight { get { return Find("SettingsPanel").transform.localScale.y; } }

	[Fact]
	public void MenuLeadsToChapterLevelsAndBackKeyOpensMenuThenQuits()
	{
		ToMenu();
		Do("tap PlayButton", "tap ChapterButton01");
		Assert.NotNull(Find("Chapter01/LevelButton09"));
		Assert.Null(Find("ChapterScreen"));
		Do("tap Chapter01/BackButton");
		Assert.Null(Find("Chapter01"));
		Do("tap ChapterScreen/BackButton");
		Assert.Null(Find("ChapterScreen"));
		// Escape steps back from the chapter screen to the start screen; only a second escape
		// there requests quitting.
		Do("tap PlayButton", "key escape");
		Assert.NotNull(Find("StartScreen"));
		Assert.Null(Find("ChapterScreen"));
		Assert.False(EngineHost.QuitRequested);
		Do("key escape");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void SoundAndMusicSwitchesAreSavedRestoredAndApplied()
	{
		AudioHandlerScript a = null;
		// Restart builds new scenes, so the lambda fetches both components on every call and also
		// refreshes a for the effect checks that follow.
		System.Func<float> music = () =>
		{
			MusicHandlerScript m = Get<MusicHandlerScript>("Main Camera");
			a = Get<AudioHandlerScript>("SceneHandler");
			return m.outGameSource.volume + m.inGameSource.volume + m.winMenuSource.volume;
		};
		ToMenu();
		Do("tap SettingsButton", "wait 0.2", "tap SoundSwitch", "tap MusicSwitch", "wait 1");
		Assert.Equal(0f, music());
		Assert.Equal(0f, a.effectVolume);
		Restart();
		// After the restart both switches come back off from the save and keep effects silent.
		Do("wait 6");
		Assert.Equal(0f, music());
		Assert.Equal(0f, a.effectVolume);
		Assert.Equal("ui_settings_sound_off", Get<UISprite>("SoundSwitch").spriteName);
		Assert.Equal("ui_settings_music_off", Get<UISprite>("MusicSwitch").spriteName);
		a.PlayBugDie();
		Assert.Equal(0f, a.audioSource1.volume);
		Do("tap SettingsButton", "wait 0.2", "tap SoundSwitch", "tap MusicSwitch", "wait 6");
		Assert.Equal(0.4f, music());
		Assert.Equal(1f, a.effectVolume);
		Assert.True(Save.GetSoundState() && Save.GetMusicState());
	}

	// The settings button's clicks flip settingsShown; the panel's own close leaves it as it was.
	[Fact]
	public void SettingsPanelClosesOnSecondClickWhenTheMenuReturnsAndByItself()
	{
		ToMenu();
		GUI_Menu s = Get<GUI_Menu>("SettingsPanel");
		Do("tap SettingsButton", "wait 0.5");
		Assert.Equal(0.422f, PanelHeight, 3);
		Assert.True(s.settingsShown);
		Do("tap SettingsButton", "wait 0.2");
		Assert.Equal(0f, PanelHeight);
		Assert.False(s.settingsShown);
		// After opening it, going to the chapter screen and back leaves the panel closed and
		// settingsShown false again.
		Do("tap SettingsButton", "wait 0.5", "tap PlayButton", "tap BackButton", "wait 2.5");
		Assert.Equal(0f, PanelHeight);
		Assert.False(s.settingsShown);
		Do("tap SettingsButton", "wait 0.5");
		Assert.Equal(0.422f, PanelHeight, 3);
		// Left alone, the open panel closes by itself within 3 of being opened.
		Do("wait 2.5");
		Assert.Equal(0f, PanelHeight);
	}

	[Fact]
	public void ShowSettingStartShowsThePanelThatClosesByItself()
	{
		ToMenu();
		GUI_Menu s = Get<GUI_Menu>("SettingsPanel");
		s.ShowSettingStart();
		Do("wait 1");
		Assert.Equal(0.422f, PanelHeight, 3);
		Do("wait 2");
		Assert.Equal(0f, PanelHeight);
		Assert.False(s.settingsShown);
	}

	[Fact]
	public void ChapterButtonsWeighCloudsEarnedAgainstCloudsNeeded()
	{
		ToMenu();
		// Levels 1 to 3 with three clouds and level 4 with two give 11. Chapter 1 needs 0 and
		// shows 11 of its 27 (nine levels of three). Chapter 2 needs 12 and stays locked until
		// level 4's third cloud brings the total to 12. Chapter 3 needs 30 and offers buying.
		for (int i = 1; i <= 4; i++) Save.SaveCollectabledAndStars(i, true, 0, true, i < 4 ? 3 : 2);
		Do("tap PlayButton");
		Assert.Equal("11/0 open 11/27 clickable", Chapter(1));
		Assert.Equal("11/12 locked 0/27 hidden", Chapter(2));
		Assert.Equal("11/30 locked 0/27 hidden buy soon", Chapter(3));
		Save.SaveCollectabledAndStars(4, true, 0, true, 3);
		Do("tap ChapterScreen/BackButton", "tap PlayButton");
		Assert.Equal("12/12 open 0/27 clickable", Chapter(2));
		Do("tap ChapterButton02");
		Assert.NotNull(Find("Chapter02/LevelButton10"));
		// a button without its lock, and one whose lock has no label, are still set up
		Save.SaveCollectabledAndStars(5, true, 0, true, 3);
		// Level 5 adds 3, for 15 of chapter 1's 27. The lock parts are destroyed after the
		// restart, before PlayButton shows the chapter screen.
		Restart();
		Transform screen = Handler.chapterScene.transform;
		NGUITools.Destroy(screen.Find("ChapterButton01/chapterLocked").gameObject);
		NGUITools.Destroy(screen.Find("ChapterButton02/chapterLocked/needCloudsForThis_Label").gameObject);
		Do("tap PlayButton");
		Assert.Equal("15/27", Get<UILabel>("ChapterButton01/achievedClouds/achievedClouds_Label").text);
		Assert.NotNull(Find("ChapterButton02/achievedClouds"));
		Assert.Null(Find("ChapterButton02/chapterLocked"));
	}

	// The light version shows its store button and keeps only the first chapter open, even with the unlock flag.
	[Fact]
	public void LightVersionRelocksAllButTheFirstChapter()
	{
		while (Find("SceneHandler") == null) EngineHost.Frame(Commands.FrameTime);
		// Single frames run until SceneHandler exists, so the light flag is in place before
		// ToMenu's frames build the menu.
		Get<GameVersion>("SceneHandler").lightVersion = true;
		ToMenu();
		new GameObject("Unlock").AddComponent<ChaptersUnlock>();
		Do("tap LiteStoreButton", "tap PlayButton");
		// The store button's tap shows up in the console output that log captures.
		Assert.Contains("LiteStoreButton\nHIT", log.ToString());
		// Nothing is saved, so the counts read 0. Chapters 2 and 3 stay locked even with
		// ChaptersUnlock added, and their cloud groups are not hidden.
		Assert.Equal("0/0 open 0/27 clickable", Chapter(1));
		Assert.Equal("0/0 locked 0/27", Chapter(2));
		Assert.Equal("0/0 locked 0/27 buy soon", Chapter(3));
	}

	[Fact]
	public void LevelButtonsShowSavedCloudsAndOpenTheirLevel()
	{
		ToMenu();
		Save.SaveCollectabledAndStars(1, false, 0, true, 2);
		Save.SaveCollectabledAndStars(2, true, 1, false, 0);
		Do("tap PlayButton", "tap ChapterButton01");
		string clouds = "";
		// i from 1 to 3 reads LevelButton01's cloud01 to cloud03, and 4 to 6 reads
		// LevelButton02's; for example i = 5 gives LevelButton02/cloud02. "110001" means two full
		// clouds for level 1 and only the third for level 2.
		for (int i = 1; i <= 6; i++) clouds += Get<UISprite>("LevelButton0" + ((i - 1) / 3 + 1) + "/cloud0" + ((i - 1) % 3 + 1)).spriteName == "cloud_menuFull01" ? 1 : 0;
		Assert.Equal("110001", clouds);
		Do("tap LevelButton02", "wait 1");
		Assert.NotNull(Find("Level 2(Clone)"));
		Assert.Null(Find("Menu"));
	}

	[Fact]
	public void ButtonClicksGetTheirClipsAndEffectsTakeAFreeChannel()
	{
		ToMenu();
		Assert.Equal("back01", Get<UIPlaySound>("QuitButton").audioClip.name);
		Do("tap SettingsButton");
		AudioSource click = Get<AudioSource>("SettingsButton");
		Assert.True(click.isPlaying);
		Assert.Equal("click01", click.clip.name);
		Do("tap PlayButton", "tap ChapterButton01");
		Assert.Equal("click02", Get<UIPlaySound>("LevelButton01").audioClip.name);
		AudioHandlerScript a = Get<AudioHandlerScript>("SceneHandler");
		a.PlayBugDie();
		a.PlayCloudDie();
		a.PlayPlaceModule();
		a.PlayRemoveModule();
		a.PlayCollected();
		// Five effects over four sources: the first three take channels 1 to 3, and channel 4
		// holds the collected clip, the last one played.
		Assert.Equal("bugDie cloudDie placeModule coinCollected", a.audioSource1.clip.name + " " + a.audioSource2.clip.name + " " + a.audioSource3.clip.name + " " + a.audioSource4.clip.name);
		Do("wait 0.5");
		a.PlayCloudWater();
		Assert.Equal("cloudWater", a.audioSource1.clip.name);
		Assert.True(a.audioSource1.isPlaying && !a.audioSource2.isPlaying);
	}

	[Fact]
	public void AspectBandsPickPanelAndScale()
	{
		// Each case is width, ratio, camera size and panel suffix, at height 1000. Widths from
		// 1700 give 16:9, 1650 to 1699 give 5:3, 1550 to 1649 give 16:10, 1450 to 1549 give 3:2,
		// and lower widths give 4:3. The paired widths test both sides of each edge.
		foreach (string c in new[] { "1700 16:9 0.93 16x9", "1699 5:3 0.98 5x3", "1650 5:3 0.98 5x3", "1649 16:10 1.03 16x10", "1550 16:10 1.03 16x10", "1549 3:2 1.09 3x2", "1450 3:2 1.09 3x2", "1449 4:3 1.22 4x3" })
		{
			string[] p = c.Split(' ');
			float size = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
			EngineHost.Reset();
			EngineHost.SetScreen(int.Parse(p[0]), 1000);
			Scenes.Register();
			EngineHost.Start();
			ToMenu();
			Assert.Equal("Ratio = " + p[1] + "// cameraScale = " + p[2], Get<UILabel>("RatioLabel").text);
			Assert.Equal(size, Camera.main.orthographicSize);
			Assert.Equal(size, Find("DragDropRoot").transform.localScale.x);
			Assert.NotNull(Find("Panel" + p[3]));
			Assert.Empty(EngineHost.Errors);
		}
	}

	// The download runs on a worker thread: real time passes until it is done.
	[Fact]
	public void NewsTextureShowsADownloadedImageAndNothingElse()
	{
		string file = Path.Combine(EngineHost.DataPath, "news.png");
		File.WriteAllBytes(file, System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR42mP4z8AAQQxwFgBB0gX7b/EWxwAAAABJRU5ErkJggg=="));
		ToMenu();
		UITexture t = Get<UITexture>("NewsTexture");
		// Up to 250 rounds of a 20 ms sleep plus a 0.1 wait, which allows about 5 seconds of real
		// time for the download to finish.
		for (int i = 0; i < 250 && t.mainTexture == null; i++)
		{
			Thread.Sleep(20);
			Do("wait 0.1");
		}
		Assert.Equal(3, t.mainTexture.width);
		Assert.Equal("3x2", t.width + "x" + t.height);
		File.WriteAllText(file, "no image");
		Restart();
		Thread.Sleep(500);
		Do("wait 0.1");
		Assert.Null(Get<UITexture>("NewsTexture").mainTexture);
	}

	[Fact]
	public void FramesPerSecondAreShown()
	{
		ToMenu();
		Assert.Equal("30.00 FPS", Get<UILabel>("FPSLabel").text);
	}

	// Bug idle states and speed, the win menu's cloud bursts with their render queue, a slow virus.
	[Fact]
	public void LevelBehavioursAnimateBugsAndBurstClouds()
	{
		OpenLevel(1);
		Animator bug = Get<Animator>("Bug");
		// Random ranges: idle state 1 to 8 and speed 0.8 to 1.1 for the bug; a slow virus gets
		// 0.07 to 0.1.
		Assert.InRange(bug.GetInteger("idleState"), 1, 8);
		Assert.InRange(bug.speed, 0.8f, 1.1f);
		GameObject virus = new GameObject("Virus");
		virus.AddComponent<Animator>();
		virus.AddComponent<RandomVirusAnimation>().slowAnim = true;
		Do("tap StartButton", "wait 8");
		Assert.InRange(virus.GetComponent<Animator>().speed, 0.07f, 0.1f);
		// After the win, the burst sits at Cloud01's origin with render queue 3000.
		Transform burst = Find("Cloud01/p_CloudExplosion(Clone)").transform;
		Assert.Equal(Vector3.zero, burst.localPosition);
		Assert.Equal(3000, burst.GetComponent<Renderer>().sharedMaterial.renderQueue);
	}

	// Load level on click, pan with mouse, headline fill, laser look-at, transition collider, clear drag root.
	[Fact]
	public void MenuBehavioursFollowThePlayer()
	{
		Do("tap SplashBackground");
		Assert.NotNull(Find("PlayButton"));
		// With the mouse at x 1280, y 360, the camera has turned to a y angle of 5 after 2.
		EngineHost.SetMouse(new Vector3(1280, 360, 0));
		Do("wait 2", "tap PlayButton");
		Assert.Equal(5f, Find("Main Camera").transform.localEulerAngles.y, 1);
		UISprite head = Get<UISprite>("Headline");
		// During the transition the headline is still filling and TransitionSprite's collider is
		// on; a second later both are done.
		Assert.True(head.fillAmount < 1);
		Assert.True(Get<BoxCollider>("TransitionSprite").enabled);
		Do("wait 1");
		Assert.Equal(1f, head.fillAmount);
		Assert.False(Get<BoxCollider>("TransitionSprite").enabled);
		Transform laser = Find("HeadlineLaser").transform;
		Vector3 aim = (Find("ChapterButton01").transform.position - laser.position).normalized;
		Assert.True(Vector3.Distance(laser.rotation * new Vector3(0, 0, 1), aim) < 0.01f);
		Do("tap ChapterScreen/BackButton", "tap PlayButton");
		Assert.Equal(1f, head.fillAmount);
		Assert.Null(Find("HeadlineLaser"));
		GameObject root = Find("DragDropRoot");
		Obj("Junk", root);
		// Deactivating and reactivating DragDropRoot empties it by the next frame.
		root.SetActive(false);
		root.SetActive(true);
		Do("wait 0.1");
		Assert.Equal(0, root.transform.childCount);
	}

	// Disable and enable an object, render queue of an energy door, example drag item dropped on a surface.
	[Fact]
	public void BuiltBehavioursDoTheirPart()
	{
		ToMenu();
		GameObject a = new GameObject("A"), b = new GameObject("B");
		a.AddComponent<DisableGameobject>().disableObject = b;
		a.GetComponent<DisableGameobject>().disableObj();
		Assert.False(b.activeSelf);
		EnableGameObject e = a.AddComponent<EnableGameObject>();
		// Called once before enableObject is set and once after; the Dispose error check covers
		// the first call.
		e.enableObj();
		e.enableObject = b;
		e.enableObj();
		Assert.True(b.activeSelf);
		Material m = new Material();
		GameObject door = new GameObject("p_EnergyDoor");
		door.AddComponent<Renderer>().sharedMaterial = m;
		door.AddComponent<SetRenderQueue>();
		// The renderer now holds another material with 3007, while the shared material m keeps
		// 2000.
		Assert.Equal(3007, door.GetComponent<Renderer>().sharedMaterial.renderQueue);
		Assert.Equal(2000, m.renderQueue);
		GameObject root = Find("UIRoot"), surface = Obj("Surface", root, 300, -200);
		Box(surface, 200, 200);
		surface.AddComponent<ExampleDragDropSurface>();
		GameObject item = Obj("Item", root, 0, -200);
		Box(item, 50, 50);
		item.AddComponent<ExampleDragDropItem>().prefab = new GameObject("Thing");
		EngineHost.MakePrefab(item.GetComponent<ExampleDragDropItem>().prefab);
		// dropped on nothing: the copy made for the drag goes, an item dragged itself comes back to its parent
		item.GetComponent<ExampleDragDropItem>().cloneOnDrag = true;
		Do("drag Item 0 -400");
		Assert.Same(item, Assert.Single(root.transform.GetComponentsInChildren<ExampleDragDropItem>()).gameObject);
		Assert.Equal(new Vector3(0, -200, 0), item.transform.localPosition);
		item.GetComponent<ExampleDragDropItem>().cloneOnDrag = false;
		// Dragged itself onto nothing, the item lands at (0, -400) under the same parent, with its
		// collider on again.
		Do("drag Item 0 -400");
		Assert.Same(root.transform, item.transform.parent);
		Assert.Equal(new Vector3(0, -400, 0), item.transform.localPosition);
		Assert.True(item.GetComponent<BoxCollider>().enabled);
		// Dropped on the surface, the item is removed, and a copy of its prefab sits at the drop
		// point (310, -190).
		Do("drag Item 310 -190");
		Assert.Null(Find("Item"));
		Assert.Equal(new Vector3(310, -190, 0), surface.transform.Find("Thing(Clone)").position);
	}
}
