using UnityEngine;

public class EmitParticleOnCollision2D : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D col)
	{
		if(this.particleSystem == null)
			return;
		
		// Only impacts with a relative speed above 1 emit particles, 20 per impact.
		if(col.relativeVelocity.magnitude > 1.0f)
        {
            DebugTORDALOR.Log("COLLISION");
			this.particleSystem.Emit(20);
        }
	}
}
