// The level prefabs "Level 1".."Level 11", drawn as maps. A map character is a grid cell 100 units wide at
// x = 100 * column - 250, y = 150 - 100 * row in ModulesOnField (multiples of 50, as DragDropModule requires):
//   #  empty cell (ModuleEmpty)      B  cell with a bug          F  cell with a fire (env_burns)
//   C  cell with a coin               S  cell with a placed speed module
//   R  the level-4 tutorial cell (ModuleEmptyRight)              P  power supply (reaches the cells around it)
//   D  the door the power supply opens                           .  nothing: the cloud dies there
// The starting point lies 50 units before the first cell; its rotation z is the direction (0 up, 90 left, 270 right).
using UnityEngine;
using static Build;

public static class Levels
{
	static GameObject level, field, env;

	public static GameObject[] Make()
	{
		GameObject[] all = new GameObject[12];
		all[1] = Level(1, 60, "", 0, 1, 270, "......", "#B####");
		Tutorial1();
		all[2] = Level(2, 40, "", 0, 1, 270, "......", "##F###");
		Tutorial2();
		all[3] = Level(3, 20, "d", 0, 2, 270, "...B..", "...#..", "######");
		all[4] = Level(4, 30, "", 1, 3, 0, ".R##B.", ".#....", ".#....", ".#....");
		level.AddComponent<Lev02SceneScriptTut>().tutWaterModule = Prefabs.Module<Level04DragDrop>("ModuleMove", "module_direction", "RotateModule");
		Spr("Hint02_lvl4", level, -150, 250, "tut_hint_place_here", 9);
		all[5] = Level(5, 20, "l", 0, 1, 270, "...P.D", "######");
		all[6] = Level(6, 20, "c", 0, 2, 270, "..B...", "..#...", "####B#");
		all[7] = Level(7, 20, "t", 0, 2, 270, "....B.", "....#.", "###...");
		all[8] = Level(8, 20, "", 0, 1, 270, "......", "#S##B#");
		all[9] = Level(9, 20, "cd", 0, 2, 270, "...#.C", "...B.#", "######");
		all[10] = Level(10, 20, "dd", 0, 2, 270, "..#B..", "..#...", "######");
		all[11] = Level(11, 20, "c", 0, 2, 270, ".....B", ".....#", "######");
		all[0] = all[1];
		return all;
	}

	// modules: one letter per copy on the side bar (l lightning, f fire, w water, d direction, c clone, t teleport).
	static GameObject Level(int n, float time, string modules, int col, int row, float dir, params string[] map)
	{
		level = Obj("Level " + n, null, 0, 0, "Scene");
		SceneScript s = level.AddComponent<SceneScript>();
		s.pointTimer = time;
		s.lightningCount = Count(modules, 'l');
		s.fireCount = Count(modules, 'f');
		s.waterCount = Count(modules, 'w');
		s.directionCount = Count(modules, 'd');
		s.cloneCount = Count(modules, 'c');
		s.teleportCount = Count(modules, 't');
		field = Obj("ModulesOnField", level);
		env = Obj("SceneEnvironment", level, 0, 0, "SceneEnv");
		Vector3 d = Quaternion.Euler(0, 0, dir) * new Vector3(0, 50, 0);
		GameObject start = Obj("StartingPoint", env, X(col) - d.x, Y(row) - d.y);
		start.transform.localEulerAngles = new Vector3(0, 0, dir);
		Obj("PlayerContainer", env);
		GameObject door = null, power = null;
		for (int r = 0; r < map.Length; r++)
		{
			for (int c = 0; c < map[r].Length; c++)
			{
				char k = map[r][c];
				float x = X(c), y = Y(r);
				if ("#BFCSR".IndexOf(k) >= 0) Box(Spr(k == 'R' ? "ModuleEmptyRight" : "ModuleEmpty", field, x, y, "module_empty", 1), 101, 101).tag = "Module";
				if (k == 'B') Bug(x, y);
				if (k == 'F') Thing("env_burns", x, y, "env_flames", true);
				if (k == 'C') Coin(x, y);
				if (k == 'S') Speed(x, y);
				if (k == 'P') power = Thing("env_powerSupply", x, y, "reactor_charged", false);
				if (k == 'D') door = Spr("env_door", env, x, y, "env_door", 5);
			}
		}
		if (power != null)
		{
			ObjectiveBehavior o = power.GetComponent<ObjectiveBehavior>();
			o.Charging = ObjectiveBehavior._Charging.charge;
			o.chargeSomething = door;
			door.AddComponent<ObjectiveBehavior>();
			Box(Obj("hit_module_energy", power), 160, 160, true).gameObject.AddComponent<HitModuleScript>();
		}
		Spr("SolvedHint", level, 0, 0, "hint_level" + n, 9).AddComponent<SolvedHintScript>();
		EngineHost.MakePrefab(level);
		return level;
	}

	static int Count(string s, char c)
	{
		return s.Split(c).Length - 1;
	}

	static float X(int c) { return 100 * c - 250; }

	static float Y(int r) { return 150 - 100 * r; }

	static void Bug(float x, float y)
	{
		GameObject b = Spr("Bug", env, x, y, "env_bug", 5);
		b.tag = "Objective";
		Box(b, 60, 60, true);
		b.AddComponent<BugScript>().p_Death = Prefabs.bugDeath;
		b.AddComponent<Animator>();
		BugBehavior bb = b.AddComponent<BugBehavior>();
		bb.p_Death = Prefabs.bugDeath;
		bb.pupilLeft = Spr("pupilLeft", b, -15, 10, "env_bug_pupil", 6);
		bb.pupilRight = Spr("pupilRight", b, 15, 10, "env_bug_pupil", 6);
		b.AddComponent<RandomVirusAnimation>();
	}

	static GameObject Thing(string name, float x, float y, string child, bool childOn)
	{
		GameObject t = Spr(name, env, x, y, name, 5);
		t.tag = "Objective";
		Box(t, 60, 60, true);
		t.AddComponent<ObjectiveBehavior>();
		GameObject c = Spr(child, t, 0, 0, child, 6);
		c.SetActive(childOn);
		return t;
	}

	static void Coin(float x, float y)
	{
		GameObject c = Spr("Coin", env, x, y, "env_coin", 5);
		c.AddComponent<CollectableScript>().particlePickup = Prefabs.pickup;
		Scale(c, 0.2f, Vector3.one, new Vector3(1.4f, 1.4f, 1));
		Tween<TweenPosition>(c, 0.3f);
		Box(Spr("Bubble", c, 0, 0, "env_bubble", 6), 60, 60, true).tag = "Collectable";
	}

	// A speed module already on the field: it cannot be dragged, a tap cycles its speed.
	static void Speed(float x, float y)
	{
		GameObject m = Spr("ModuleSpeed", field, x, y, "module_speed03", 4);
		m.tag = "Module";
		Box(m, 101, 101);
		ModuleScript ms = m.AddComponent<ModuleScript>();
		ms.fieldMode = true;
		Click(m, ms, "SwitchSpeed");
	}

	// Level 1: the science bug talks line by line, then hints 1 to 3 follow tap by tap; the cloud reaching the
	// bug opens the last hint.
	static void Tutorial1()
	{
		GameObject tut = Obj("Tutorial", level);
		TutorialScript ts = tut.AddComponent<TutorialScript>();
		GameObject bug = Spr("ScienceBug", tut, -400, -250, "tut_science_bug", 10);
		Box(bug, 200, 200);
		Level1ScienceBug sb = bug.AddComponent<Level1ScienceBug>();
		Click(bug, sb, "TextClicked");
		sb.sSprite = Spr("ScienceBubble", bug, 250, 100, "tut_bubble", 11);
		Scale(sb.sSprite, 0.12f, new Vector3(1, 0, 1), Vector3.one);
		sb.sText = Label("ScienceText", sb.sSprite, 0, 0, "", 12);
		sb.tutorialMain = tut;
		ts.hint01 = Hint(tut, "Hint01", "tut_hint_bug", ts, "ActivateHint02");
		ts.hint02 = Hint(tut, "Hint02", "tut_hint_start", ts, "ActivateHint03");
		ts.hint03 = Hint(tut, "Hint03", "tut_hint_watch", ts, "DeactivateHint03");
		ts.playBlocker = Off(Spr("PlayBlocker", tut, -560, 0, "tut_blocker", 9));
		Spr("StartTUT", tut, 450, -280, "tut_arrow_start", 9);
		TutorialCollideAndOpen open = Obj("TutorialCollide", tut, X(1), Y(1)).AddComponent<TutorialCollideAndOpen>();
		open.collideName = "Cloud(Clone)";
		open.openAfterCollide = Off(Spr("Hint04", tut, 0, 250, "tut_hint_well_done", 9));
		open.closeAfterCollide = ts.playBlocker;
	}

	// Level 2: the science bug's lines, then a hint to drag the tutorial water module; dropping it lays the next hint.
	static void Tutorial2()
	{
		GameObject tut = Obj("Tutorial", level);
		GameObject bug = Spr("ScienceBug", tut, -400, -250, "tut_science_bug", 10);
		Box(bug, 200, 200);
		Level02ScienceBug sb = bug.AddComponent<Level02ScienceBug>();
		Click(bug, sb, "TextClicked");
		Scale(bug, 0.12f, new Vector3(1, 0, 1), Vector3.one);
		sb.mentorText = new string[] { "fire! our forest burns", "take water from the side bar", "and lay it in the cloud's way" };
		sb.sSprite = Spr("ScienceBubble", bug, 250, 100, "tut_bubble", 11);
		Scale(sb.sSprite, 0.12f, new Vector3(1, 0, 1), Vector3.one);
		sb.sText = Label("ScienceText", sb.sSprite, 0, 0, "", 12);
		sb.hintAfterScienceBug = Off(Spr("Hint01", tut, X(1), Y(1) + 100, "tut_hint_drag_here", 9));
		GameObject hint2 = Spr("Hint02", null, 0, 0, "tut_hint_press_start", 9);
		Box(hint2, 200, 100);
		Click(hint2, hint2.AddComponent<TutorialScript>(), "DeactivateHint02_TUT02");
		EngineHost.MakePrefab(hint2);
		GameObject water = Prefabs.Module<Level02DragDrop>("ModuleElements", "module_water", "SwitchElements");
		Level02DragDrop drag = water.GetComponent<Level02DragDrop>();
		drag.hint02 = hint2;
		level.AddComponent<Lev02SceneScriptTut>().tutWaterModule = water;
	}

	static GameObject Hint(GameObject parent, string name, string sprite, TutorialScript ts, string next)
	{
		GameObject h = Off(Spr(name, parent, 0, 250, sprite, 9));
		Box(h, 400, 150);
		Click(h, ts, next);
		return h;
	}
}
