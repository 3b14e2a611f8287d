/*
 * Raises angular drag while the stone moves slowly so it stops rolling. It also records each
 * frame's velocity and rotation so SetValuesForCol can restore them after a collision.
 */
using UnityEngine;

public class Stone : MonoBehaviour
{
	private float defaultAngularDrag;

	private Vector2 beforeColVelocity;

	private float beforeColRotation;

	private float slowdownThreshold = 1.5f;

	private void Start()
	{
		this.defaultAngularDrag = base.rigidbody2D.angularDrag;
	}

	private void Update()
	{
		if (base.rigidbody2D.velocity.magnitude < this.slowdownThreshold && base.rigidbody2D.velocity.magnitude != 0f)
		{
			// At speed 0.75 with default drag 1, drag becomes 1.5/0.75 × 2.3 = 4.6, capped at 500;
			// zero speed is excluded to avoid dividing by zero.
			base.rigidbody2D.angularDrag = Mathf.Min(this.slowdownThreshold / base.rigidbody2D.velocity.magnitude * 2.3f * this.defaultAngularDrag, 500f);
		}
		else
		{
			base.rigidbody2D.angularDrag = this.defaultAngularDrag;
		}
		this.beforeColVelocity = base.rigidbody2D.velocity;
		this.beforeColRotation = base.rigidbody2D.rotation;
	}

	public void SetValuesForCol()
	{
		base.rigidbody2D.velocity = this.beforeColVelocity;
		base.rigidbody2D.rotation = this.beforeColRotation;
	}
}
