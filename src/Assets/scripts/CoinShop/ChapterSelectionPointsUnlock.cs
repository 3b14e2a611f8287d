/*
 * Ends a point's unlock animation by re-enabling swiping, shrinking its light rays to zero,
 * stopping the animator and clearing unlockingChapter.
 */
using UnityEngine;

public class ChapterSelectionPointsUnlock : MonoBehaviour
{	
	public void DisableAnimator()
	{
		transform.parent.transform.parent.FindChild("ChapterSelection").GetComponent<ScrollSelection>().SetSwipeEnabled(true);
		this.transform.FindChild("FX_Lightrays").localScale = Vector3.zero;
		GetComponent<Animator>().enabled = false;
		GameController.instance.unlockingChapter = 0;
	}
}
