/*
 * Advances the particle system by real elapsed time, so it keeps animating when Time.timeScale is
 * 0.
 */
using UnityEngine;

public class ParticleAnimator : MonoBehaviour
{

    private double lastTime;
    private ParticleSystem particle;

    void Awake ()
    {
        particle = GetComponent<ParticleSystem> ();
    }

    void Start ()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    void Update ()
    {
        // The gap is measured in unscaled seconds, for example about 0.016 at 60 fps.
        float dt = Time.realtimeSinceStartup - (float)lastTime;
        // Simulates children too without restarting, and adds dt to the current state.
        particle.Simulate (dt, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
