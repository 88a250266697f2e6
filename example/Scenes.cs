// The game's two scenes, built in code as the Unity scenes would hold them: 0 the splash, 1 the main scene.
// Art is blank: sprites are names only. Roots are built in the order their Awake/OnEnable need each other
// (the camera's music handler before the SceneHandler, whose audio handler starts the music).
using System.IO;
using UnityEngine;
using Soomla.Store.Example;
using static Build;

public static class Scenes
{
	/// <summary>
	/// MainScene assigns these by reflection, so each name must match a public field of
	/// AudioHandlerScript. The order of the array has no effect on the result.
	/// </summary>
	static readonly string[] clips = { "click01", "click02", "click03", "back01", "swipe01", "cloudExplosion", "highScoreExplosion",
		"bugDie", "coinCollected", "placeModule", "removeModule", "directModule", "cloudDie", "cloudCharge", "cloudWater", "cloudTeleportBeam" };

	/// <summary>
	/// LoadLevelOnClick on the splash background uses the registered name "Main" to reach scene 1.
	/// </summary>
	public static void Register()
	{
		EngineHost.RegisterScene(0, "Splash", Splash);
		EngineHost.RegisterScene(1, "Main", MainScene);
	}

	/// <summary>
	/// The splash builds its own camera and UIRoot. Its full-screen 1280×720 background is
	/// clickable and carries a LoadLevelOnClick aimed at "Main".
	/// </summary>
	static void Splash()
	{
		GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		cam.AddComponent<FPSFix>();
		Obj("StoreHandler", null).AddComponent<IAPHandler>();
		GameObject root = Obj("UIRoot", null);
		GameObject bg = Spr("SplashBackground", root, 0, 0, "splash_background", 0);
		Box(bg, 1280, 720);
		bg.AddComponent<LoadLevelOnClick>().levelName = "Main";
		GameObject logo = Obj("Logo", root);
		SplashScreen s = logo.AddComponent<SplashScreen>();
		s.trunk = Spr("Trunk", logo, 0, 0, "splash_trunk", 2);
		s.leaf = Spr("Leaf", logo, 0, 120, "splash_leaf", 3);
		// The leaf's scale tween goes from zero to full size.
		Scale(s.leaf, 0.4f, Vector3.zero, Vector3.one);
		s.leaf.AddComponent<TurnOffOnStart>();
		s.text = Spr("Text", logo, 0, -200, "splash_text", 2);
		// The text starts fully transparent, and its alpha tween takes it from 0 to 1 over half a
		// second once something enables the tween.
		s.text.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
		Alpha(s.text, 0.5f, 0, 1);
		s.borderL = Spr("BorderL", logo, -400, 0, "splash_border", 1);
		s.borderR = Spr("BorderR", logo, 400, 0, "splash_border", 1);
		// A single chained assignment sets all three fills to 0, so the trunk and both borders
		// start undrawn.
		s.trunk.GetComponent<UISprite>().fillAmount = s.borderL.GetComponent<UISprite>().fillAmount = s.borderR.GetComponent<UISprite>().fillAmount = 0;
	}

	static void MainScene()
	{
		// All three music sources start at volume 0. Only the menu source is played here; the two
		// chapter clips are handed to the handler as an array.
		GameObject cam = Obj("Main Camera", null, 0, 0, "MainCamera");
		cam.AddComponent<Camera>();
		MusicHandlerScript music = cam.AddComponent<MusicHandlerScript>();
		music.inGameSource = cam.AddComponent<AudioSource>();
		music.outGameSource = cam.AddComponent<AudioSource>();
		music.winMenuSource = cam.AddComponent<AudioSource>();
		music.inGameSource.volume = music.outGameSource.volume = music.winMenuSource.volume = 0;
		music.inGameClip = new AudioClip[] { new AudioClip("music_chapter1", 120), new AudioClip("music_chapter2", 120) };
		music.outGameSource.clip = new AudioClip("music_menu", 120);
		music.outGameSource.Play();
		music.winMenuSource.clip = new AudioClip("music_win", 20);
		AspectRatioScript ratio = cam.AddComponent<AspectRatioScript>();
		cam.AddComponent<PanWithMouse>();

		GameObject sh = Obj("SceneHandler", null);
		sh.AddComponent<SaveHandlerScript>();
		AudioHandlerScript audio = sh.AddComponent<AudioHandlerScript>();
		audio.audioSource1 = sh.AddComponent<AudioSource>();
		audio.audioSource2 = sh.AddComponent<AudioSource>();
		audio.audioSource3 = sh.AddComponent<AudioSource>();
		audio.audioSource4 = sh.AddComponent<AudioSource>();
		// For a name that is not a public instance field, GetField returns null and SetValue then
		// throws. Each clip is named after its field, so the field click01 gets a clip named
		// "click01".
		foreach (string c in clips) typeof(AudioHandlerScript).GetField(c).SetValue(audio, new AudioClip(c, 0.4f));
		GameVersion version = sh.AddComponent<GameVersion>();
		// SceneHandlerScript is added last on this object, after SaveHandlerScript,
		// AudioHandlerScript and GameVersion.
		SceneHandlerScript h = sh.AddComponent<SceneHandlerScript>();

		GameObject root = Obj("UIRoot", null);
		// Only StartScreen starts active under Menu. The chapter screen and both level panels
		// start off, and the two level panels carry the "ChapterSelection" tag.
		GameObject menu = h.menu = Obj("Menu", root);
		GameObject start = h.startScene = Obj("StartScreen", menu);
		GameObject chapters = h.chapterScene = Off(Obj("ChapterScreen", menu));
		GameObject chapter1 = Off(Obj("Chapter01", menu, 0, 0, "ChapterSelection"));
		GameObject chapter2 = Off(Obj("Chapter02", menu, 0, 0, "ChapterSelection"));

		// Start screen: play, settings panel with its switches, back key quits, light-version store button.
		start.AddComponent<UIPlaySound>();
		// The start screen itself gets a sound source with the back01 clip, separate from the
		// sounds its buttons carry.
		start.AddComponent<LoadAudio>().PlayClip = LoadAudio._PlayClip.back01;
		GUI_QuitGame quit = start.AddComponent<GUI_QuitGame>();
		Spr("Title", start, 0, 220, "ui_title");
		GameObject play = Button("PlayButton", start, 0, 0, "ui_play");
		GUI_Menu playMenu = play.AddComponent<GUI_Menu>();
		playMenu.openMenu = chapters;
		Click(play, playMenu, "OpenMenu");
		Click(Button("QuitButton", start, 560, 300, "ui_quit", LoadAudio._PlayClip.back01), quit, "QuitLevel");
		// The panel starts with a y scale of 0, matching the tween's from value. It stays
		// collapsed until the tween plays toward a y scale of 0.422.
		GameObject panel = Spr("SettingsPanel", start, -560, -200, "ui_settings_panel", 2);
		panel.transform.localScale = new Vector3(1, 0, 1);
		GUI_Menu settings = panel.AddComponent<GUI_Menu>();
		Scale(panel, 0.15f, new Vector3(1, 0, 1), new Vector3(1, 0.422f, 1));
		GameObject settingsButton = Button("SettingsButton", start, -560, -300, "ui_settings");
		// Both entries go on the same UIButton and target the panel's GUI_Menu. ClickSettings is
		// added first, then ChangeShowStatus.
		Click(settingsButton, settings, "ClickSettings");
		Click(settingsButton, settings, "ChangeShowStatus");
		GameObject sound = Button("SoundSwitch", panel, 0, 100, "ui_settings_sound_on");
		// The sound and music switches each get their own GUI_Menu as the click target.
		Click(sound, sound.AddComponent<GUI_Menu>(), "SwitchSoundSettings");
		GameObject musicSwitch = Button("MusicSwitch", panel, 0, 220, "ui_settings_music_on");
		Click(musicSwitch, musicSwitch.AddComponent<GUI_Menu>(), "SwitchMusicSettings");
		GameObject lite = Button("LiteStoreButton", start, 560, -300, "ui_buy_full");
		Click(lite, lite.AddComponent<GameVersionDisplayLite>(), "OpenStore");
		// The store button is the only entry in GameVersion's lightObjects.
		version.lightObjects = new GameObject[] { lite };
		GameObject news = Obj("NewsTexture", start, 420, 0);
		news.AddComponent<DownloadTexture>().url = new System.Uri(Path.Combine(EngineHost.DataPath, "news.png")).AbsoluteUri;

		// Chapter screen: headline, chapter buttons (the second needs clouds, the third is not bought), back.
		ChapterHeadline headline = chapters.AddComponent<ChapterHeadline>();
		headline.headline = Spr("Headline", chapters, 0, 280, "ui_chapter_headline");
		headline.laser = Spr("HeadlineLaser", chapters, -300, 280, "ui_laser");
		headline.flame = Spr("HeadlineFlame", chapters, 300, 280, "ui_flame");
		LookAtTarget look = headline.laser.AddComponent<LookAtTarget>();
		// The headline laser's LookAtTarget points at the first chapter button.
		GameObject ch1 = ChapterButton(chapters, 1, -350, 0, chapter1);
		look.target = ch1.transform;
		// The cloud thresholds passed for the three chapters are 0, 12 and 30.
		ChapterButton(chapters, 2, 0, 12, chapter2);
		GameObject ch3 = ChapterButton(chapters, 3, 350, 30, null);
		// Chapter 3 has no level panel, so its openMenu is null. These lines run after
		// ChapterButton set chapterBought to true, so the false set here is the value that stays.
		ch3.GetComponent<GUI_SelectChapter>().isComingSoon = true;
		ch3.GetComponent<GUI_SelectChapter>().chapterBought = false;
		Spr("comingSoonSprite", ch3, 0, 0, "ui_coming_soon", 6);
		Off(Spr("BuyChapter", ch3, 0, -60, "ui_buy_chapter", 6));
		// This back button's GUI_Menu points to the start screen, but its click entry calls the
		// SceneHandler's FromLevelToMainScene.
		GameObject back = Button("BackButton", chapters, -560, 300, "ui_back", LoadAudio._PlayClip.back01);
		back.AddComponent<GUI_Menu>().openMenu = start;
		back.AddComponent<GUI_Escape>();
		Click(back, h, "FromLevelToMainScene");

		// The chapters' level panels: nine levels in chapter 1, two in chapter 2.
		for (int i = 1; i <= 11; i++) LevelButton(i <= 9 ? chapter1 : chapter2, i);
		// Each level panel gets its own back button, placed where the chapter screen's is, with a
		// GUI_Menu that opens the chapter screen.
		foreach (GameObject p in new GameObject[] { chapter1, chapter2 })
		{
			GameObject b = Button("BackButton", p, -560, 300, "ui_back", LoadAudio._PlayClip.back01);
			GUI_Menu m = b.AddComponent<GUI_Menu>();
			m.openMenu = chapters;
			b.AddComponent<GUI_Escape>();
			Click(b, m, "OpenMenu");
		}

		// GameMode has to run before WinMenu and Prefabs.Make. It sets h.startButton,
		// h.retryButton and h.resetButton, which Ingame copies, and Prefabs.Make reads the start
		// button's GUI_Ingame.
		GameMode(root, h);
		WinMenu(root, h, audio);

		// The transition fades in over the screen, blocking clicks, then fades out again.
		GameObject fade = h.transitionSprite = Spr("TransitionSprite", root, 0, 0, "ui_transition", 50);
		// The fade sprite starts fully transparent. Its full-screen collider is non-trigger but
		// disabled, so hit-testing skips it at first.
		fade.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		Box(fade, 1280, 720, false, false);
		// Both tweens sit on the same object and start disabled. When fadeIn ends, its onFinished
		// list holds, in the order added, DisableBox, then fadeOut's ResetToBeginning, then
		// PlayForward, so fadeOut restarts from alpha 1.
		TweenAlpha fadeIn = Alpha(fade, 0.25f, 0, 1, Call(fade.AddComponent<DisableBoxCollider>(), "DisableBox"));
		TweenAlpha fadeOut = Alpha(fade, 0.25f, 1, 0);
		fadeIn.onFinished.Add(Call(fadeOut, "ResetToBeginning"));
		fadeIn.onFinished.Add(Call(fadeOut, "PlayForward"));

		// Layout by screen ratio: one frame panel per ratio, and the drag root scaled with the camera.
		ratio.dragDropRoot = Obj("DragDropRoot", root);
		ratio.dragDropRoot.AddComponent<ClearDragRoot>();
		ratio.showSize = Label("RatioLabel", root, 0, -340, "").GetComponent<UILabel>();
		ratio.sixteenToNinePanel = Off(Spr("Panel16x9", root, 0, 0, "frame_16x9", 0));
		ratio.sixteenToTenPanel = Off(Spr("Panel16x10", root, 0, 0, "frame_16x10", 0));
		ratio.fourToThreePanel = Off(Spr("Panel4x3", root, 0, 0, "frame_4x3", 0));
		ratio.fiveToThreePanel = Off(Spr("Panel5x3", root, 0, 0, "frame_5x3", 0));
		ratio.threeToTwoPanel = Off(Spr("Panel3x2", root, 0, 0, "frame_3x2", 0));
		Label("FPSLabel", root, 600, 340, "").AddComponent<HUDFPS>();

		// Prefabs.Make must come before Levels.Make: the level builders read Prefabs' particles
		// and call Prefabs.Module.
		Prefabs.Make(h);
		h.allScenes = Levels.Make();
	}

	/// <summary>
	/// The button's y is always 0, and chapterBought always starts true here. For n = 2 the button
	/// is named "ChapterButton02" and uses the sprite "ui_chapter02". A null levels value leaves
	/// openMenu null.
	/// </summary>
	static GameObject ChapterButton(GameObject parent, int n, float x, int clouds, GameObject levels)
	{
		GameObject b = Button("ChapterButton0" + n, parent, x, 0, "ui_chapter0" + n);
		GUI_Menu m = b.AddComponent<GUI_Menu>();
		m.openMenu = levels;
		Click(b, m, "OpenChapter");
		GUI_SelectChapter c = b.AddComponent<GUI_SelectChapter>();
		c.chapterNumber = n;
		c.neededCloudsThisChapter = clouds;
		c.chapterBought = true;
		Label("needCloudsForThis_Label", Spr("chapterLocked", b, 0, 0, "ui_chapter_locked", 5), 0, -40, "");
		Label("achievedClouds_Label", Spr("achievedClouds", b, 0, -120, "ui_chapter_clouds", 5), 0, 0, "");
		Obj("ChapterImage", b).AddComponent<UITexture>().mainTexture = new Texture2D(256, 256);
		return b;
	}

	/// <summary>
	/// i is the slot within a panel of nine, laid out as a 3×3 grid. For n = 5, i = 4, which gives
	/// x = 0 and y = 0. For n = 10, i = 0, which gives x = -300 and y = 200 on chapter 2's panel.
	/// The name uses two digits, as in "LevelButton05".
	/// </summary>
	static void LevelButton(GameObject parent, int n)
	{
		int i = (n - 1) % 9;
		GameObject b = Button("LevelButton" + n.ToString("00"), parent, -300 + 300 * (i % 3), 200 - 200 * (i / 3), "ui_level_button", LoadAudio._PlayClip.click02);
		GUI_SelectScene s = b.AddComponent<GUI_SelectScene>();
		s.levelNumber = n;
		Click(b, s, "OpenLevel");
		Label("Number", b, 0, 10, n.ToString());
		// The three cloud sprites sit at x = -60, 0 and 60, because c runs from 1 to 3.
		for (int c = 1; c <= 3; c++) Spr("cloud0" + c, b, -120 + 60 * c, -50, "cloud_menuEmpty01", 4);
		// The lock sprite is at depth 6, above the button's depth-3 sprite.
		Spr("levellocked", b, 0, 0, "ui_level_locked", 6);
	}

	static void GameMode(GameObject root, SceneHandlerScript h)
	{
		// GameMode starts off.
		GameObject game = h.gameMode = Off(Obj("GameMode", root));
		// The side bar comes first, so that a module's name finds the bar's copy before those laid on the field.
		GameObject bar = Spr("foreground_main", Obj("AnchorLeft", game, -640, 360), 55, -664, "ui_sidebar", 2);
		Obj("ModuleGrid", bar, 0, 550).AddComponent<UIGrid>().cellHeight = 100;
		h.currentSceneContainer = Obj("SceneContainer", game, 60, 0);

		GameObject help = h.hButton = Spr("HelpMe", game, 560, 180, "ui_help", 3);
		// The help button's collider starts disabled, and its alpha tween fades it in from 0.
		Box(help, 100, 100, false, false);
		HelpMeButton helpMe = help.AddComponent<HelpMeButton>();
		helpMe.hLabel = Label("HelpLabel", help, 0, 0, "?");
		Click(help, helpMe, "HelpMe");
		Alpha(help, 0.5f, 0, 1);

		GameObject startB = h.startButton = Button("StartButton", game, 560, -280, "ui_start", LoadAudio._PlayClip.click02);
		// Reset shares Start's position and starts off, so only one of the two shows at first.
		GameObject resetB = h.resetButton = Off(Button("ResetButton", game, 560, -280, "ui_reset", LoadAudio._PlayClip.click03));
		GameObject retryB = h.retryButton = Button("RetryButton", game, 560, -160, "ui_retry", LoadAudio._PlayClip.click03);
		GameObject pauseB = Button("PauseButton", game, 560, 300, "ui_pause", LoadAudio._PlayClip.click03);
		// Start starts the cloud; retry starts it again from a fresh environment; reset finishes a level whose
		// objectives are done (the ready sprite shows) or resets it.
		Click(startB, Ingame(startB, h), "StartGame");
		// Ingame copies h's three button fields, which is why these calls come after those fields
		// are set just above.
		Click(retryB, Ingame(retryB, h), "StartGame");
		Click(resetB, h, "SwipeCheckThisLevel");
		Click(pauseB, Ingame(pauseB, h), "PauseGame");
		pauseB.AddComponent<GUI_PauseGameEscape>();
		GUI_HandleButtons handle = game.AddComponent<GUI_HandleButtons>();
		handle.startButton = startB;
		handle.retryButton = retryB;
		handle.resetButton = resetB;
		// The pulse object scales both child sprites between 1 and 1.2. The ready sprite starts
		// off and the reset sprite starts on.
		GameObject pulse = h.resetParentSprite = Obj("ResetParentSprite", resetB);
		Scale(pulse, 0.5f, Vector3.one, new Vector3(1.2f, 1.2f, 1));
		h.rdySprite = Off(Spr("RdySprite", pulse, 0, 0, "ui_ready", 4));
		h.resetSprite = Spr("ResetSprite", pulse, 0, 0, "ui_reset", 4);

		// Pause menu: slides in, its buttons resume, restart, go to the levels or the menu.
		GameObject pause = h.pauseMenu = Off(Obj("PauseMenu", game));
		// The pause menu slides from y = -100 to its own local position, (0, 0).
		Move(pause, 0.35f, new Vector3(0, -100, 0));
		h.pauseMenuBackground = Spr("PauseBackground", pause, 0, 0, "ui_pause_background", 20);
		// The background fades up to an alpha of 0.941 rather than 1.
		Alpha(h.pauseMenuBackground, 0.35f, 0, 0.941f);
		h.pauseAni = Spr("PauseAni", pause, 0, 200, "ui_pause_title", 22);
		Alpha(h.pauseAni, 0.35f, 0, 1);
		Scale(h.pauseAni, 0.35f, new Vector3(0.5f, 0.5f, 1), Vector3.one);
		GameObject sub = h.pauseMenuSub = Obj("PauseMenuSub", pause);
		Scale(sub, 0.35f, new Vector3(1, 0, 1), Vector3.one);
		string[] pauseButtons = { "ResumeButton", "ResumeGame", "LevelsButton", "ChooseLevel", "MenuButton", "OpenMenuFrPause" };
		// i steps through 0, 2 and 4, which puts the buttons at x = -200, 0 and 200. Each button's
		// sprite is "ui_" plus its name, and its click calls the method paired with it.
		for (int i = 0; i < pauseButtons.Length; i += 2)
		{
			GameObject b = Button(pauseButtons[i], sub, -200 + 100 * i, 0, "ui_" + pauseButtons[i]);
			// Depth 23 keeps these buttons above the background (20) and the title (22).
			b.GetComponent<UISprite>().depth = 23;
			Click(b, Ingame(b, h), pauseButtons[i + 1]);
		}
		GameObject restart = Button("RestartButton", sub, 0, -150, "ui_restart", LoadAudio._PlayClip.click03);
		// Restart holds two entries in order: RestartCurrentScene on the handler, then ResumeGame
		// on its GUI_Ingame.
		Click(restart, h, "RestartCurrentScene");
		Click(restart, Ingame(restart, h), "ResumeGame");

		GameObject tryAgain = h.tryAgain = Off(Spr("TryAgain", game, 0, 0, "ui_try_again", 30));
		TryAgain t = tryAgain.AddComponent<TryAgain>();
		// The top and bottom panels start 1000 units above and below the centre, at depth 31.
		t.tryTop = Spr("TryTop", tryAgain, 0, 1000, "ui_try_top", 31);
		t.tryBut = Spr("TryBottom", tryAgain, 0, -1000, "ui_try_bottom", 31);
		// TryAgain and TryAgainTwo share the same two panel objects.
		TryAgainTwo t2 = tryAgain.AddComponent<TryAgainTwo>();
		t2.topPanel = t.tryTop;
		t2.botPanel = t.tryBut;
		Scale(tryAgain, 0.3f, new Vector3(0.5f, 0.5f, 1), Vector3.one);
		Alpha(tryAgain, 0.3f, 0, 1);
		h.guiContainer = Obj("GUIContainer", game);
	}

	/// <summary>
	/// Every call adds a new GUI_Ingame, so a button passed twice would carry two of them.
	/// </summary>
	static GUI_Ingame Ingame(GameObject go, SceneHandlerScript h)
	{
		GUI_Ingame g = go.AddComponent<GUI_Ingame>();
		g.startButton = h.startButton;
		g.retryButton = h.retryButton;
		g.resetButton = h.resetButton;
		return g;
	}

	static void WinMenu(GameObject root, SceneHandlerScript h, AudioHandlerScript audio)
	{
		GameObject win = h.winMenu = Off(Obj("WinMenu", root));
		WinMenuScript w = win.AddComponent<WinMenuScript>();
		GameObject panel = w.menuPanel = Obj("MenuPanel", win);
		// The panel rises 20 units into place. The time and seconds labels slide from y = -80 to
		// their own spots at the same height.
		Move(panel, 0.2f, new Vector3(0, -20, 0));
		w.levelLabel = Label("LevelLabel", panel, 0, 260, "");
		Scale(w.levelLabel, 0.3f, new Vector3(2, 2, 1), Vector3.one);
		Alpha(w.levelLabel, 0.3f, 0, 1);
		w.timeLabel = Label("TimeLabel", panel, -50, -80, "");
		Move(w.timeLabel, 0.2f, new Vector3(0, -80, 0));
		w.secondsLabel = Label("SecondsLabel", panel, 80, -80, "sec");
		Move(w.secondsLabel, 0.2f, new Vector3(30, -80, 0));
		w.bestSecondsLabel = Label("BestSecondsLabel", panel, 0, -130, "");
		Alpha(w.bestSecondsLabel, 0.3f, 0, 1);
		w.highScoreLabel = Label("HighScoreLabel", panel, 0, -180, "new best time!");
		Alpha(w.highScoreLabel, 0.3f, 0, 1);
		Scale(w.highScoreLabel, 0.3f, new Vector3(2, 2, 1), Vector3.one);
		// The same particle template is stored both on the win menu script and in
		// Prefabs.cloudExplosion.
		w.cloudExplosion = Prefabs.cloudExplosion = Particle("p_CloudExplosion");
		GameObject[] clouds = new GameObject[3];
		GameObject[] labels = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The clouds sit at x = -200, 0 and 200, and each drops from y = 400 to y = 100.
			GameObject c = clouds[i] = Spr("Cloud0" + (i + 1), panel, -200 + 200 * i, 100, "cloud_empty01", 10);
			Move(c, 0.3f, new Vector3(-200 + 200 * i, 400, 0));
			InstantiateClouds boom = c.AddComponent<InstantiateClouds>();
			boom.cloudExpl = w.cloudExplosion;
			// When a cloud's shrink from 1.6 to 1 ends, it calls MakeClouds and then the audio
			// handler's PlayCloudExplosion.
			Scale(c, 0.3f, new Vector3(1.6f, 1.6f, 1), Vector3.one, Call(boom, "MakeClouds"), Call(audio, "PlayCloudExplosion"));
			labels[i] = Label("Cloud0" + (i + 1) + "_Label", panel, -200 + 200 * i, 0, "");
			Alpha(labels[i], 0.3f, 0, 1);
		}
		w.cloud01 = clouds[0]; w.cloud02 = clouds[1]; w.cloud03 = clouds[2];
		w.cloud01_label = labels[0]; w.cloud02_label = labels[1]; w.cloud03_label = labels[2];
		// The array holds name and method pairs. The empty method for ButtonLevels makes its click
		// call the handler's OpenChooseLevelWin instead of a GUI_Ingame method.
		string[] buttons = { "ButtonMenu", "OpenMenuFrWin", "ButtonLevels", "", "ButtonNext", "OpenNextLevel", "ButtonRetry", "RetryAfterWin" };
		GameObject[] bts = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			// The buttons sit at x = -300, -100, 100 and 300 and rise from y = -500 to -280. When
			// each move ends, it calls ActivateBoxCollider on that button's GUI_Ingame.
			GameObject b = bts[i] = Button(buttons[2 * i], panel, -300 + 200 * i, -280, "ui_" + buttons[2 * i]);
			GUI_Ingame g = Ingame(b, h);
			Move(b, 0.3f, new Vector3(-300 + 200 * i, -500, 0), Call(g, "ActivateBoxCollider"));
			if (buttons[2 * i + 1] != "") Click(b, g, buttons[2 * i + 1]);
			else Click(b, h, "OpenChooseLevelWin");
		}
		w.btBkM = bts[0]; w.btLev = bts[1]; w.btNxt = bts[2]; w.btRtry = bts[3];
		string[] shares = { "ShareFacebook", "FacebookShare", "ShareTwitter", "TwitterShare", "ShareNative", "NativeShare" };
		for (int i = 0; i < shares.Length; i += 2)
		{
			// i steps through 0, 2 and 4, which puts the share buttons at y = 100, 0 and -100.
			// They are parented to the win menu itself, not to the moving panel.
			GameObject b = Button(shares[i], win, 560, 100 - 50 * i, "ui_" + shares[i]);
			SocialShare s = b.AddComponent<SocialShare>();
			s.ImageToShare = new Texture2D(512, 512);
			Click(b, s, shares[i + 1]);
		}
	}
}
