/*
 * Picks one random value between minScale and maxScale in Start and applies it to all three local
 * scale axes.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour 
{
	[SerializeField]
	private float minScale;
	
	[SerializeField]
	private float maxScale;
	
	private void Start()
	{
		float scale = Random.Range(minScale, maxScale);
		transform.localScale = new Vector3(scale, scale, scale);
	}
}
