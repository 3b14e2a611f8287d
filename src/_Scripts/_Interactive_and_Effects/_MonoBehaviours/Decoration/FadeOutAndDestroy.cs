using UnityEngine;


/// <summary>
/// Alpha drops by fadeSpeed per second from its starting value; for example, starting at 1 with a
/// speed of 0.5 takes about 2 s. At a speed of 0 nothing is ever destroyed.
/// </summary>
public class FadeOutAndDestroy : MonoBehaviour
{
	SpriteRenderer spriteRenderer;						// our spriteRenderer

	Color tempColor;									// the color of our spriteRenderer that will be changed later in the script

	/// <summary>
	/// With this set, the object needs a parent, since the parent is what gets destroyed.
	/// </summary>
	[SerializeField]									// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	bool destroyParent;									// do we want to destory our parent?

	[SerializeField]									// if you don't want to make this variable public but you still want to be able to set it in the editor, add this tag to it
	[Range(0.000f, 3.000f)]								// Gives you a slider to set the value with. ( between Begin and End value)
	float fadeSpeed = 1.000f;							// the speed we are going to fade out with



	//Called at beginning
	void Start()
	{
		// Get sprite renderer component 
		spriteRenderer = GetComponent<SpriteRenderer>();

		// get sprite renderers color
		tempColor = spriteRenderer.color;
	}


	//Called every frame
	void Update()
	{
		// calculate the fade
		float fadeValue = Time.deltaTime * fadeSpeed;

		// if alpha of tempColor is bigger then 0 then ...
		if(tempColor.a > 0.000f)
		{
			// lower the alpha by our fadeValue
			tempColor.a -= fadeValue;

			// set the color of the sprite renderer to our changed color
			spriteRenderer.color = tempColor;
		}

		// check if we want to destroy our parent object
		else if(destroyParent)
		{
			// destroy our parent object
			Destroy(transform.parent.gameObject);
		}

		// otherwise...
		else
		{
			// destroy our gameobject
			Destroy(gameObject);
		}
	}
}
