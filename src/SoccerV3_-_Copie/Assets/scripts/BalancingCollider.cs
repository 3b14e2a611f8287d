/*
 * A trigger child of a balance platform that stops the platform when an obstacle gets in its path.
 * On entry of a qualifying collider, it marks the platform blocked toward the obstacle and the
 * sibling blocked the opposite way. It then halts the platform if it is still travelling and
 * records the obstacle in the BalancePlatforms grandparent. On exit it clears those flags and,
 * once no recorded obstacles remain, sends the platform on to its destination. A stone leaving
 * from above is unregistered from the platform's load instead.
 */
using UnityEngine;

public class BalancingCollider : MonoBehaviour {
	
	private BalancingScript myParent;
	private BalancePlatforms myParentsParent;
	private Transform colliderTransform;
	private Transform myParentTransform;
	
	void Start () {
		myParent = transform.parent.GetComponent<BalancingScript>();
		myParentsParent = transform.parent.parent.GetComponent<BalancePlatforms>();
		myParentTransform = myParent.transform;
	}
	
	void OnTriggerEnter2D(Collider2D col){
		colliderTransform = col.transform;
		// Ignored on entry: objects named Player or Coin, balls, enemies, spikes, balance
		// platforms, stones above the platform, and an inflPlatformCollider whose platform is
		// rotating. Anything else counts as an obstacle.
		if(col.name != "Player" && !col.gameObject.CompareTag("Ball") && !col.gameObject.CompareTag("Enemy") && col.name != "Coin" && !col.gameObject.CompareTag("Spike") && !col.gameObject.CompareTag("BalancePlatform") && !(col.gameObject.CompareTag("Stone") && myParentTransform.position.y < colliderTransform.position.y) && (col.gameObject.name == "inflPlatformCollider" && !colliderTransform.parent.GetComponent<TORDALOR.InfluenceablePlatform>().isRotating || col.gameObject.name != "inflPlatformCollider")){
			DebugTORDALOR.Log("Collision with GameO.Name: " + col.gameObject.name);
			DebugTORDALOR.Log("Collision with GameO.Tag: " + col.gameObject.tag);
			// The two platforms move in opposite directions, so blocking one upward blocks the
			// sibling downward. A collider at exactly the platform's height sets no flags.
			if (myParentTransform.position.y < colliderTransform.position.y && !col.gameObject.CompareTag("Stone")) {
				myParent.upIsBlocked=true;
				myParent.siblingPlatform.downIsBlocked=true;
			}else if (myParentTransform.position.y > colliderTransform.position.y){
				myParent.downIsBlocked=true;
				myParent.siblingPlatform.upIsBlocked=true;
			}
			// A stop position is computed only while the platform is still short of its target.
			if (myParent.GetTargetPosition() != myParentTransform.position) {
				myParent.SetBlockingPosition(col);
			}
			// Obstacles are counted in the shared grandparent, so obstacles touching either
			// platform add to the same count.
			myParentsParent.AddBlockingObject(col);
		}
	}
	
	void OnTriggerExit2D(Collider2D col){
		colliderTransform = col.transform;
		
		// The exit filter differs from the entry one: it skips the PlayerHolder tag rather than
		// the name Player, and it does not check inflPlatformCollider.
		if(!col.gameObject.CompareTag("PlayerHolder") && !(col.gameObject.CompareTag("Stone") && myParentTransform.position.y < colliderTransform.position.y) && !col.gameObject.CompareTag("Ball") && !col.gameObject.CompareTag("Enemy") && col.name != "Coin" && !col.gameObject.CompareTag("Spike") && !col.gameObject.CompareTag("BalancePlatform")){
			if(myParentsParent.ContainsblockingObject(col)){
				myParentsParent.RemoveBlockingObject(col);
				if (myParentTransform.position.y < colliderTransform.position.y) {
					myParent.upIsBlocked=false;
					myParent.siblingPlatform.downIsBlocked=false;
				}else if (myParentTransform.position.y > colliderTransform.position.y){
					myParent.downIsBlocked=false;
					myParent.siblingPlatform.upIsBlocked=false;
				}
				// The platform resumes only when the shared count reaches zero. For example, with
				// two obstacles, the first exit clears flags but the platform stays until the
				// second one leaves.
				if (myParentsParent.GetCountOfBlockingObjects() <= 0 && myParent.destinatingPosition != myParentTransform.position ) {
					DebugTORDALOR.Log ( "Collider Released this: " + col.name);
					myParent.SetTargetPositionToDesPos();
				}
			}
		}else if (col.gameObject.CompareTag("Stone")) {
			DebugTORDALOR.Log( "Unregistering");
			myParent.UnregisterGameObjectOnBalancePlatform(col.gameObject);
		}
		
		
	}
}
