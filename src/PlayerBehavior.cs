// The game's cloud: moves cell by cell, takes what the modules give it, dies off the grid.
using UnityEngine;

/// <summary>
/// Own movement runs in Update toward nextPosition; OnTriggerEnter retargets it at modules, and Die
/// hands the stopped cloud to SceneHandlerScript.
/// </summary>
public class PlayerBehavior : MonoBehaviour {

	public GameObject deathParticle;
	public GameObject fireParticle;
	public GameObject chargeParticle;
	public float speed = 200f;

	// Serialized so that clones and teleported copies keep them.
	[SerializeField] string playerStance = "normal";
	[SerializeField] float speedBoost = 1f;

	private GameObject sH;
	/// <summary>
	/// At 0, as before StartMoving, Update moves nothing and OnTriggerEnter ignores every contact.
	/// </summary>
	private float playerSpeed;
	private Vector3 direction;
	private Vector3 nextPosition;
	private bool allowTeleport = true;

	void Awake () {
		sH = GameObject.Find ("SceneHandler");
	}

	public void StartMoving (Vector3 dir) {
		// Axis snaps each component to 100, -100 or 0 and drops z, but SetNextPosition takes dir
		// raw: (100, 0.5, 3) gives direction (100, 0, 0) yet targets position + (100, 0.5, 3).
		direction = Cell (dir);
		SetNextPosition (dir);
		playerSpeed = speed;
	}

	public void StartCloneMoving (Vector3 dir) {
		StartMoving (dir);
	}

	public void SetNextPosition (Vector3 dir) {
		nextPosition = transform.localPosition + dir;
	}

	public void SetPlayerSpeed (float s) {
		playerSpeed = s;
	}

	public void SetAllowTeleport (bool t) {
		allowTeleport = t;
	}

	public string GetPlayerStance () {
		return playerStance;
	}

	public void SetBacktoNormal () {
		playerStance = "normal";
	}

	public GameObject GetFireParticle () {
		return fireParticle;
	}

	public GameObject GetChargeIt () {
		return chargeParticle;
	}

	// A step always ends on its target, even if the frame had time left, so every cell centre is seen by the physics.
	void Update () {
		// Speed 200, boost 1 and a 0.02 s frame give a step of 4, so a 100-unit cell takes 25
		// frames.
		float step = playerSpeed * speedBoost * Time.deltaTime;
		if (step <= 0) {
			return;
		}
		Vector3 way = nextPosition - transform.localPosition;
		if (way.magnitude > step) {
			transform.localPosition += way.normalized * step;
			return;
		}
		transform.localPosition = nextPosition;
		// The grid is checked only on arrival, so the cloud dies at the first cell centre with no
		// module in Near's range.
		if (!OnGrid ()) {
			Die ();
			return;
		}
		nextPosition = transform.localPosition + direction;
	}

	bool OnGrid () {
		GameObject[] modules = GameObject.FindGameObjectsWithTag ("Module");
		foreach (GameObject m in modules) {
			if (Near (m.transform.localPosition, transform.localPosition)) {
				return true;
			}
		}
		return false;
	}

	void Die () {
		// Speed 0 makes Update and OnTriggerEnter inert; unlike DieSilent, the object is kept and
		// passed to CheckAutoReset.
		playerSpeed = 0;
		if (deathParticle != null) {
			GameObject p = NGUITools.AddChild (transform.parent.gameObject, deathParticle);
			p.transform.localPosition = transform.localPosition;
		}
		sH.GetComponent<SceneHandlerScript> ().CheckAutoReset (gameObject);
		sH.GetComponent<AudioHandlerScript> ().PlayCloudDie ();
	}

	public void DieSilent () {
		playerSpeed = 0;
		gameObject.SetActive (false);
		Destroy (gameObject);
	}

	void OnTriggerEnter (Collider other) {
		GameObject o = other.gameObject;
		if (!o.activeInHierarchy || playerSpeed <= 0) {
			return;
		}
		if (o.tag == "Collectable") {
			if (o.transform.parent != null && o.transform.parent.GetComponent<CollectableScript> ()) {
				o.transform.parent.GetComponent<CollectableScript> ().StartCollecting ();
				sH.GetComponent<SceneHandlerScript> ().CollectIt ();
			}
			return;
		}
		ModuleScript m = o.GetComponent<ModuleScript> ();
		if (o.tag != "Module" || m == null) {
			return;
		}
		// Only the module this step leads to (or stands on) counts, not a neighbour brushed on a diagonal.
		Vector3 mPos = o.transform.localPosition;
		bool onIt = Near (mPos, transform.localPosition);
		if (!onIt && !Near (mPos, nextPosition)) {
			return;
		}
		if (m.GetAnsteuerbar ()) {
			direction = m.GetDirection ();
			// On the module, the target restarts from its centre; when approaching it, Update adds
			// the new direction on arrival.
			if (onIt) {
				nextPosition = mPos + direction;
			}
		}
		if (o.name.StartsWith ("ModuleElements")) {
			playerStance = m.GetStance ();
		}
		if (o.name.StartsWith ("ModuleSpeed")) {
			speedBoost = m.GetSpeedBoost ();
		}
		// The module is spent before copying, so the copy, which starts on its centre, can't set
		// off a second clone.
		if (m.GetCloneModule () && m.GetAllowCloning ()) {
			m.SetAllowCloning (false);
			o.GetComponent<BoxCollider> ().enabled = false;
			GameObject c = NGUITools.AddChild (transform.parent.gameObject, gameObject);
			c.name = name;
			c.transform.localPosition = mPos;
			c.GetComponent<PlayerBehavior> ().StartCloneMoving (m.GetDirection ());
		}
		if (o.name.StartsWith ("ModuleTeleportIn") && allowTeleport && m.GetTeleportDestination () != null) {
			SceneHandlerScript s = sH.GetComponent<SceneHandlerScript> ();
			s.StartCoroutine (s.TeleportCloud (gameObject, o, playerSpeed));
		}
	}

	bool Near (Vector3 a, Vector3 b) {
		// Both x and y must differ by strictly less than 1, and z is ignored: (100, 0) is near
		// (100.5, -0.9) but not (101, 0).
		return Mathf.Abs (a.x - b.x) < 1f && Mathf.Abs (a.y - b.y) < 1f;
	}

	Vector3 Cell (Vector3 d) {
		return new Vector3 (Axis (d.x), Axis (d.y), 0f);
	}

	float Axis (float v) {
		// Exactly 1 or -1 gives 0, so a unit input such as (1, 0, 0) yields no direction.
		return v > 1f ? 100f : (v < -1f ? -100f : 0f);
	}
}
