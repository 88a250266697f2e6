/*
 * On wake, gives this object's renderer, or its particle system's renderer, a private copy of its
 * material with the chosen render queue, and destroys that copy when the object is destroyed.
 */
using UnityEngine; 

public class SetRenderQueue : MonoBehaviour {
	public int renderQueue = 3000;

	Material mMat;

	void Awake () 
	{
		// An object named p_EnergyDoor uses queue 3007 whatever the inspector value is.
		if(gameObject.name == "p_EnergyDoor"){
			renderQueue = 3007;
		}
		
		Renderer ren = renderer;
		if (ren == null){
			ParticleSystem ps = GetComponent<ParticleSystem>();
			if (ps != null) ren = ps.renderer;
		}

		if (ren != null)
		{
			// Copying the shared material means the queue change affects only this renderer.
			mMat = new Material(ren.sharedMaterial);
			mMat.renderQueue = renderQueue;
			ren.material = mMat;
		}
	}
	
	void OnDestroy () 
	{
		if (mMat != null) Destroy(mMat);
	}
}
