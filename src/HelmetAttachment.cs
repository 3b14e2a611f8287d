/*
 * Gives an enemy a randomly chosen helmet sprite. When the helmet is knocked off, it becomes a
 * loose physics body whose collider matches that variant.
 */
using System;
using UnityEngine;

public class HelmetAttachment : EnemyAttachment
{
	[Serializable]
	public class Helmet
	{
		public Sprite sprite;
		public Vector2 colliderCenter;
		public float colliderRadius;
	}

    [SerializeField] private Helmet[] helmets;

    private int random;
    [SerializeField] private Enemy attachedEnemy;

    private void Start()
    {
        // Integer Random.Range excludes the upper bound, so the index lies in 0..Length-1; an
        // empty helmets array makes the indexing below throw.
        random = UnityEngine.Random.Range(0, helmets.Length);
        var sprite = GetComponent<SpriteRenderer>();
        sprite.sprite = helmets[random].sprite;
    }

    public override void Remove(Vector2 burstVelocity)
    {
		// This runs before the triggered check, so a heavy enemy is stopped and its attack state
		// is reset on every call, not only the first.
		if(attachedEnemy.enemyType == EnemyType.HEAVY)
		{
			attachedEnemy.myAttack.raycastShouldI = false;
			attachedEnemy.myAttack.SetAttackStateWithHelmet(attachedEnemy.myAttack.GetCurrentAttackState());
			attachedEnemy.myMovement.SetMoveState(EnemyMovement.MoveState.NONE);
			attachedEnemy.myMovement.SetMoveSpeed(0);
			attachedEnemy.myMovement.SetHelmetIsGoneTrue();
		}
		
        if (triggered) return;

        gameObject.transform.parent = null;
        var collider = gameObject.AddComponent<CircleCollider2D>();
        collider.radius = helmets[random].colliderRadius;
        collider.center = helmets[random].colliderCenter;
        gameObject.AddComponent<Rigidbody2D>();
        gameObject.rigidbody2D.mass = 1.5f;
        gameObject.rigidbody2D.drag = 1f;
        gameObject.rigidbody2D.isKinematic = false;
        // Pushes opposite to burstVelocity: (2, 1) becomes a force of (-100, -50).
        gameObject.rigidbody2D.AddForce(burstVelocity * -50f);
        target.renderer.enabled = true;
        triggered = true;

        // Sets the detached helmet's x scale to -1 when the root is flipped on x and to 1
        // otherwise; both cases take the inverse of target's rotation.
        if (transform.root.localScale.x < 0)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
            transform.rotation = Quaternion.Inverse(target.rotation);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
            transform.rotation = Quaternion.Inverse(target.rotation);
        }
    }
}
