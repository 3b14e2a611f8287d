using UnityEngine;


public class IntervalInstantiate : MonoBehaviour
{
	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	GameObject prefab;					// game object to be instantiated

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	[Range(0.000f, 5.000f)]				// Gives you a slider to set the value with. ( between Begin and End value)
	float delay;						// start delay

	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	[Range(0.000f, 5.000f)]				// Gives you a slider to set the value with. ( between Begin and End value)
	float Interval;						// interval time (how often will the gameobject be instantiated)



	/// <summary>
	/// called at beginning
	/// </summary>
	void Start()
	{		
		// The first spawn comes after the delay plus 0–2 s. The repeat period is (Interval + 0–1
		// s) × 1.5 and is picked once; for example, an Interval of 2 gives 3 to 4.5 s.
		InvokeRepeating("InstantiateObject", delay + Random.Range(0.000f, 2.000f), (Interval + Random.Range(0.000f, 1.000f)) * 1.500f);
	}

	/// <summary>
	/// instantiates the object delayed by interval
	/// </summary>
	void InstantiateObject()
	{
		GameObject Clone = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
		// Clones are parented here, so they move with this object and are destroyed with it.
		Clone.transform.parent = transform;
	}
}
