/*
 * Runs from the splash scene without opening a level, then wins level 1 from the main menu using
 * typed commands only.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void SplashAnimatesThenLoadsTheMainScene()
	{
		Assert.NotNull(Find("Logo"));
		Assert.Null(Find("SceneHandler"));
		EngineHost.Run(1f);
		Assert.Equal(1f, Get<UISprite>("Trunk").fillAmount);
		Assert.True(Find("Leaf").activeSelf);
		// About four seconds in, the splash has given way to the main scene.
		EngineHost.Run(3f);
		Assert.Null(Find("Logo"));
		Assert.NotNull(Find("SceneHandler"));
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
	}

	[Fact]
	public void FirstLevelIsWonFromTypedCommands()
	{
		ToMenu();
		// Eight seconds of play with no modules is enough to solve level 1.
		Do("tap PlayButton", "tap ChapterButton01", "tap LevelButton01", "wait 1", "tap StartButton", "wait 8");
		Assert.True(Find("WinMenu").activeSelf);
		Assert.Contains("Level 1", Do("show MenuPanel"));
		Assert.Equal(3, Save.GetStars(1));
	}
}
