/*
 * Plain ball that uses the shared setup and launches through baseShoot unchanged.
 */
using UnityEngine;

public class NormalBall : BallBase
{

	protected new void Start()
	{
        base.Start();
	}

	public override void Shoot(Vector3 ShootTargetPosition)
	{
        base.baseShoot(ShootTargetPosition);
    }
}
