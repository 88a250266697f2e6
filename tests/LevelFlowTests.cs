/*
 * Plays levels through Do's tap, drag, wait and key commands, then checks scene objects, labels,
 * Time.timeScale and the values SaveHandlerScript stores. Each test opens a level from the menu.
 * Win runs the given placing moves, taps StartButton, waits 10 and takes an enabled ButtonNext
 * collider as proof of a win.
 */
using UnityEngine;
using Xunit;

public class LevelFlowTests : GameTest
{
	/// <summary>
	/// Queried afresh on each use, so an empty result means no Player-tagged cloud is left at that
	/// moment.
	/// </summary>
	static GameObject[] Clouds { get { return GameObject.FindGameObjectsWithTag("Player"); } }

	void Win(params string[] moves)
	{
		Do(moves);
		Do("tap StartButton", "wait 10");
		Assert.True(Get<BoxCollider>("ButtonNext").enabled);
	}

	[Fact]
	public void FinishSavesCloudsAndBestTimeAndTheWinMenuShowsThem()
	{
		OpenLevel(9);
		// The asserts expect level 9 with both modules placed to save three clouds, the time
		// objective and the collectable. This run's scene timer is saved as the best time.
		Win("drag ModuleClone 50 -50", "drag ModuleMove 250 -50");
		float best = Save.GetBestTime(9);
		Assert.Equal(Handler.GetCurrentSceneTimer(), best);
		Assert.Equal(3, Save.GetStars(9));
		Assert.True(Save.GetTimeAchieved(9) && Save.GetAllCollected(9));
		Assert.Equal("Level 9", Get<UILabel>("LevelLabel").text);
		Assert.Equal(best.ToString("F2"), Get<UILabel>("TimeLabel").text);
		// The best label rounds best*100 with Mathf.Round and divides by 100, e.g. 9.876 gives
		// 987.6, then 988, then 9.88. TimeLabel uses the F2 format instead.
		Assert.Equal("( Best: " + Mathf.Round(best * 100) / 100 + " )", Get<UILabel>("BestSecondsLabel").text);
		Assert.Equal("20\nSeconds", Get<UILabel>("Cloud02_Label").text);
		foreach (string c in new string[] { "Cloud01", "Cloud02", "Cloud03" }) Assert.Equal("cloud_full01", Get<UISprite>(c).spriteName);
		// Alpha 1 on HighScoreLabel marks a new best; after the slower run below it is 0.
		Assert.Equal(1f, Get<UILabel>("HighScoreLabel").color.a);
		// slower and without the coin: one cloud now, the saved best stays
		Do("tap ButtonRetry", "wait 21");
		Win("drag ModuleClone 50 -50");
		// This run earns one cloud, yet the saved stars stay 3 and the best time is kept, so
		// saving does not lower a stored result.
		Assert.Equal(1, Handler.GetCurrentStarCount());
		Assert.Equal(3, Save.GetStars(9));
		Assert.Equal(best, Save.GetBestTime(9));
		Assert.Equal(0f, Get<UILabel>("HighScoreLabel").color.a);
	}

	[Fact]
	public void AfterAWinRetryNextLevelsAndMenu()
	{
		OpenLevel(1);
		Win();
		Do("tap ButtonRetry");
		Assert.NotNull(Find("Level 1(Clone)"));
		Assert.Null(Find("WinMenu"));
		Assert.NotNull(Find("StartButton"));
		Win();
		Do("tap ButtonNext");
		Assert.NotNull(Find("Level 2(Clone)"));
		Win("drag ModuleElements -150 50");
		// Levels leaves the game scene entirely: GameMode and the level clone are gone and only
		// the chapter screen is shown.
		Do("tap ButtonLevels");
		Assert.NotNull(Find("ChapterScreen"));
		Assert.Null(Find("GameMode"));
		Assert.Null(Find("Level 2(Clone)"));
		Do("tap ChapterButton01", "tap LevelButton01", "wait 1");
		Win();
		Do("tap ButtonMenu");
		Assert.NotNull(Find("StartScreen"));
		Assert.Null(Find("ChapterScreen"));
		Assert.Null(Find("GameMode"));
	}

	[Fact]
	public void NextLevelAtAChapterEndInTheLightVersionAndAtTheLastLevel()
	{
		// Writes the unlock flag into the save folder before OpenLevel's menu frames run, so
		// chapter 2 can be entered without earned clouds.
		ES2.Save(true, "cUnlock.txt?tag=allUnlocked");
		OpenLevel(9);
		Win("drag ModuleClone 50 -50", "drag ModuleMove 250 -50");
		// OpenLevel maps levels 1 to 9 to chapter 1 and 10 to 18 to chapter 2. Level 9 ends
		// chapter 1, so Next opens the chapter screen instead of level 10.
		Do("tap ButtonNext");
		Assert.NotNull(Find("ChapterScreen"));
		Assert.Null(Find("StartScreen"));
		Do("tap ChapterButton02", "tap LevelButton10", "wait 1");
		GameVersion v = Get<GameVersion>("SceneHandler");
		v.lightVersion = true;
		Win("drag ModuleMove -50 -50", "drag ModuleMove -50 150", "tap @-50,150", "tap @-50,150");
		Do("tap ButtonNext");
		Assert.NotNull(Find("StartScreen"));
		Assert.Null(Find("Level 11(Clone)"));
		// Back in the full version, Next after level 11 also ends at the start screen, with
		// GameMode removed.
		v.lightVersion = false;
		Do("tap PlayButton", "tap ChapterButton02", "tap LevelButton11", "wait 1");
		Win("drag ModuleClone 250 -50");
		Do("tap ButtonNext");
		Assert.NotNull(Find("StartScreen"));
		Assert.Null(Find("GameMode"));
	}

	[Fact]
	public void StartAgainResetRestartAndSwipeCheck()
	{
		// a reset while the cloud waits to teleport: the copy of the gone cloud fails and nothing comes back
		OpenLevel(7);
		// The reset comes 0.6 after the start, inside that wait. Exactly one engine error is
		// expected, the null instantiate message.
		Do("drag ModuleTeleportIn -150 -50", "drag ModuleTeleportOut 150 50", "tap StartButton", "wait 0.6", "tap ResetButton", "wait 3");
		Assert.Contains("The Object you want to instantiate is null.", Assert.Single(EngineHost.Errors));
		// Cleared so the error check in GameTest.Dispose does not fail on this expected error.
		EngineHost.Errors.Clear();
		Assert.NotNull(Find("Bug"));
		Assert.Empty(Clouds);
		Assert.Null(Find("WinMenu"));
		Assert.Equal(0, Save.GetStars(7));
		Do("tap PauseButton", "tap LevelsButton", "tap ChapterButton01", "tap LevelButton09", "wait 1");
		Do("drag ModuleClone 50 -50", "tap StartButton", "wait 1", "tap RetryButton");
		Assert.True(Assert.Single(Clouds).transform.localPosition.x < -250);
		Do("wait 1", "tap ResetButton");
		Assert.Empty(Clouds);
		Assert.NotNull(Find("StartButton"));
		Assert.Null(Find("ResetButton"));
		Assert.NotNull(Find("ModulesOnField/ModuleClone"));
		Do("tap PauseButton", "tap RestartButton", "wait 0.2");
		Assert.Null(Find("ModulesOnField/ModuleClone"));
		Assert.Equal("1", Get<UILabel>("ModuleClone/ModuleCount").text);
		Assert.Equal(1f, Time.timeScale);
		// objectives done, coin left: the ready button finishes while the clouds still fly
		Do("drag ModuleClone 50 -50", "tap StartButton", "wait 2.3");
		Assert.NotNull(Find("RdySprite"));
		// Once RdySprite shows, the reset button finishes the game instead. Two clouds are still
		// flying, and the win menu follows 1.5 later.
		Do("tap ResetButton");
		Assert.True(Handler.GetGameFinished());
		Assert.Equal(2, Clouds.Length);
		Do("wait 1.5");
		Assert.NotNull(Find("WinMenu"));
	}

	[Fact]
	public void LosingEveryCloudWithObjectivesLeftShowsTryAgainAndResets()
	{
		OpenLevel(6);
		// On level 6 a clone at (-150, -50) leaves one cloud after 2 and none after 3.4. TryAgain
		// then shows, and the level resets with both objectives and cloning allowed again.
		Do("drag ModuleClone -150 -50", "tap StartButton", "wait 2");
		Assert.Single(Clouds);
		Assert.Null(Find("TryAgain"));
		Do("wait 1.4");
		Assert.NotNull(Find("TryAgain"));
		Assert.Empty(Clouds);
		Assert.NotNull(Find("StartButton"));
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Objective").Length);
		Assert.True(Get<ModuleScript>("ModulesOnField/ModuleClone").GetAllowCloning());
		Do("wait 1.5");
		Assert.Null(Find("TryAgain"));
	}

	[Fact]
	public void TryAgainTwoBringsItsPanelsInAndOutThenHidesItself()
	{
		OpenLevel(1);
		GameObject t = Handler.tryAgain;
		t.GetComponent<TryAgain>().enabled = false;
		t.SetActive(true);
		Transform top = t.transform.Find("TryTop"), bot = t.transform.Find("TryBottom");
		// Counted from the activation: at 0.8 the panels rest at y 350 and -320. At 1.4 the object
		// is still active, with TryTop moving out between 351 and 999. By 1.9 it is inactive, with
		// the panels at 1000 and -1000.
		Do("wait 0.8");
		Assert.Equal(350f, top.localPosition.y, 2);
		Assert.Equal(-320f, bot.localPosition.y, 2);
		Do("wait 0.6");
		Assert.True(t.activeSelf);
		Assert.InRange(top.localPosition.y, 351f, 999f);
		Do("wait 0.5");
		Assert.False(t.activeSelf);
		Assert.Equal(1000f, top.localPosition.y, 2);
		Assert.Equal(-1000f, bot.localPosition.y, 2);
	}

	[Fact]
	public void PauseStopsTheCloudAnimatesAtTimeScaleZeroAndResumes()
	{
		OpenLevel(3);
		// the back key, then at once a button of the pause menu it shows
		Do("drag ModuleMove 50 -50", "tap StartButton", "key escape", "tap ResumeButton");
		Assert.False(Handler.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Do("wait 0.5", "tap PauseButton");
		Transform c = Find("Cloud(Clone)").transform;
		Vector3 at = c.localPosition;
		ParticleSystem p = Get<ParticleSystem>("p_Place(Clone)");
		float pt = p.time;
		Assert.Equal(0f, Time.timeScale);
		// At timeScale 0 the cloud keeps its exact position, while the particle system's time
		// still grows by the full second, so it runs on unscaled time.
		Do("wait 1");
		Assert.Equal(at, c.localPosition);
		Assert.Equal(pt + 1, p.time, 2);
		Assert.Equal(Vector3.one, Find("PauseMenuSub").transform.localScale);
		Assert.Equal(1f, Get<UISprite>("PauseAni").color.a);
		Assert.Equal(0.941f, Get<UISprite>("PauseBackground").color.a, 3);
		Assert.Equal(Vector3.zero, Find("PauseMenu").transform.localPosition);
		Do("tap ResumeButton", "wait 0.2");
		Assert.Null(Find("PauseMenu"));
		Assert.NotEqual(at, c.localPosition);
		Do("key escape");
		Assert.True(Handler.isPaused);
		Do("tap MenuButton");
		Assert.NotNull(Find("StartScreen"));
		Assert.Null(Find("GameMode"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HelpFadesInAfterTheLevelTimeAndTogglesTheSolvedHint()
	{
		OpenLevel(3);
		Assert.Null(Find("SolvedHint"));
		// Level 3's help appears between 18.5 and 19.5 into the level, under GUIContainer.
		// HelpMe's collider stays off until the help cloud is gone, 2 later.
		Do("wait 18.5");
		Assert.Null(Find("HelpCloud(Clone)"));
		Do("wait 1");
		Assert.NotNull(Find("GUIContainer/HelpCloud(Clone)"));
		Assert.False(Get<BoxCollider>("HelpMe").enabled);
		Do("wait 2");
		Assert.Null(Find("HelpCloud(Clone)"));
		Assert.True(Get<BoxCollider>("HelpMe").enabled);
		Assert.Equal(1f, Get<UISprite>("HelpMe").color.a);
		Do("tap HelpMe");
		Assert.NotNull(Find("SolvedHint"));
		Assert.Equal("!", Get<UILabel>("HelpLabel").text);
		Do("tap HelpMe");
		Assert.Null(Find("SolvedHint"));
		Assert.Equal("?", Get<UILabel>("HelpLabel").text);
	}

	[Fact]
	public void ScienceBugTalksTapByTapThenHintsFollow()
	{
		OpenLevel(1);
		UILabel text = Get<UILabel>("ScienceText");
		Assert.Equal("hello commander", text.text);
		// One tap per line: after the greeting, nine taps reach the CLOUDWIRE line, and the tenth
		// removes ScienceBug and StartTUT.
		Do("tap ScienceBug");
		Assert.Equal("our land needs your help", text.text);
		for (int i = 0; i < 8; i++) Do("tap ScienceBug");
		Assert.Equal("I call it CLOUDWIRE", text.text);
		Do("tap ScienceBug");
		Assert.Null(Find("ScienceBug"));
		Assert.Null(Find("StartTUT"));
		// Hint01's tap blocks play and stops time, and Hint02's tap restores it. Time stops again
		// 1.2 later until Hint03 is tapped. The start then shows Hint04 and lifts PlayBlocker.
		Do("tap Hint01");
		Assert.Null(Find("Hint01"));
		Assert.NotNull(Find("PlayBlocker"));
		Assert.Equal(0f, Time.timeScale);
		Do("tap Hint02");
		Assert.Null(Find("Hint02"));
		Assert.Equal(1f, Time.timeScale);
		Do("wait 1.2");
		Assert.Equal(0f, Time.timeScale);
		Do("tap Hint03");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Find("Hint03"));
		Do("tap StartButton", "wait 1");
		Assert.NotNull(Find("Hint04"));
		Assert.Null(Find("PlayBlocker"));
	}

	[Fact]
	public void TutorialDragItemsLayTheirModulesAndHints()
	{
		OpenLevel(2);
		Assert.Equal("fire! our forest burns", Get<UILabel>("ScienceText").text);
		Do("tap ScienceBug", "wait 0.1");
		Assert.Equal("take water from the side bar", Get<UILabel>("ScienceText").text);
		// Dropped at (600, 0), the element module keeps its count at 1 and Hint01 shows. Dropped
		// at (-150, 50), it sits at exactly that local position under ModulesOnField.
		Do("tap ScienceBug", "tap ScienceBug", "wait 0.4", "drag ModuleElements 600 0");
		Assert.Null(Find("ScienceBug"));
		Assert.NotNull(Find("Hint01"));
		Assert.Equal("1", Get<UILabel>("ModuleElements/ModuleCount").text);
		Do("drag ModuleElements -150 50");
		Assert.Equal(new Vector3(-150, 50, 0), Find("ModulesOnField/ModuleElements").transform.localPosition);
		Assert.Null(Find("Hint01"));
		Assert.Equal(new Vector3(-380, 0, 0), Find("Tutorial/Hint02(Clone)").transform.localPosition);
		Do("tap Hint02(Clone)");
		Assert.Null(Find("Hint02(Clone)"));
		Do("tap PauseButton", "tap LevelsButton", "tap ChapterButton01", "tap LevelButton04", "wait 1", "drag ModuleMove -150 150");
		Assert.Null(Find("Hint02_lvl4"));
		Assert.NotNull(Find("ModulesOnField/ModuleMove").GetComponent<Level04DragDrop>());
	}
}
