/*
 * Slides top and bottom GUITexture bars in or out. MoveIn activates the bars and MoveOut retracts
 * them, and each call is ignored while a move is running. Update advances the timer at four times
 * SoccerUtilities.iDT and eases the bar height along a cosine curve. The move stops once the
 * timer's magnitude passes 2, and the bars are hidden only after a move out.
 */
using UnityEngine;

public class LetterBox : MonoBehaviour
{
	
	private GUITexture topLetterbox, bottomLetterbox;
	private float startHeight;
	private float timer;
	
	public static LetterBox Instance {get; private set;}
	
	[SerializeField]
	private bool moveIn;
	[SerializeField]
	private bool moving;
	
	private float targetHeight = 64;
	
	private void Awake()
	{
		Instance = this;
	}
	
	
	private void Start()
	{
		bottomLetterbox = transform.FindChild("BottomLetterbox").guiTexture;
		topLetterbox = transform.FindChild("TopLetterbox").guiTexture;
		// The target is a ninth of the screen height, for example 120 pixels on a 1080-pixel
		// screen.
		targetHeight = Screen.height/9f;
	}
	
	private void Update()
	{
		if(!moving)
			return;
		
		// Moving in drives the timer negative, but smooth uses cos(t * π), which is symmetric in
		// t, so only the magnitude of the timer matters.
		timer += moveIn? SoccerUtilities.iDT * -4 : SoccerUtilities.iDT*4;
		if(Mathf.Abs(timer) > 2)
		{
			moving = false;
			timer = 0;
			
			if(!moveIn)
			{
				bottomLetterbox.gameObject.SetActive(false);
				topLetterbox.gameObject.SetActive(false);
			}
			return;
		}
		
		
		float currentHeight = smooth(startHeight, targetHeight, Mathf.Min(moveIn? timer/2 : 1 - timer/2,1));

		Rect rect = new Rect(0,0,0,currentHeight);

		bottomLetterbox.pixelInset = rect;
		// The top bar reuses the same rect with a negated height, so it grows in the opposite
		// direction from the bottom bar.
		rect.height*=-1;
		topLetterbox.pixelInset = rect;
		
	}
	
	private float smooth(float from, float to, float t)
	{
		// Maps t onto an S-curve, where t = 0 gives from, 0.5 gives halfway and 1 gives to.
		return Mathf.Lerp(from, to, 1.0f - (Mathf.Cos(t*Mathf.PI) + 1.0f) * 0.5f);
	}
	
	public void MoveIn()
	{
		if(moving)
			return;
		
		moving = true;
		moveIn = true;
		bottomLetterbox.gameObject.SetActive(true);
		topLetterbox.gameObject.SetActive(true);
	}
	
	public void MoveOut()
	{
		if(moving)
			return;
		
		moving = true;
		moveIn = false;
	}
}
