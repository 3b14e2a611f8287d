using UnityEngine;


/// <summary>
/// The level is taken to span 0 to LevelWidth and 0 to LevelHeight; a unit-sized mesh with a
/// centred pivot then covers it exactly.
/// </summary>
public class FillLevel : MonoBehaviour
{
	//Called at beginning
	void Start()
	{
		// set position to the middle of the level
		transform.position = new Vector3(LevelController.instance.LevelWidth * 0.500f, LevelController.instance.LevelHeight * 0.500f, 0.000f);

		// calculate the scale with level width and height
		transform.localScale = new Vector3(LevelController.instance.LevelWidth, LevelController.instance.LevelHeight, 1.000f);
	}
}
