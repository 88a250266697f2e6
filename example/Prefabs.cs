// The main scene's prefabs: the side-bar modules, the cloud, the help cloud and the particles.
using UnityEngine;
using static Build;

public static class Prefabs
{
	public static GameObject cloudExplosion, bugDeath, pickup, place;

	public static void Make(SceneHandlerScript h)
	{
		place = Particle("p_Place");
		bugDeath = Particle("p_BugDeath");
		pickup = Particle("p_Pickup");
		GameObject water = Particle("p_Water"), charge = Particle("p_Charge"), death = Particle("p_CloudDeath");

		// Each ModuleElements prefab is named alike: the scripts tell them apart by sprite.
		h.lightningModule = Module<DragDropModule>("ModuleElements", "module_lightning", "SwitchElements");
		h.fireModule = Module<DragDropModule>("ModuleElements", "module_fire", "SwitchElements");
		h.waterModule = Module<DragDropModule>("ModuleElements", "module_water", "SwitchElements");
		h.directionModule = Module<DragDropModule>("ModuleMove", "module_direction", "RotateModule");
		h.cloneModule = Module<DragDropModule>("ModuleClone", "module_clone", "RotateModule");
		Spr("TimerSprite", h.cloneModule, 0, 0, "module_clone_timer", 4).GetComponent<UISprite>().fillAmount = 0;
		h.teleportModule = Module<DragDropModule>("ModuleTeleportIn", "module_teleport_in", "RotateModule");
		Obj("endLaser", h.teleportModule);
		GameObject tOut = Module<DragDropModule>("ModuleTeleportOut", "module_teleport_out", "RotateModule");
		tOut.tag = "Module";
		tOut.GetComponent<DragDropModule>().cloneOnDrag = false;
		Obj("startLaser", tOut).AddComponent<LineWave>();
		h.teleportModule.GetComponent<DragDropModule>().prefab = tOut;

		GameObject cloud = h.player = Spr("Cloud", null, 0, 0, "cloud_player", 6);
		cloud.tag = "Player";
		Box(cloud, 50, 50, true);
		PlayerBehavior p = cloud.AddComponent<PlayerBehavior>();
		p.deathParticle = death;
		p.fireParticle = water;
		p.chargeParticle = charge;
		Box(Obj("HarmsBug", cloud, 0, 0, "HarmsBug"), 50, 50, true);
		EngineHost.MakePrefab(cloud);
		h.startButton.GetComponent<GUI_Ingame>().player = cloud;

		h.helpCloud = Spr("HelpCloud", null, 0, 0, "cloud_help", 8);
		Obj("trail", h.helpCloud).AddComponent<ParticleSystem>();
		EngineHost.MakePrefab(h.helpCloud);
	}

	// A module as it lies on the side bar: dragging takes a copy while its count lasts; a tap sets a placed copy.
	public static GameObject Module<T>(string name, string sprite, string tap) where T : UIDragDropItem
	{
		GameObject m = Spr(name, null, 0, 0, sprite, 3);
		m.tag = "ModuleOnStart";
		Box(m, 101, 101);
		ModuleScript ms = m.AddComponent<ModuleScript>();
		m.AddComponent<T>().cloneOnDrag = true;
		DragDropModule d = m.GetComponent<DragDropModule>();
		if (d != null) d.placeEffect = place;
		Click(m, ms, tap);
		Label("ModuleCount", m, 40, -40, "0");
		EngineHost.MakePrefab(m);
		return m;
	}
}
