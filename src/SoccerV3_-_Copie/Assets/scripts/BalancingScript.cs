/*
 * Moves one of a pair of balance platforms between three heights, 3 units below its start, its
 * start and 3 units above, and keeps its support pole stretched to the ground. A move is driven by
 * moveTimer. Each frame it grows by deltaTime times moveSpeed, the platform is offset from
 * oldPosition by that amount, and once the offset reaches moveGrenze the platform snaps to
 * targetPosition. BalancingCollider uses SetBlockingPosition and SetTargetPositionToDesPos to stop
 * the platform at an obstacle and later resume, and each blocking move shifts the sibling by the
 * opposite amount. Objects that land on the platform are parented to it and their weights summed
 * for GetWeight.
 */
using UnityEngine;
using System.Collections.Generic;


public class BalancingScript : MonoBehaviour {
	//Platform position (left/right)
	public  enum PlatformPosition{Left, Right};
	/// <summary>
	/// Chooses the sibling: Left pairs with the child RightBalancePlatform, Right with
	/// LeftBalancePlatform, both under the same parent.
	/// </summary>
	[SerializeField] public PlatformPosition myPosition;
	
	private BalancePlatforms myParent;
	private Transform myTransform;
	
	/// <summary>
	/// A sentinel meaning no move is running; Update advances a move only while moveTimer differs
	/// from it.
	/// </summary>
	private const float MOVE_TIMER_RESET_VALUE = -1.0f;
	
	//Weights for objects
	private int weightOnPlatform,
	weightNormal = 2,
	weightHeavy = 4,
	weightBall = 1,
	weigthStone = 8;
	
	public Vector3 startPosition { get; set; }
	/// <summary>
	/// The height the platform heads back to after a blocking obstacle leaves.
	/// </summary>
	public Vector3 destinatingPosition { get; set; }
	public Vector3 targetPosition;
	/// <summary>
	/// Index 0 is 3 units below the start, 1 is the start and 2 is 3 units above; all three are
	/// filled in Start.
	/// </summary>
	private Vector3[] positions = new Vector3[3];
	
	/// <summary>
	/// The distance travelled in the current move: it starts at 0 and only grows.
	/// </summary>
	private float moveTimer = MOVE_TIMER_RESET_VALUE;
	private float moveSpeed;
	/// <summary>
	/// The signed distance from the current height to the target, negative when moving down. A move
	/// ends once moveTimer reaches its size.
	/// </summary>
	public float moveGrenze { get; set; }
	private List<GameObject> loadList = new List<GameObject>();
	/// <summary>
	/// Stones whose collision ended but which may still be over the platform; LateUpdate
	/// unregisters them once they are fully beside it.
	/// </summary>
	private List<GameObject> shouldBeUnregisteredList = new List<GameObject>();
	
	/// <summary>
	/// The point the current move is measured from; it is updated on arrival or when a relative
	/// move begins.
	/// </summary>
	private Vector3 oldPosition;
	
	private GameObject pole;
	private GameObject poleBottom;
	/// <summary>
	/// Holds the ground hit found in Start; UpdatePoleScale keeps measuring to this fixed point.
	/// </summary>
	RaycastHit2D[] hit = new RaycastHit2D[1];
	private float distanceToGround;
	private float poleScale;
	
	public LayerMask tileLayer { get; set; }
	
	//References
	public BalancingScript siblingPlatform { get; set; }
	
	public bool upIsBlocked { get; set; }
	public bool downIsBlocked { get; set; }
	
	public bool isMoving { get; set; }
	
	
	private bool debugLogs = true;
	
	
	void Start () {
		myTransform = transform;
		myParent = myTransform.parent.GetComponent<BalancePlatforms>();
		positions[1] = myTransform.position;
		positions[2] = new Vector3(positions[1].x, positions[1].y + 3, positions[1].z);
		positions[0] = new Vector3(positions[1].x, positions[1].y - 3, positions[1].z);
		tileLayer = myParent.tileLayer;
		oldPosition = positions[1];
		startPosition = positions[1];
		
		pole = myTransform.FindChild("PoleMiddle").gameObject;
		poleBottom = myTransform.FindChild("PoleBottom").gameObject;
		
		hit[0] = new RaycastHit2D();
		
		Debug.DrawLine(myTransform.position, ((Vector2)myTransform.position) + (-Vector2.up * 20f));
		// The cast starts 0.45 below the platform centre and reaches 20 units down on tileLayer
		// only. With no hit, the pole and poleBottom are left unchanged.
		hit[0] = Physics2D.Raycast(new Vector3(myTransform.position.x,myTransform.position.y -0.45f, myTransform.position.z), -Vector2.up, 20,(int)tileLayer);
		if(hit[0].collider!=null){
			distanceToGround = Mathf.Abs(hit[0].point.y - myTransform.position.y);
			SetPoleScale(distanceToGround);
			// poleBottom's lower edge is put on the ground point and the object is detached, so it
			// stays in place while the platform moves.
			poleBottom.transform.position = new Vector2(myTransform.position.x, hit[0].point.y+poleBottom.renderer.bounds.size.y/2);
			poleBottom.transform.parent=null;
		}else{
			DebugTORDALOR.Log("null");
		}
		
		SetSiblingPlatform();
		
		upIsBlocked = false;
		downIsBlocked = false;
	}
	
	private void SetSiblingPlatform()
	{
		if(myPosition == PlatformPosition.Left)
			siblingPlatform = myTransform.parent.FindChild("RightBalancePlatform").GetComponent<BalancingScript>();
		else if (myPosition == PlatformPosition.Right)
			siblingPlatform = myTransform.parent.FindChild("LeftBalancePlatform").GetComponent<BalancingScript>();
	}
	
	/// <summary>
	/// Dividing the rendered height by localScale.y gives the pole's unscaled height, so poleScale
	/// makes the pole exactly distance tall. For example, an unscaled height of 0.5 and a distance
	/// of 4 give scale 8, with the pole centred 2 below the platform.
	/// </summary>
	void SetPoleScale(float distance){
		poleScale = distance/(pole.renderer.bounds.size.y/pole.transform.localScale.y);
		pole.transform.position = new Vector2(myTransform.position.x, myTransform.position.y - distance/2);
		pole.transform.localScale = new Vector3(1, poleScale, 1);
	}
	
	/// <summary>
	/// Rescales only when the height over the ground point changed, which happens while the
	/// platform moves.
	/// </summary>
	void UpdatePoleScale(){
		float newDistanceToGround = Mathf.Abs(hit[0].point.y - myTransform.position.y);
		if(newDistanceToGround != distanceToGround){
			SetPoleScale(newDistanceToGround);
			distanceToGround = newDistanceToGround;
		}
		
	}
	
	/// <summary>
	/// Example of a move down from y 0 to -3 at moveSpeed 2: after 1 s the platform is at -2, and
	/// at 1.5 s -moveTimer reaches -3 and it snaps. Equal heights take the downward branch.
	/// </summary>
	void Update () {
		if (moveTimer != MOVE_TIMER_RESET_VALUE) {
			moveTimer += Time.deltaTime  * moveSpeed;
			
			
			if(oldPosition.y >= targetPosition.y){
				if(-moveTimer <= moveGrenze){
					// Snapping discards any overshoot from the last frame, and restoring the
					// sentinel stops further movement.
					myTransform.position = targetPosition;
					oldPosition = myTransform.position;
					moveTimer = MOVE_TIMER_RESET_VALUE;
					isMoving = false;
				}else {
					rigidbody2D.MovePosition(new Vector3(oldPosition.x, oldPosition.y-moveTimer, oldPosition.z));
				}
			}else if (oldPosition.y < targetPosition.y) {
				if (moveTimer >= moveGrenze) {
					myTransform.position = targetPosition;
					oldPosition = myTransform.position;
					moveTimer = MOVE_TIMER_RESET_VALUE;
					isMoving = false;
				} else {
					rigidbody2D.MovePosition(new Vector3(oldPosition.x, oldPosition.y+moveTimer, oldPosition.z));
				}
			}
		}
		
		UpdatePoleScale();
	}
	
	void LateUpdate(){
		//verify collisions :
		
		for (int i = 0; i < shouldBeUnregisteredList.Count; i++) {
			// A stone is unregistered once its whole width lies more than 1.725 units to either
			// side of the platform centre. For example, a stone 1 unit wide beside a platform at x
			// 0 goes once its centre passes -2.225 or 2.225.
			if((shouldBeUnregisteredList[i].transform.position.x + shouldBeUnregisteredList[i].renderer.bounds.size.x/2 < myTransform.position.x - 1.725f ) || shouldBeUnregisteredList[i].transform.position.x - shouldBeUnregisteredList[i].renderer.bounds.size.x/2 >  myTransform.position.x + 1.725f){
				UnregisterGameObjectOnBalancePlatform(shouldBeUnregisteredList[i]);
				// Stepping the index back keeps the element that shifted into slot i from being
				// skipped.
				shouldBeUnregisteredList.RemoveAt(i--);
			}	
		}
	}
	
	
	
	/// <summary>
	/// PlayerHolder objects always register. Stones register only when their centre is above the
	/// platform's, and a stone that lands again is taken off the pending list.
	/// </summary>
	void OnCollisionEnter2D(Collision2D col) {
		if(col.gameObject.CompareTag("PlayerHolder") || col.gameObject.CompareTag("Stone")){
			if (col.gameObject.CompareTag("Stone")) {
				if (col.gameObject.transform.position.y > myTransform.position.y) {
					RegisterGameObjectOnBalancePlatform(col.gameObject);
					if (shouldBeUnregisteredList.Contains(col.gameObject)) {
						shouldBeUnregisteredList.Remove(col.gameObject);
					}
				}
			}else{
				RegisterGameObjectOnBalancePlatform(col.gameObject);
			}
			
		}
	}
	
	/// <summary>
	/// Only stones are queued. Their removal waits for LateUpdate, so a stone that touches down
	/// again before sliding off keeps its weight.
	/// </summary>
	void OnCollisionExit2D(Collision2D col){
		if(col.gameObject.CompareTag("Stone") && !shouldBeUnregisteredList.Contains(col.gameObject)){
			shouldBeUnregisteredList.Add(col.gameObject);
		}
		
	}
	
	
	public void SetMoveSpeed(float _speed){
		moveSpeed = _speed;
	}
	
	
	
	/// <summary>
	/// Ignored while a move is running or when the platform is already at positions[_highLevel];
	/// the index must be 0, 1 or 2. oldPosition is not reset, so the move runs from where the last
	/// move ended.
	/// </summary>
	public void SetPlatformPosition(int _highLevel){
		if(!isMoving && myTransform.position != positions[_highLevel]){
			isMoving = true;
			if(debugLogs)
				DebugTORDALOR.Log("Set " + myTransform.name + " Position " + _highLevel);	
			moveGrenze = positions[_highLevel].y - myTransform.position.y;
			targetPosition = positions[_highLevel];
			moveTimer = 0;
			
			//Sets the Release Position
			destinatingPosition = targetPosition;
		}
		
	}
	
	/// <summary>
	/// Stops this platform short of a blocking collider and moves the sibling by the opposite
	/// distance. destinatingPosition keeps the interrupted target so SetTargetPositionToDesPos can
	/// finish the move later.
	/// </summary>
	public void SetBlockingPosition(Collider2D _blockingGameObject){
		//Fallback, set the release position to targetposition
		destinatingPosition = targetPosition;
		//Set Position of colliding or blocking object
		
		if(debugLogs)
			DebugTORDALOR.Log("SetBlockingPosition");
		isMoving = true;
		float distance = Mathf.Abs(myTransform.position.y - _blockingGameObject.transform.position.y);
		
		//Has to be changed if colliders have different values, example: platform
		if(!_blockingGameObject.CompareTag("Stone") && !_blockingGameObject.CompareTag("Tile")){
			distance -= _blockingGameObject.collider2D.bounds.size.y*1.2f;
		}else if (!_blockingGameObject.CompareTag("Stone")){
			distance -= _blockingGameObject.collider2D.bounds.size.y*0.2f+myTransform.collider2D.bounds.size.y*0.3f;
		}else{
			distance -= _blockingGameObject.collider2D.bounds.size.y*0.5f+myTransform.collider2D.bounds.size.y*0.3f;
			DebugTORDALOR.Log("Distance: " + distance);
		}
		
		
		
		
		// A blocker above counts only if its bottom is lower than the top stop plus 0.3. The
		// platform then rises by distance and the sibling falls by it. The branch below mirrors
		// this using the bottom stop minus 0.3.
		if(myTransform.position.y < _blockingGameObject.transform.position.y && _blockingGameObject.transform.position.y - _blockingGameObject.collider2D.bounds.size.y/2 < positions[2].y + 0.3f){
			targetPosition = new Vector3(myTransform.position.x,gameObject.transform.position.y+distance);
			oldPosition = myTransform.position;
			moveTimer = 0;
			
			siblingPlatform.SetTargetPositionByDistance(-distance);
			moveGrenze = targetPosition.y - myTransform.position.y;
			// The sibling's moveGrenze is set only after SetTargetPositionByDistance has given it
			// the new target it is measured against.
			siblingPlatform.moveGrenze = siblingPlatform.GetTargetPosition().y - siblingPlatform.myTransform.position.y;
			
		}else if (myTransform.position.y > _blockingGameObject.transform.position.y && _blockingGameObject.transform.position.y + _blockingGameObject.collider2D.bounds.size.y/2 > positions[0].y - 0.3f) {
			targetPosition = new Vector3(myTransform.position.x,gameObject.transform.position.y-distance);
			
			oldPosition = myTransform.position;
			moveTimer = 0;
			
			siblingPlatform.SetTargetPositionByDistance(distance);
			moveGrenze = targetPosition.y - myTransform.position.y;
			siblingPlatform.moveGrenze = siblingPlatform.GetTargetPosition().y - siblingPlatform.myTransform.position.y;
			
		}
		
	}
	
	/// <summary>
	/// Starts a relative move from the current height and resets oldPosition so Update measures
	/// from here; callers set moveGrenze.
	/// </summary>
	public void SetTargetPositionByDistance(float _distance){
		isMoving = true;
		targetPosition = new Vector3(myTransform.position.x,gameObject.transform.position.y + _distance);
		oldPosition = myTransform.position;
		moveTimer = 0;
	}
	
	
	/// <summary>
	/// Works only when this platform is idle, then sends both platforms toward their own
	/// destinatingPosition. moveGrenze is measured from the current heights, while Update offsets
	/// each platform from its oldPosition.
	/// </summary>
	public void SetTargetPositionToDesPos(){
		DebugTORDALOR.Log("Platform: "+ myTransform.name + " destinatingPosition " + destinatingPosition);
		DebugTORDALOR.Log("Platform: " + siblingPlatform.name + " destinatingPosition " + siblingPlatform.destinatingPosition);
		DebugTORDALOR.Log("Top: " + positions[2] + " Middle " + positions[1] + " Bottom " + positions[0]  + " isMoving " + isMoving);
		if (!isMoving) {
			if(debugLogs)
				DebugTORDALOR.Log("SetTargetPositionToDesPos");
			isMoving = true;
			
			moveGrenze = destinatingPosition.y - myTransform.position.y;
			siblingPlatform.moveGrenze = siblingPlatform.destinatingPosition.y - siblingPlatform.myTransform.position.y;
			
			targetPosition = destinatingPosition;
			siblingPlatform.SetTargetPositionDirect(siblingPlatform.destinatingPosition);
			moveTimer = 0;
		}
	}
	/// <summary>
	/// Restarts the timer toward _vector without changing oldPosition or moveGrenze, which the
	/// caller must set.
	/// </summary>
	public void SetTargetPositionDirect(Vector3 _vector){
		isMoving = true;
		targetPosition = _vector;
		moveTimer = 0;
	}
	
	
	public GameObject GetPlatform(){
		return this.gameObject;
	}
	public Vector3 GetTargetPosition(){
		return targetPosition;
	}
	
	
	
	/// <summary>
	/// Objects already parented here or already in loadList are skipped, so each object's weight is
	/// added once. Parenting makes the object ride along with the platform.
	/// </summary>
	public void RegisterGameObjectOnBalancePlatform(GameObject _gameObject){
		if(_gameObject.transform.parent != myTransform && !loadList.Contains(_gameObject)){
			_gameObject.transform.parent = myTransform;
			if(_gameObject.CompareTag("PlayerHolder")){
				_gameObject.rigidbody2D.isKinematic = true;
			}
			
			loadList.Add(_gameObject);
			AddWeight(_gameObject);
		}
		
	}
	
	/// <summary>
	/// Only listed objects are detached to the scene root and have their weight removed, so a
	/// second call changes nothing.
	/// </summary>
	public void UnregisterGameObjectOnBalancePlatform(GameObject _gameObject){
		if(loadList.Contains(_gameObject)){
			_gameObject.transform.parent = null;
			loadList.Remove(_gameObject);
			SubWeight(_gameObject);
		}
	}
	
	
	
	public int GetWeight(){
		return weightOnPlatform;
	}
	
	
	private void AddWeight(GameObject _gameObject){		
		WeigthOperation(_gameObject, false);
	}
	
	private void SubWeight(GameObject _gameObject){		
		WeigthOperation(_gameObject, true);
	}
	
	/// <summary>
	/// Adds the tag's weight, or removes it when subtract is true; other tags change nothing. An
	/// Enemy needs an Enemy component. For example, a PlayerHolder and a stone give 2 + 8 = 10.
	/// </summary>
	private void WeigthOperation(GameObject _gameObject, bool subtract){
		if(_gameObject.CompareTag("PlayerHolder")){
			weightOnPlatform += weightNormal*(subtract?-1:1);
		}else if(_gameObject.CompareTag("Enemy")){
			if (_gameObject.GetComponent<Enemy>().enemyType != EnemyType.HEAVY) {
				weightOnPlatform += weightNormal*(subtract?-1:1);
			}else{
				weightOnPlatform += weightHeavy*(subtract?-1:1);
			}
		}else if(_gameObject.CompareTag("Ball")){
			weightOnPlatform += weightBall*(subtract?-1:1);
		}else if(_gameObject.CompareTag("Stone")){
			weightOnPlatform += weigthStone*(subtract?-1:1);
		}
	}
	
	/// <summary>
	/// 0 is the bottom stop, 1 the start and 2 the top; any other value throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void SetDestinatingPosition(int _position){
		destinatingPosition = positions[_position];
	}
}
