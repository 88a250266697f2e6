/*
 * Plays whole levels with modules laid by typed commands and checks what clouds, bugs, fires,
 * doors and coins do after given waits in seconds. Clouds are found by the "Player" tag, so a
 * count of 0 means every cloud has died. Handler's objective count reaching 0 marks a solved
 * level.
 */
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	/// <summary>
	/// Looked up fresh on each read, so it reflects clouds spawned or destroyed since the last
	/// wait.
	/// </summary>
	static GameObject[] Clouds { get { return GameObject.FindGameObjectsWithTag("Player"); } }

	[Fact]
	public void LevelFillsAndSlidesTheSideBarPlaysMusicAndHidesHelp()
	{
		OpenLevel(9);
		Assert.Equal("1", Get<UILabel>("ModuleGrid/ModuleMove/ModuleCount").text);
		Assert.Equal("1", Get<UILabel>("ModuleGrid/ModuleClone/ModuleCount").text);
		// Only the modules that level 9 offers are placed in the grid, each with a count of 1.
		Assert.Equal(2, Find("ModuleGrid").transform.childCount);
		Assert.NotNull(Get<iTween>("foreground_main"));
		// The iTween slide of the foreground must be over after 5 seconds.
		Do("wait 5");
		Assert.Equal(-880f, Find("foreground_main").transform.localPosition.y, 2);
		MusicHandlerScript m = Get<MusicHandlerScript>("Main Camera");
		Assert.Equal("music_chapter1", m.inGameSource.clip.name);
		Assert.Equal(0.4f, m.inGameSource.volume);
		Assert.Equal(0f, m.outGameSource.volume);
		Assert.False(Get<BoxCollider>("HelpMe").enabled);
		Assert.Equal(0f, Get<UISprite>("HelpMe").color.a);
	}

	[Fact]
	public void CloudFollowsADirectionModuleKillsTheBugAndDiesOffTheGrid()
	{
		OpenLevel(3);
		// After 2.2 seconds the cloud has turned up at x = 50 but has not yet reached the bug.
		Do("drag ModuleMove 50 -50", "tap StartButton", "wait 2.2");
		Vector3 at = Find("Cloud(Clone)").transform.localPosition;
		Assert.Equal(50f, at.x, 2);
		Assert.True(at.y > 0);
		Assert.Equal(1, Handler.GetCurrentObjectiveCount());
		Do("wait 0.5");
		Assert.Null(Find("Bug"));
		Assert.NotNull(Find("p_BugDeath(Clone)"));
		Assert.Equal(0, Handler.GetCurrentObjectiveCount());
		Do("wait 0.7");
		Assert.Empty(Clouds);
		// The cloud dies at (50,250), the edge of the grid above the module.
		Assert.Equal(new Vector3(50, 250, 0), Find("PlayerContainer/p_CloudDeath(Clone)").transform.localPosition);
	}

	[Fact]
	public void CloudTakesWaterAndPutsOutTheFire()
	{
		OpenLevel(2);
		// The elements module is laid with no tap, so the cloud picks up its first stance, water.
		Do("drag ModuleElements -150 50", "tap StartButton", "wait 0.8");
		PlayerBehavior p = Get<PlayerBehavior>("Cloud(Clone)");
		Assert.Equal("water", p.GetPlayerStance());
		Assert.NotNull(Find("env_flames"));
		Do("wait 0.4");
		Assert.Null(Find("env_flames"));
		Assert.NotNull(Find("env_burns/p_Water(Clone)"));
		// Putting out the fire uses up the water stance.
		Assert.Equal("normal", p.GetPlayerStance());
		Assert.Equal(0, Handler.GetCurrentObjectiveCount());
	}

	[Fact]
	public void CloneModuleDoublesTheCloud()
	{
		OpenLevel(6);
		Do("drag ModuleClone -50 -50", "tap StartButton", "wait 1.5");
		ModuleScript m = Get<ModuleScript>("ModulesOnField/ModuleClone");
		Assert.Equal(2, Clouds.Length);
		// The clone leaves from the module's own column, moving up.
		Assert.Contains(Clouds, c => c.transform.localPosition.x == -50 && c.transform.localPosition.y > -50);
		Assert.False(m.GetAllowCloning());
		Assert.False(m.GetComponent<BoxCollider>().enabled);
		// The timer sprite is part way through refilling, and cloning stays off until it ends.
		Assert.InRange(m.transform.Find("TimerSprite").GetComponent<UISprite>().fillAmount, 0.5f, 0.99f);
	}

	[Fact]
	public void SpeedModuleBoostsTheCloud()
	{
		OpenLevel(8);
		// The speed module is tapped in the side bar and never dragged.
		Do("tap ModuleSpeed", "tap StartButton", "wait 1.5");
		Assert.True(Find("Cloud(Clone)").transform.localPosition.x > 50);
	}

	[Fact]
	public void CloudGoesThroughATeleportPair()
	{
		OpenLevel(7);
		Do("drag ModuleTeleportIn -150 -50", "drag ModuleTeleportOut 150 50", "tap StartButton", "wait 1.2");
		// After 1.2 seconds the cloud is still left of the in, at x = -150.
		Assert.True(Find("Cloud(Clone)").transform.localPosition.x < -150);
		Do("wait 0.5");
		// The cloud now leaves the out at x = 150, heading up.
		GameObject c = Assert.Single(Clouds);
		Assert.Equal(150f, c.transform.localPosition.x, 2);
		Assert.True(c.transform.localPosition.y > 50);
		Do("wait 0.5");
		Assert.Equal(0, Handler.GetCurrentObjectiveCount());
	}

	[Fact]
	public void LightningChargesThePowerSupplyThatOpensTheDoor()
	{
		OpenLevel(5);
		// A first run with no module leaves the objective open.
		Do("tap StartButton", "wait 2");
		Assert.Equal(1, Handler.GetCurrentObjectiveCount());
		Assert.Null(Find("reactor_charged"));
		Do("wait 2", "drag ModuleElements -250 50", "tap StartButton", "wait 0.6");
		// The elements module laid at -250,50 gives the cloud lightning.
		Assert.Equal("lightning", Get<PlayerBehavior>("Cloud(Clone)").GetPlayerStance());
		Assert.NotNull(Find("env_door"));
		Do("wait 0.8");
		Assert.NotNull(Find("reactor_charged"));
		Assert.Null(Find("env_door"));
		Assert.Equal(0, Handler.GetCurrentObjectiveCount());
	}

	[Fact]
	public void CoinIsCollectedAndFliesToTheCounter()
	{
		OpenLevel(9);
		Do("drag ModuleClone 50 -50", "drag ModuleMove 250 -50", "tap StartButton", "wait 3.3");
		Assert.NotNull(Find("Coin/Bubble"));
		Do("wait 0.3");
		Assert.Null(Find("Coin/Bubble"));
		Assert.Equal(1, Handler.currentCollected);
		Assert.NotNull(Find("SceneEnvironment/p_Pickup(Clone)"));
		Do("wait 0.6");
		// The coin ends at (550,-260) with a scale of 1.4.
		Assert.Equal(new Vector3(550, -260, 0), Find("Coin").transform.localPosition);
		Assert.Equal(1.4f, Find("Coin").transform.localScale.x, 2);
	}
}
