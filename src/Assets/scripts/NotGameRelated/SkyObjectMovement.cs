//This script is for the balloons,plane and birds 
using UnityEngine;

/// <summary>
/// Moves its object by xSpeed and ySpeed units per second along its own axes, so a spawn tilt bends
/// the path, and destroys the object once it leaves the area around the level.
/// </summary>
public class SkyObjectMovement : MonoBehaviour {
	
	public float xSpeed;
	public float ySpeed;
	Transform myTransform;
	
	void Start () {
		myTransform = this.transform;	
	} 

	void Update () {
		myTransform.Translate(new Vector3(xSpeed*Time.deltaTime, ySpeed*Time.deltaTime, 0));
		
		if(myTransform.position.x < -50 || myTransform.position.x > LevelController.instance.LevelWidth*2 || myTransform.position.y < -50 || myTransform.position.y > LevelController.instance.LevelHeight*2) {
			Destroy(gameObject);
		}
	}
}
