/*
 * Builds a platform from end and middle pieces and moves it back and forth along x or y, pausing
 * at each end. Update drives a state machine: state 0 picks the first target, states 1 and 2 move
 * in the positive and negative direction, and state 3 waits waitTimer seconds before reversing.
 * Players and stones that land on the platform are parented to it so they ride along. Stones are
 * released in LateUpdate once they leave its horizontal extent, and enemies are released when they
 * die or fall.
 */
using UnityEngine;
using System.Collections.Generic;


public class MovingPlatform : MonoBehaviour
{
	[SerializeField]
	private int size;
	[SerializeField]
	private GameObject leftEnd;
	[SerializeField]
	private GameObject middlePart;
	[SerializeField]
	private GameObject rightEnd;

	private bool isFinished = false;
	public bool isTriggered = true;
	private bool visible = true;
	private bool isUpsideDown = false;
	
	private enum movePattern{
		None,
		UpDown,
		LeftRight
	}
	[SerializeField]
	private movePattern currentMovePattern;
	[SerializeField]
	private float moveDistance;
	[SerializeField]
	private float moveSpeed;
	[SerializeField]
	private float waitTimer;
	[SerializeField]
	private bool startMoveFromMiddle;
	[SerializeField] 
	private bool invertMovePattern;

	private Vector2 startPosition;
	private float targetPosition;

	private bool movedColliders;
	private int moveState;
	private float timeNow;
	private int mStateBefore; 
	private float platformSpriteHeight;

	private List<GameObject> shouldBeUnregisteredList = new List<GameObject>();

	void Start()
	{
		// The inspector distance is in fifths of a unit, so 10 becomes 2.
		moveDistance /= 5.0f;
		// Turned 180° around z, the local axes point the other way. The end placement and the
		// up/down movement both allow for this.
		isUpsideDown = transform.localRotation == Quaternion.Euler(new Vector3 (0f,0f,180.0f));
		startPosition = transform.position;

		float MiddlePartsWidth = (size -2) * middlePart.renderer.bounds.size.x;
		// When upside down, the two ends trade sides in world space.
		if(!isUpsideDown){
			leftEnd.transform.position = new Vector2(transform.position.x - MiddlePartsWidth * 0.5f - leftEnd.renderer.bounds.size.x * 0.5f, transform.position.y);
			rightEnd.transform.position = new Vector2(transform.position.x + MiddlePartsWidth  * 0.5f + rightEnd.renderer.bounds.size.x * 0.5f, transform.position.y);
		}else{
			rightEnd.transform.position = new Vector2(transform.position.x - MiddlePartsWidth * 0.5f - leftEnd.renderer.bounds.size.x * 0.5f, transform.position.y);
			leftEnd.transform.position = new Vector2(transform.position.x + MiddlePartsWidth  * 0.5f + rightEnd.renderer.bounds.size.x * 0.5f, transform.position.y);
		}

		//create Middle
		if(size == 2){
			middlePart.SetActive(false);	
		}else if(size >= 3){
			middlePart.transform.position = new Vector2(transform.position.x - MiddlePartsWidth * 0.5f + 1.0f * middlePart.renderer.bounds.size.x * 0.5f, transform.position.y);
			
			for(int i = 1; i <= size-3; i++){
				GameObject go = Instantiate(middlePart, 
				                            new Vector2(transform.position.x - MiddlePartsWidth * 0.5f + middlePart.renderer.bounds.size.x * 0.5f + i * middlePart.renderer.bounds.size.x, transform.position.y),
				                            middlePart.transform.parent.transform.localRotation) as GameObject;
				go.transform.parent = middlePart.transform.parent;
			}
		}
		BoxCollider2D col = gameObject.AddComponent<BoxCollider2D>();
		// The width is the middle span plus 80% of both end widths and the height is 63% of the
		// middle piece. The centre is lowered by 0.15.
		col.size = new Vector2(MiddlePartsWidth + (leftEnd.renderer.bounds.size.x + rightEnd.renderer.bounds.size.x) * 0.8f, middlePart.renderer.bounds.size.y * 0.63f);
		col.center = new Vector2(col.center.x, col.center.y-0.15f);


		// These events are static, so OnDestroy removes the handlers; otherwise the events would
		// keep calling this destroyed platform.
		Enemy.OnDeath += UnregisterGameObjectOnPlatform;
		Enemy.OnFall += UnregisterGameObjectOnPlatform;
		
		platformSpriteHeight = GetComponentInChildren<SpriteRenderer>().sprite.bounds.size.y;
	}

	void Update()
	{
		MovingPlattform();
	}

	void OnDestroy()
	{
		Enemy.OnDeath -= UnregisterGameObjectOnPlatform;
		Enemy.OnFall -= UnregisterGameObjectOnPlatform;
	}

	void OnCollisionEnter2D(Collision2D col){
		if (col.gameObject.CompareTag ("PlayerHolder")) {
			RegisterGameObjectOnPlatform(col.gameObject);
		}else if(col.gameObject.CompareTag ("Stone")){
			// Stones ride along only when they touch above the platform's centre. Landing again
			// also cancels a pending release.
			if(col.gameObject.transform.position.y > transform.position.y){
				RegisterGameObjectOnPlatform(col.gameObject);
				if(shouldBeUnregisteredList.Contains(col.gameObject)){
					shouldBeUnregisteredList.Remove(col.gameObject);
				}
			}
		}
	}

	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.CompareTag ("Stone")){
			// Leaving contact queues the stone rather than unparenting it at once.
			if(!shouldBeUnregisteredList.Contains(col.gameObject)){
				shouldBeUnregisteredList.Add(col.gameObject);
			}
		}
	}

	public void RegisterGameObjectOnPlatform(GameObject _gameObject){
		if(_gameObject.transform.parent != transform){
			_gameObject.transform.parent = transform;
		}
	}

	public void UnregisterGameObjectOnPlatform(GameObject _gameObject){
		// Moves the object to the scene root whatever its current parent is. As an OnDeath and
		// OnFall handler, it runs for every enemy that dies or falls.
		_gameObject.transform.parent = null;
	}

	void LateUpdate(){
		for(int i = 0; i < shouldBeUnregisteredList.Count; i++){
			// A stone is released only when its renderer bounds lie wholly left or right of the
			// collider's x extent. The i-- keeps the loop on the element that shifts into the
			// removed slot.
			if(shouldBeUnregisteredList[i].transform.position.x + shouldBeUnregisteredList[i].renderer.bounds.size.x/2.0f < transform.position.x - collider2D.bounds.size.x/2.0f ||
			   shouldBeUnregisteredList[i].transform.position.x-	shouldBeUnregisteredList[i].renderer.bounds.size.x/2.0f > transform.position.x + collider2D.bounds.size.x/2.0f){
				UnregisterGameObjectOnPlatform(shouldBeUnregisteredList[i]);
				shouldBeUnregisteredList.RemoveAt(i--);
			}
		}
	}

	
	private void MovingPlattform()
	{
		if(!visible){
			return;
		}
		if(isTriggered && !isFinished){
			switch (currentMovePattern){
			case movePattern.LeftRight:
				switch(moveState)
				{
				case 0:
					// The first leg goes from start to moveDistance away, or half that when
					// starting from the middle. Example: moveDistance 2 from the middle targets
					// start + 1, and the next leg goes to start - 1, so the platform swings around
					// its start.
					if (invertMovePattern == false){
						if (startMoveFromMiddle == false){
							targetPosition = startPosition.x + moveDistance;
						}else{
							targetPosition = startPosition.x + moveDistance * 0.5f;
						}
						moveState = 1;
					}else {
						if (startMoveFromMiddle == false){
							targetPosition = startPosition.x - moveDistance;
						}else{
							targetPosition = startPosition.x - moveDistance * 0.5f;
						}
						moveState = 2;
						
					}
					break;
				case 1:
					if (transform.position.x < targetPosition)
					{
						// Translation here is in world space, so the upside-down rotation needs no
						// sign change.
						transform.Translate (new Vector2(moveSpeed * Time.deltaTime, 0), Space.World);
					}else{
						// Snaps onto the target to remove overshoot and sets the next target one
						// moveDistance back. It also stores the direction so that state 3 can
						// reverse it.
						transform.position = new Vector2(targetPosition, transform.position.y);
						targetPosition = transform.position.x - moveDistance;
						mStateBefore = moveState;
						moveState = 3;
					}
					break;
				case 2:
					if (transform.position.x > targetPosition)
					{
						transform.Translate (new Vector2(-moveSpeed * Time.deltaTime, 0), Space.World);
					}else{
						transform.position = new Vector2(targetPosition, transform.position.y);
						targetPosition = transform.position.x + moveDistance;
						mStateBefore = moveState;
						moveState = 3;
					}
					break;
				case 3:
					timeNow += Time.deltaTime;
					if (timeNow >= waitTimer){
						if (mStateBefore == 2){
							moveState = 1;
						}else if (mStateBefore == 1){
							moveState = 2;
						}
						timeNow = 0;
					}
					break;
				}
				
				break;
			case movePattern.UpDown:
				switch(moveState)
				{
				case 0:
					if (invertMovePattern == false){
						if (startMoveFromMiddle == false){
							targetPosition = startPosition.y + moveDistance;
						}else{
							targetPosition = startPosition.y + moveDistance * 0.5f;
						}
						moveState = 1;
					}else{
						if (startMoveFromMiddle == false){
							targetPosition = startPosition.y - moveDistance;
						}else{
							targetPosition = startPosition.y - moveDistance * 0.5f;
						}
						moveState = 2;
					}
					break;
				case 1:
					// The check uses world y, but Translate works in local space, so an
					// upside-down platform negates its step to keep moving up in the world.
					if (transform.position.y < targetPosition)
					{
						if(!isUpsideDown){
							transform.Translate (new Vector2(0, moveSpeed * Time.deltaTime));
						}else{
							transform.Translate (new Vector2(0, -moveSpeed * Time.deltaTime));
						}
					}else{
						transform.position = new Vector2(transform.position.x, targetPosition);
						targetPosition = transform.position.y - moveDistance;
						mStateBefore = moveState;
						moveState = 3;
					}
					break;
				case 2:
					if (transform.position.y > targetPosition)
					{
						if(!isUpsideDown){
							transform.Translate (new Vector2(0, -moveSpeed * Time.deltaTime));
						}else{
							transform.Translate (new Vector2(0, moveSpeed * Time.deltaTime));
						}
					}else{
						transform.position = new Vector2(transform.position.x, targetPosition);
						targetPosition = transform.position.y + moveDistance;
						mStateBefore = moveState;
						moveState = 3;
					}
					break;
				case 3:
					timeNow += Time.deltaTime;
					if (timeNow >= waitTimer){
						if (mStateBefore == 2){
							moveState = 1;
						}else if (mStateBefore == 1){
							moveState = 2;
						}
						timeNow = 0;
					}
					break;
				}
				break;
			}
		}
	}
}
