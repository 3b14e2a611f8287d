/*
 * Builds the stadium backdrop at Start from prefabs, sized to the distance between the objects
 * named "LeftLevelBorder" and "RightLevelBorder". A row of grass banners is laid along the ground.
 * Two rows of background pieces go behind them at depth 5, with a side building at each end.
 * Everything except the grass banners is parented to one "Stadium" object, which is then scaled by
 * 1.5 and shifted as a whole.
 */
using UnityEngine;

public class LevelBackground : MonoBehaviour 
{
	public GameObject sideStadium;
	
	private float levelWidth;
	
	[Range(0.000f, 10.000f)]
	public float grassBannerSeperation = 5.000f;
	public GameObject grassBannerPrefab;
	[Range(0.000f, 10.000f)]
	public float stadiumMiddleSeperation = 4.000f;
	public GameObject stadiumMiddlePrefab;
	[Range(0.000f, 10.000f)]
	public float stadiumMiddleHeight;
	[Range(0.000f, 10.000f)]
	public float stadiumMiddleHorizontalOffset;
	[Range(0.000f, 10.000f)]
	public float backgroundMiddleSeperation = 4.000f;
	public GameObject backgroundMiddle;
	[Range(0.000f, 10.000f)]
	public float backgroundMiddleHeight;
	[Range(0.000f, 10.000f)]
	public float backgroundMiddleHorizontalOffset;
	
	private int middleForegroundFloorCount;
	
	private Transform rightLevelBorderObject;
	private Transform leftLevelBorderObject;
	
	void Start()
	{
		rightLevelBorderObject = GameObject.Find("RightLevelBorder").transform;
		leftLevelBorderObject = GameObject.Find("LeftLevelBorder").transform;
		
		// Five extra units of width give some margin past the borders. For example, borders at x =
		// 0 and x = 30 give 35.
		levelWidth = Mathf.Abs(rightLevelBorderObject.position.x - leftLevelBorderObject.position.x) + 5.000f;		
		
		GenerateStadium();
	}
	
	
	void GenerateStadium()
	{
		float backgroundDeepth = 5.000f;
		float scale = 1.500f;
		
		GameObject stadium = new GameObject("Stadium");
		
		// side Stadium
		GameObject sideBuilding = Instantiate(sideStadium, transform.position + new Vector3(0.000f, stadiumMiddleHeight - 0.500f, backgroundDeepth), Quaternion.identity) as GameObject;
		// The root is placed at the first side building before children are attached, so the later
		// 1.5 scale grows the group outward from that point.
		stadium.transform.position = sideBuilding.transform.position;
		sideBuilding.transform.parent = stadium.transform;

		// With width 35 and separation 5, this gives ceil(7) + 4 = 11 banners.
		middleForegroundFloorCount = Mathf.CeilToInt(levelWidth / grassBannerSeperation) + 4;

		for (int i = 0; i < middleForegroundFloorCount; i++) 
		{
			GameObject grassBanner = Instantiate(grassBannerPrefab, transform.position + new Vector3(i * grassBannerSeperation, 0.000f, 0.000f), Quaternion.identity) as GameObject;

			// Banners are not parented to the stadium, so they keep scale 1 and do not move with
			// the final shift. This translate moves each one 3 units left.
			grassBanner.transform.Translate(new Vector2 (-3.000f, 0.000f));
		}

		// With width 35, separation 4 and offset 0, this gives ceil(8.75 / 1.5) + 5 = 6 + 5 = 11
		// pieces.
		int neededMiddleBgParts = Mathf.CeilToInt((levelWidth / stadiumMiddleSeperation - stadiumMiddleHorizontalOffset) / 1.500f) + 5;
		
		// A large horizontal offset can make the count zero or negative, so at least one piece is
		// always placed.
		if(neededMiddleBgParts < 1)
		{
			neededMiddleBgParts = 1;
		}
		
		for(int i = 0; i < neededMiddleBgParts; i++)
		{
			GameObject background = Instantiate(stadiumMiddlePrefab, transform.position + new Vector3(stadiumMiddleHorizontalOffset + i * stadiumMiddleSeperation, stadiumMiddleHeight, backgroundDeepth), Quaternion.identity) as GameObject;
			background.transform.parent = stadium.transform;
		}
		
		// This uses the same formula without the +5, so the same numbers give 6. The loop below
		// places three times that, which is 18 pieces.
		int bgLevel = Mathf.CeilToInt(((levelWidth / backgroundMiddleSeperation) - backgroundMiddleHorizontalOffset) / 1.500f);
		
		if(bgLevel < 1)
		{
			bgLevel = 1;
		}
		
		for(int i = 0; i < (bgLevel * 3); i++)
		{
			GameObject background = Instantiate(backgroundMiddle, transform.position + new Vector3(backgroundMiddleHorizontalOffset + i * backgroundMiddleSeperation, backgroundMiddleHeight, backgroundDeepth), Quaternion.identity) as GameObject;
			background.transform.parent = stadium.transform;
		}
		
		// The second side building sits past the last middle piece, and an x scale of -1 mirrors
		// it to face the first.
		GameObject sideBuilding2 = Instantiate(sideStadium, transform.position + new Vector3(stadiumMiddleHorizontalOffset * 2 + neededMiddleBgParts * stadiumMiddleSeperation, stadiumMiddleHeight - 0.500f,	backgroundDeepth), Quaternion.identity) as GameObject;
		sideBuilding2.transform.localScale = new Vector3 (-1.000f, 1.000f, 1.000f);
		sideBuilding2.transform.parent = stadium.transform;

		// The scale applies after all children are placed, so every child's distance from the root
		// grows by 1.5.
		stadium.transform.localScale = new Vector3 (scale, scale, 1.000f);
		stadium.transform.Translate (new Vector2(-7.000f, -0.7f));

	}
}
