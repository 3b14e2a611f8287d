using UnityEngine;


public class MakeObjectPersistent : MonoBehaviour
{
	/// <summary>
	/// Being static, this slot survives scene loads, so only the first object to wake keeps it.
	/// </summary>
	static GameObject instance;			// our instance



	//Called when script is being loaded
	void Awake()
	{
		// if our instance is null, set our objects instance to the instance
		if(instance == null)
		{
			instance = gameObject;
		}
		// otherwise, destroy our object
		else
		{
			Destroy(gameObject);
		}

		// tell unity to not destroy our object
		DontDestroyOnLoad(gameObject);
	}
}
