/*
 * Starts a reference point at the position of the object named Goal. Each frame it moves that
 * point's X to the main camera's X and advances a timer.
 */
using UnityEngine;

public class Confetti : MonoBehaviour 
{
	[SerializeField]
	[Range(0, 20)]
	private float speed;
	
	private float timer;
	
	private Vector3 startPosition;
	
	private void Start()
	{
		startPosition = GameObject.Find("Goal").transform.position;
	}
	private void Update()
	{
		timer += Time.deltaTime;
		startPosition.x = Camera.main.transform.position.x;
	}
}
