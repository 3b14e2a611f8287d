using UnityEngine;


public class LevelSelection : MonoBehaviour
{
	[SerializeField]					// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	GameObject levelButtonPrefab;		// the button prefab for the levels



	/// <summary>
	/// called at beginning
	/// </summary>
	void Start() 
	{		
	}

	
	/// <summary>
	/// called every frame
	/// </summary>
	void Update() 
	{
	}
}
