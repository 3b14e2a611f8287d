/*
 * Bobs an object vertically and rocks its Z rotation around the rest pose captured in Start, with
 * both driven by one timer. It animates only while a renderer on the object is visible to a
 * camera, unless alwaysAnimate is set. It runs in either Update or LateUpdate, and advances on
 * SoccerUtilities.iDT instead of DT() when timeScaleIndependent is set.
 */
using UnityEngine;

public class TransformAnimation : MonoBehaviour 
{
	[SerializeField]
	[Range(0, 10)]
	private float rotationAmplitude;
	
	[SerializeField]
	[Range(0, 20)]
	private float rotationSpeed;
	
	[Range(0, 0.1f)]
	[SerializeField]
	private float amplitude;
	
	[SerializeField]
	[Range(0, 20)]
	private float speed;
	
	[SerializeField]
	private bool alwaysAnimate;
	
	
	[SerializeField]
	private bool useLateUpdate;
	[SerializeField]
	private bool timeScaleIndependent;
	
	private bool visible;
	private float startRotation;
	private Vector3 startPosition;
	private float timer;
	private Transform tempTransform;
	
	private void Start()
	{
		tempTransform = transform;
		startRotation = tempTransform.localEulerAngles.z;
		startPosition = tempTransform.localPosition;
		//Add a wee bit of random to make all these not look exactly equal!
		timer = Random.value;
	}
	
	private void Update()
	{
		if(!useLateUpdate)
			UpdateTransform();
	}
	
	/// <summary>
	/// LateUpdate runs after every Update, so a pose written here overrides changes made earlier in
	/// the same frame.
	/// </summary>
	private void LateUpdate()
	{
		if(useLateUpdate)
			UpdateTransform();
	}
	
	private void UpdateTransform()
	{
		if(visible || alwaysAnimate)
		{
			if(timeScaleIndependent)
				timer += SoccerUtilities.iDT;
			else
				timer += SoccerUtilities.DT();
			tempTransform.localPosition = startPosition + Vector3.up*Mathf.Sin(timer*speed)*amplitude;
			// rotationAmplitude is multiplied by π, so a setting of 10 swings about ±31.4 degrees.
			tempTransform.localRotation = Quaternion.Euler(0,0,startRotation + rotationAmplitude * Mathf.PI * Mathf.Sin(timer*rotationSpeed));
		}
	}
	
	/// <summary>
	/// OnBecameVisible and OnBecameInvisible are only sent when a Renderer is on this object.
	/// </summary>
	private void OnBecameVisible()
	{
		visible = true;
	}
	
	private void OnBecameInvisible()
	{
		visible = false;
	}
}
