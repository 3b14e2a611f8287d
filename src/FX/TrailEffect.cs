/*
 * Fades a trail's tint alpha with the parent rigidbody's speed on each physics step, and turns a
 * child particle system's emission on only above speedThreshold. When the alpha falls under 0.01,
 * the trail time is set to -1 and restored 0.01 seconds later through ResetTrail.
 */
using UnityEngine;

[RequireComponent(typeof(TrailRenderer))]
public class TrailEffect : MonoBehaviour
{
    [SerializeField]
    private float speedThreshold;

    private float smoothness;
    private float targetAlpha;
    private float tempTime;

    private Color trailColor = Color.white;

    private TrailRenderer trailRenderer;
    private ParticleSystem particles;

    private void Awake()
    {
        smoothness = 1;
        trailRenderer = GetComponent<TrailRenderer>();
        trailRenderer.enabled = true;
        tempTime = trailRenderer.time;

        // Expects the particle system on the first child; GetChild(0) requires at least one child.
        particles = transform.GetChild(0).particleSystem;
    }

    private void FixedUpdate()
    {
        if(particles != null)
        {
            if (transform.parent.rigidbody2D.velocity.magnitude > speedThreshold)
            {
                particles.emissionRate = 50;
            }
            else
            {
                particles.emissionRate = 0;
            }
        }

        targetAlpha = SoccerUtilities.MapValueRange(transform.parent.rigidbody2D.velocity.magnitude, 0, 1, speedThreshold, speedThreshold + 10,true) * 2;
        if (targetAlpha > trailColor.a)
        {
            // A smaller factor makes the alpha rise slowly, while 8 makes it fall quickly.
            smoothness = 1f;
        }
        else
        {
            smoothness = 8f;
        }

        if (trailColor.a < 0.01f)
        {
            trailRenderer.time = -1;
            Invoke("ResetTrail", 0.01f);
        }
        // Delta time is capped at 0.02, so each step moves the alpha at most 2 percent of the gap
        // when rising and 16 percent when falling.
        trailColor.a = Mathf.Lerp(trailColor.a, targetAlpha, Mathf.Clamp(SoccerUtilities.DT(), 0, 0.02f) * smoothness);
        renderer.material.SetColor("_TintColor", trailColor);
    }

    private void ResetTrail()
    {
        // Restores the trail length saved in Awake.
        trailRenderer.time = tempTime;
    }
}
