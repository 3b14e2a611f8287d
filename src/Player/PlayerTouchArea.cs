/*
 * Starts and ends a drag on the player while the DIRECT control scheme is active: a mouse press
 * whose ray hits this object's collider calls InitDrag, and the matching release calls ExitDrag.
 * The player ID is read once in Start, so a later SetPlayerId is not seen here.
 */
using UnityEngine;

public class PlayerTouchArea : MonoBehaviour {
	private NormalCamera cameraScript;
	private PlayerController attachedPlayer;
	private int PlayerId;
    private bool dragging;

    private void Start () {
		cameraScript = Camera.main.GetComponent<NormalCamera>();
		attachedPlayer = transform.parent.GetComponent<PlayerController>();
		PlayerId = attachedPlayer.GetPlayerId();
    }

    void Update() {
        if (InputController.CompareControlState(ControlState.DIRECT)) {
            if (Input.GetMouseButtonDown(0)) {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit2D[] hits = new RaycastHit2D[5];
                // Only the first five hits are stored; unused entries keep null colliders and are
                // skipped.
                Physics2D.GetRayIntersectionNonAlloc(ray, hits);
                foreach (RaycastHit2D hit in hits) {
                    if (hit.collider != null && hit.collider.transform == transform) {
                        InitDrag();
                    }
                }
            } else if (dragging && Input.GetMouseButtonUp(0)) {
                ExitDrag();
            }
        }
    }

	private void InitDrag()
	{
		if (LevelController.CurrentState != LevelState.TUTORIAL)
		{
			if (LevelController.instance.GetCurrentPlayer() == PlayerId)
			{
				cameraScript.DisableScrolling();
			}

			// A drag needs this player to be current and not falling; scrolling is still disabled
			// above for the current player even when falling blocks the drag.
			if(LevelController.instance.GetCurrentPlayer() == PlayerId && !attachedPlayer.CheckFalling())
			{
                dragging = true;

				LevelController.instance.DragOnPlayer(PlayerId);
				cameraScript.DisableScrolling();
			}
		}
	}

    private void ExitDrag() {
        dragging = false;
        if (LevelController.instance.GetCurrentPlayer() == PlayerId) {
            cameraScript.EnableScrolling();
        }
    }
}
