/*
 * Reacts to 2D collisions above a minimum relative speed by playing a random impact clip whose
 * volume scales with speed. Above impactThreshold it also spawns the prefab at the first contact
 * point. The configured ImpactType decides which tags and which side produce an effect: grass
 * reacts to upward normals on borders or tiles, shockwave to upward normals on borders, and stone
 * to any non-upward normal on tiles.
 */
using UnityEngine;

public class ImpactFX : MonoBehaviour 
{
	private const float MIN_SOUND_MAGNITUDE = 0.4f;

	
	public enum Direction
	{
		TOP, 
		BOTTOM,
		LEFT,
		RIGHT
	}
	
	public enum ImpactType
	{
		GRASS,
		SHOCKWAVE,
		STONE
	}
		
	[SerializeField]
	private AudioClip[] impactSounds;
	
	[SerializeField]
	private GameObject prefab;
	
	[SerializeField]
	private ImpactType type;
	
	[SerializeField]
	private float impactThreshold = 7;
	
	
	/// <summary>
	/// Checks only the sign of one component of the normal: TOP needs y &gt; 0, BOTTOM y &lt; 0,
	/// LEFT x &gt; 0 and RIGHT x &lt; 0. A zero in the tested component matches no direction.
	/// </summary>
	private bool CheckNormal(Vector2 normal, Direction direction)
	{
		switch(direction)
		{
			case Direction.TOP:
				return normal.y > 0 ? true : false;
			case Direction.BOTTOM:
				return normal.y < 0 ? true : false;
			case Direction.LEFT:
				return normal.x > 0 ? true : false;
			case Direction.RIGHT:
				return normal.x < 0 ? true : false;
				
				
		}
		return false;
	}
	
	
	
	private void OnCollisionEnter2D(Collision2D col)
	{
		if(col.relativeVelocity.magnitude < MIN_SOUND_MAGNITUDE)
			return;
			
		if(impactSounds.Length > 0)
		{
			// The volume is a tenth of the relative speed, capped at 1. For example, a speed of 4
			// plays at 0.4, and a speed of 10 or more plays at full volume.
			Audio.PlaySound(SoccerUtilities.GetRandomClipFromArray(impactSounds),Mathf.Clamp(col.relativeVelocity.magnitude*0.1f,0,1), true);
	    }
		if(col.relativeVelocity.magnitude >= impactThreshold)
		{
			switch(type)
			{
				case ImpactType.GRASS:
					if(col.gameObject.CompareTag("Border") || col.gameObject.CompareTag("Tile"))
					{
						if(CheckNormal(col.contacts[0].normal, Direction.TOP))
						{
								GameObject inst = Instantiate(prefab, col.contacts[0].point, Quaternion.Euler(-90, 0,0)) as GameObject;
								if(inst.particleSystem != null)
								{
									// Maps the impact speed from 0..7 onto a particle start speed
									// of 0..30, so a speed of 7 gives 30. Exactly seven particles
									// are then emitted.
									inst.particleSystem.startSpeed = SoccerUtilities.MapValueRange(col.relativeVelocity.magnitude, 0, 7, 0, 30);
									inst.particleSystem.Emit(7);
							}
						}
					}
					break;
				case ImpactType.SHOCKWAVE:
					if(col.gameObject.CompareTag("Border"))
					{
						if(CheckNormal(col.contacts[0].normal, Direction.TOP))
	                    {
									// Shockwaves also need a relative vertical speed of at least
									// 5. This check returns from the whole handler instead of
									// breaking out of the switch.
									if(col.relativeVelocity.y < 5)
										return;
									Instantiate(prefab, col.contacts[0].point, Quaternion.Euler(-90, 0,0));
								
						}
					}
					break;
				case ImpactType.STONE:
					if(col.gameObject.CompareTag("Tile"))
					{
						// Stone reacts to side and underside contacts, meaning any normal whose y
						// is not positive.
						if(!CheckNormal(col.contacts[0].normal, Direction.TOP))
	                    {
							GameObject inst = Instantiate(prefab, col.contacts[0].point, Quaternion.Euler(-90, 0,0)) as GameObject;
							if(inst.particleSystem != null)
							{
								inst.particleSystem.startSpeed = SoccerUtilities.MapValueRange(col.relativeVelocity.magnitude, 0, 7, 0, 30);
								inst.particleSystem.Emit(7);
							}
						}
					}
					break;
			}
		}
	}
}
