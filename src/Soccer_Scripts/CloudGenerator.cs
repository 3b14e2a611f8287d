/*
 * Lays a row of randomly chosen cloud sprites across the background of the level. Each clone gets
 * a random height and depth and loses its Cloud component. It goes on the Background sorting
 * layer, with its transparency taken from its depth and a sort order that cycles. Clouds beyond
 * depth 2 also lose their colliders.
 */
using UnityEngine;

public class CloudGenerator : MonoBehaviour 
{
	[SerializeField]
	private GameObject[] cloudPrefabs;
	
	public void GenerateClouds() 
	{

		float height = LevelController.instance.LevelHeight;
		// Clouds start at x = -10 and stop once x passes the width plus 20, so the row overhangs
		// both ends of the level.
		float width = LevelController.instance.LevelWidth + 20;
		
		float pos = -10;
		int renderOrder = 0;

		while(pos < width) 
		{	
			// The vertical offset lies between -2.5 and -1 relative to the level height, and each
			// step moves x forward by 1 to 3 units.
			float heightDifference = -2 + UnityEngine.Random.Range(-0.5f, 1.0f);
			pos = pos + UnityEngine.Random.Range(1f, 3f);

            try
            {
                // The integer Random.Range gives a depth z from 1 to 9, and MapValueRange turns
                // that depth into alpha.
                GameObject cloudGameObject = Instantiate(GetRandomCloudPrefab(), new Vector3(pos, height + heightDifference, UnityEngine.Random.Range(1, 10)), transform.rotation) as GameObject;
                cloudGameObject.transform.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, SoccerUtilities.MapValueRange(cloudGameObject.transform.position.z, 0.5f, 1f, 10, 1, false));
                cloudGameObject.transform.parent = transform.parent;

                Destroy(cloudGameObject.GetComponent<Cloud>());
                cloudGameObject.GetComponent<SpriteRenderer>().sortingLayerName = "Background";
                // Only the nearest clouds, at z 1 or 2, keep their BoxCollider2D components.
                if (cloudGameObject.transform.position.z > 2)
                {
                    var cols = cloudGameObject.transform.GetComponents<BoxCollider2D>();
                    foreach (var col in cols)
                    {
                        Destroy(col);
                    }
                }
                // Sort orders run 0, 1, 2, 3, 4, 0, and so on, so neighbouring clouds overlap in a
                // repeating pattern.
                cloudGameObject.GetComponent<SpriteRenderer>().sortingOrder = renderOrder;

                if (renderOrder > 3)
                {
                    renderOrder = 0;
                }
                else
                {
                    ++renderOrder;
                }
            }
            catch (System.Exception)
            {
                Debug.LogWarning("No cloud prefabs assigned to the cloud generator. Please ensure that there is at least one prefab assigned.");
                break;
            }

            
        }
	}

	/// <summary>
	/// Picks among the prefabs with equal chance; the integer Range excludes Length, so the index
	/// stays valid.
	/// </summary>
	private GameObject GetRandomCloudPrefab()
	{
	    if (cloudPrefabs.Length > 0)
	        return cloudPrefabs[UnityEngine.Random.Range(0, cloudPrefabs.Length)];
	    else
	        return null;
	}
}
