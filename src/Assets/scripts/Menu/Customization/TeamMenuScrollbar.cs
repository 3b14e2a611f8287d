/*
 * Lays flags out as a horizontal carousel. Start parents the flags here, works out how many fit on
 * screen (always odd), and gives each an anchor x. The middle anchor sits at half the screen width
 * and its flag is scaled 2x. Scroll moves the flags by a drag delta, faster between the middle's
 * neighbours, and SnapToAnchor moves each flag onto its nearest anchor.
 */
using UnityEngine;

public class TeamMenuScrollbar : MonoBehaviour {
	
	[SerializeField] private float flagOffset = 1f;
	[SerializeField] private GameObject[] flags;
	private int flagsOnScreen;
	public float middleAnchorDistance {get; private set;}
	private float middleDeltaFactor;
	private int middleAnchor;
	public float[] anchorPoints {get;private set;}
	
	
	void Start () {
		for (int i =0; i < flags.Length; i++)
		{
			flags[i].transform.parent =transform;
		}
		// Example: screen width 10, flag width 1.5 and offset 1 give floor(10/2.5)-1 = 3 flags. An
		// even count drops by one so there is a single middle anchor.
		flagsOnScreen = Mathf.FloorToInt(ScreenInfo.GetScreenWidth() / (flags[0].renderer.bounds.size.x + flagOffset)) -1;
		if(flagsOnScreen % 2 == 0)
			flagsOnScreen--;
		DebugTORDALOR.Log(flagsOnScreen);
		anchorPoints = new float[flagsOnScreen];
		
		for(int i = 0; i < flagsOnScreen; i++)
		{
			// Anchors left of the middle use slots i and anchors right of it use i+1, which leaves
			// the centre slot to the half-width anchor.
			if(i < (flagsOnScreen/2))
			{
				DebugTORDALOR.Log("Jap");
				anchorPoints[i] = (ScreenInfo.GetScreenWidth()/(flagsOnScreen+1))*(i) + (flags[0].renderer.bounds.size.x * 0.5f * 1.05f + flagOffset * 0.5f);
			}
			else if(i > (flagsOnScreen/2))
			{
				DebugTORDALOR.Log("Jop");
				anchorPoints[i] = (ScreenInfo.GetScreenWidth()/(flagsOnScreen+1))*(i+1) + (flags[0].renderer.bounds.size.x * 0.5f * 1.05f + flagOffset * 0.5f);
			}
			else
			{
				DebugTORDALOR.Log("Jau");
				middleAnchor = i;
				anchorPoints[i] = ScreenInfo.GetScreenWidth()/2f;
				flags[i].transform.localScale = new Vector3(2,2,1);
				// Needs an anchor before the middle, so flagsOnScreen must be at least 3. The
				// ratio later scales the movement of flags near the centre.
				middleDeltaFactor = anchorPoints[i]/anchorPoints[i-1];
				middleAnchorDistance = Mathf.Abs(anchorPoints[i]-anchorPoints[i-1]);
			}
			
			flags[i].transform.localPosition = new Vector3(anchorPoints[i],0,0);
		}
	}
	
	// This method scrolls through the available elements
	public void Scroll(float deltaX)
	{
		for(int i = 0; i < flagsOnScreen; i++)
		{
			// A flag strictly between the middle's two neighbour anchors moves by deltaX times
			// middleDeltaFactor times 0.94, and every other flag moves by deltaX.
			if(flags[i].transform.localPosition.x > anchorPoints[middleAnchor-1] && flags[i].transform.localPosition.x < anchorPoints[middleAnchor+1])
			{
					DebugTORDALOR.Log("Ja2");
					DebugTORDALOR.Log("MovingFast: "+ flags[i].name);
					flags[i].transform.Translate(new Vector2(deltaX*middleDeltaFactor*0.94f,0));
			}
			else
			{
				DebugTORDALOR.Log("Ja");
				flags[i].transform.Translate(new Vector2(deltaX,0));
			}
		}
	}
	
	public void SnapToAnchor()
	{
		for(int i = 0; i < flagsOnScreen; i++)
		{
			flags[i].transform.localPosition = new Vector3(ClosestTo(anchorPoints,flags[i].transform.localPosition.x),0);
		}
	}
	
	
	/// <summary>
	/// Linear scan in which ties keep the earliest element; an empty array throws at _array[0].
	/// </summary>
	public static float ClosestTo(float[] _array, float target) {
	    float closest = _array[0];
	    float minDifference = Mathf.Abs(closest - target);
	    for (int i = 1; i < _array.Length; ++i) {
	        float difference = Mathf.Abs(_array[i] - target);
	        if (difference < minDifference) {
	            minDifference = difference;
	            closest = _array[i];
	        }
	    }
	    return closest;
	}
	
}
