/*
 * Builds a platform from its Left, Right and Middle children, cloning the middle piece until there
 * are size segments, and adds a box collider that fits the result. On player platforms that
 * collider is disabled, and shoot-through enemy platforms move to layer 31. Non-enemy platforms
 * fade to half alpha after a press made in the drag-waiting state. They fade back to full alpha on
 * release: SetFadeEnabled sets the target and Update steps toward it.
 */
using UnityEngine;

namespace TORDALOR
{
	/// <summary>
	/// A platform built from a left end, a right end and a repeated middle piece.
	/// </summary>
	public class Platform : MonoBehaviour
	{
		/// <summary>
		/// Determines, if the platform is a player platform or an enemy platform
		/// </summary>
		public enum PlatformType {
			PLAYER,
			ENEMY,
			ENEMY_SHOOT_THROUGH
		};
		
		[SerializeField]
		private PlatformType myPlatformType;

	    [SerializeField]
	    private Sprite[] replacementSprites;

		[SerializeField, Range(2, 10)]
		private int size = 3;
		private GameObject leftEnd;
		private GameObject rightEnd;
		private GameObject middlePart;

		private SpriteRenderer[] myRenderer;
		private bool fadeEnabled;

		private float targetFade = 1.0f;

		private Vector3 startPosition;

		private Color tempColor = Color.white;

		void Awake ()
		{
			leftEnd = transform.FindChild("Left").gameObject;
			rightEnd = transform.FindChild("Right").gameObject;
			middlePart = transform.FindChild("Middle").gameObject;

		    // Exactly three sprites are needed: index 0 for the left end, 1 for every middle piece
		    // and 2 for the right end. ENEMY platforms keep their own sprites.
		    if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
		    {
                leftEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[0];
                rightEnd.GetComponent<SpriteRenderer>().sprite = replacementSprites[2];
		    }

			startPosition = transform.position;

			// The size count includes both ends. Example: size 5 with a middle width of 1 gives 3,
			// so each end's centre sits 1.5 plus half its own width from the platform centre.
			float MiddlePartsWidth = (size -2) * middlePart.renderer.bounds.size.x;
			leftEnd.transform.position = new Vector2(startPosition.x - MiddlePartsWidth * 0.5f - leftEnd.renderer.bounds.size.x * 0.5f, startPosition.y);
			rightEnd.transform.position = new Vector2(startPosition.x + MiddlePartsWidth  * 0.5f + rightEnd.renderer.bounds.size.x * 0.5f, startPosition.y);
		
			//create Middle
			if(size == 2){
				middlePart.SetActive(false);	
			}else if(size >= 3){
				// The original middle piece becomes the leftmost segment. With size 5 it lands at
				// centre - 1, and copies i = 1 and 2 go at the centre and centre + 1, filling the
				// 3-unit span.
				middlePart.transform.position = new Vector2(transform.position.x - MiddlePartsWidth * 0.5f + 1.0f * middlePart.renderer.bounds.size.x * 0.5f, transform.position.y);
                if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
                {
                    middlePart.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
                }
				for(int i = 1; i <= size-3; i++){
					GameObject go = Instantiate(middlePart, 
						new Vector2(transform.position.x - MiddlePartsWidth * 0.5f + middlePart.renderer.bounds.size.x * 0.5f + i * middlePart.renderer.bounds.size.x, transform.position.y),
						middlePart.transform.parent.transform.localRotation) as GameObject;
					go.transform.parent = middlePart.transform.parent;
				    if (replacementSprites.Length == 3 && myPlatformType != PlatformType.ENEMY)
				    {
				        go.GetComponent<SpriteRenderer>().sprite = replacementSprites[1];
				    }
				}
			}
			BoxCollider2D col = gameObject.AddComponent<BoxCollider2D>();
			// The width is the middle span plus 83% of both end widths and the height is 67% of
			// the middle piece. The centre is then lowered by 0.11.
			col.size = new Vector2(MiddlePartsWidth + (leftEnd.renderer.bounds.size.x + rightEnd.renderer.bounds.size.x) * 0.83f, middlePart.renderer.bounds.size.y * 0.67f);
			col.center = new Vector2(col.center.x, col.center.y-0.11f);

			// This runs after the copies exist, so the fade also reaches every cloned middle
			// piece.
			myRenderer = GetComponentsInChildren<SpriteRenderer>();

			if (myPlatformType == PlatformType.PLAYER) {
				col.enabled = false;
			}else if(myPlatformType == PlatformType.ENEMY_SHOOT_THROUGH){
                gameObject.layer = 31;
            }
		}

		void Update()
		{
			if(myPlatformType == PlatformType.ENEMY){
				return;
			}
			// A new press starts fading only in WAITFORDRAG, but a release restores full alpha in
			// any state.
			if(LevelController.CurrentState == LevelState.WAITFORDRAG)
			{
				if((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) ||
				   Input.GetMouseButtonDown(0))
				{
					SetFadeEnabled(true);
				}
			}

			if((Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Ended)) ||
				Input.GetMouseButtonUp(0)){
				SetFadeEnabled(false);
			}

			if(fadeEnabled)
			{
				// Alpha moves 4 per second of deltaTime divided by timeScale and is clamped at the
				// target, so going from 1 to 0.5 takes 0.125 seconds. The direction is read from
				// the first renderer, which matches tempColor because every renderer gets it.
				if(tempColor.a != targetFade)
				{
					if(myRenderer[0].color.a > targetFade)
					{
						tempColor.a -= Time.deltaTime / Time.timeScale * 4.0f;
	
						if(tempColor.a < targetFade)
						{
							tempColor.a = targetFade;
						}
					}
					else if(myRenderer[0].color.a < targetFade)
					{
						tempColor.a += Time.deltaTime / Time.timeScale * 4.0f;
	
						if(tempColor.a > targetFade)
						{
							tempColor.a = targetFade;
						}
					}

					for(int i = 0; i < myRenderer.Length; i++)
					{
						myRenderer[i].color = tempColor;
					}
				}
				else if(tempColor.a >= 1.0f)
				{
					// Fading switches off only at full opacity. At half alpha it stays on so the
					// next release can fade back.
					fadeEnabled = false;
				}
			}
		}
		
		/// <summary>
		/// Sets the fade enabled and sets the target alpha to 50% or 100%
		/// </summary>
		private void SetFadeEnabled(bool fadeEnabled)
		{
			// Both press and release turn fading on. The argument only picks the target alpha: 0.5
			// while pressed and 1 after release.
			this.fadeEnabled = true;

			if(fadeEnabled)
			{
				targetFade = 0.5f;
			}
			else
			{
				targetFade = 1.0f;
			}
		}
	}
}
