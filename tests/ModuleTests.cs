/*
 * Drives the level scene through typed drag and tap commands to check how modules are laid on the
 * field, replaced, rotated and given back to the side bar. Each test opens a level, acts through
 * Do, then reads positions, counts and module state. Objects still in the side bar are found by
 * bare name, and placed copies are found under ModulesOnField.
 */
using UnityEngine;
using Xunit;

public class ModuleTests : GameTest
{
	[Fact]
	public void ModulesAreLaidReplacedAndGivenBack()
	{
		OpenLevel(9);
		ModuleScript move = Get<ModuleScript>("ModuleMove"), clone = Get<ModuleScript>("ModuleClone");
		Do("wait 1", "drag ModuleMove 250 -50");
		Assert.Equal(new Vector3(250, -50, 0), Find("ModulesOnField/ModuleMove").transform.localPosition);
		Assert.Equal("0", Get<UILabel>("ModuleMove/ModuleCount").text);
		// The side bar copy count is now 0, so a second drag is refused, and the refusal text
		// comes back from Do.
		Assert.Contains("no copies left", Do("drag ModuleMove 150 -50"));
		// Laying ModuleMove on the cell that ModuleClone holds replaces it, which takes the clone
		// off the field.
		Do("drag ModuleClone 50 -50", "drag ModulesOnField/ModuleMove 50 -50");
		Assert.Equal(new Vector3(50, -50, 0), Find("ModulesOnField/ModuleMove").transform.localPosition);
		Assert.Null(Find("ModulesOnField/ModuleClone"));
		// The side bar clone reads 1 again, so the copy that was replaced went back to the side
		// bar.
		Assert.Equal(1, clone.GetCopiesOnField());
		// dropped back on the side bar
		Do("drag ModulesOnField/ModuleMove -645 30");
		Assert.Null(Find("ModulesOnField/ModuleMove"));
		Assert.Equal(1, move.GetCopiesOnField());
		// Putting the ModuleEmpty cell at 70,150 makes that spot refuse a module, and 600,0 is off
		// the field, so neither drag lays anything and the count stays at 1.
		Find("ModulesOnField/ModuleEmpty").transform.localPosition = new Vector3(70, 150, 0);
		Do("drag ModuleMove 70 150", "drag ModuleClone 600 0");
		Assert.Null(Find("ModulesOnField/ModuleMove"));
		Assert.Null(Find("ModulesOnField/ModuleClone"));
		Assert.Equal("1", Get<UILabel>("ModuleMove/ModuleCount").text);
		Assert.Equal(1, clone.GetCopiesOnField());
	}

	[Fact]
	public void TapsTurnDirectionCycleSpeedAndElement()
	{
		OpenLevel(9);
		// The first tap is on the side bar module and the second is on the laid copy; only the
		// asserts below pin the resulting direction and angle.
		Do("tap ModuleMove", "drag ModuleMove 250 -50", "tap @250,-50");
		ModuleScript m = Get<ModuleScript>("ModulesOnField/ModuleMove");
		Assert.Equal(new Vector3(100, 100, 0), m.GetDirection());
		// Three more taps take it from the up-right diagonal (100,100) to straight down (0,-100),
		// with the sprite turned to 180 degrees.
		Do("tap @250,-50", "tap @250,-50", "tap @250,-50");
		Assert.Equal(new Vector3(0, -100, 0), m.GetDirection());
		Assert.Equal(180f, m.transform.localEulerAngles.z, 2);
		// The last tap comes after StartButton, and GetRotationModule then reads 0.
		Do("tap @250,-50", "tap @250,-50", "tap @250,-50", "tap @250,-50", "tap StartButton", "tap @250,-50");
		Assert.Equal(0f, m.GetRotationModule());
		Do("tap PauseButton", "tap LevelsButton", "tap ChapterButton01", "tap LevelButton08", "wait 1");
		ModuleScript s = Get<ModuleScript>("ModuleSpeed");
		float[] boost = { 1.5f, 2, 0.5f, 0.75f, 1 };
		for (int i = 0; i < 5; i++)
		{
			Do("tap ModuleSpeed");
			// Each tap steps both sprite and boost: for i = 0 the index is (0+3)%5+1 = 4, so
			// module_speed04 goes with 1.5, then 05 with 2, 01 with 0.5, 02 with 0.75 and 03 with
			// 1.
			Assert.Equal("module_speed0" + ((i + 3) % 5 + 1), s.GetComponent<UISprite>().spriteName);
			Assert.Equal(boost[i], s.GetSpeedBoost());
		}
		Do("tap PauseButton", "tap LevelsButton", "tap ChapterButton01", "tap LevelButton05", "wait 1", "drag ModuleElements -250 50");
		ModuleScript e = Get<ModuleScript>("ModulesOnField/ModuleElements");
		foreach (string k in new string[] { "fire", "water", "lightning" })
		{
			Do("tap @-250,50");
			Assert.Equal(k, e.GetStance());
			Assert.Equal("module_" + k, e.GetComponent<UISprite>().spriteName);
		}
	}

	[Fact]
	public void TeleportPairsLinkMoveAndGo()
	{
		OpenLevel(7);
		// Checks both positions and that the pair points at each other, including the out's start
		// laser aiming at the in's end laser.
		void Linked(float ix, float iy, float ox, float oy)
		{
			ModuleScript i = Get<ModuleScript>("ModulesOnField/ModuleTeleportIn"), o = Get<ModuleScript>("ModulesOnField/ModuleTeleportOut");
			Assert.Equal(new Vector3(ix, iy, 0), i.transform.localPosition);
			Assert.Equal(new Vector3(ox, oy, 0), o.transform.localPosition);
			Assert.Same(o.gameObject, i.GetTeleportDestination());
			Assert.Same(i.gameObject, o.GetTeleportStart());
			Assert.Same(i.transform.Find("endLaser").gameObject, o.transform.Find("startLaser").GetComponent<LineWave>().targetOptional);
		}
		Do("drag ModuleTeleportIn -150 -50");
		// With only the in laid, its destination is still the side bar teleport-out.
		Assert.Same(Find("ModuleTeleportOut"), Get<ModuleScript>("ModulesOnField/ModuleTeleportIn").GetTeleportDestination());
		Do("drag ModuleTeleportOut 150 50");
		Linked(-150, -50, 150, 50);
		Do("drag ModulesOnField/ModuleTeleportIn -50 -50", "drag ModulesOnField/ModuleTeleportOut -250 -50");
		Linked(-50, -50, -250, -50);
		// a removed teleport-out is laid anew where the teleport-in's next drag begins
		Do("drag ModulesOnField/ModuleTeleportOut 600 0", "drag ModulesOnField/ModuleTeleportIn -150 -50");
		Linked(-150, -50, -50, -50);
		// Dropping the in onto the out's cell removes the out.
		Do("drag ModulesOnField/ModuleTeleportIn -50 -50");
		Assert.Null(Find("ModulesOnField/ModuleTeleportOut"));
		Do("drag ModulesOnField/ModuleTeleportIn 150 50");
		Linked(150, 50, -50, -50);
		// Dragging the in off the field removes both, and one copy is back in the side bar.
		Do("drag ModulesOnField/ModuleTeleportIn 600 0");
		Assert.Null(Find("ModulesOnField/ModuleTeleportIn"));
		Assert.Null(Find("ModulesOnField/ModuleTeleportOut"));
		Assert.Equal(1, Get<ModuleScript>("ModuleTeleportIn").GetCopiesOnField());
	}
}
