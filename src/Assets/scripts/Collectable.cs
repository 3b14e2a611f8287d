/*
 * A pickup that reacts when an object tagged Ball enters its trigger. It adds a coin through
 * LevelController for the coin type, shows a pre-spawned effect, plays a random collect sound and
 * destroys itself.
 */
using UnityEngine;

public class Collectable : MonoBehaviour
{
    private enum CollectableType
    {
        COIN
    }

    [SerializeField]
    private CollectableType myType;
    [SerializeField]
    private GameObject collectFX;
    private GameObject collectFXInstance;

    [SerializeField]
    private AudioClip[] collectSounds;


    // Use this for initialization
    private void Start()
    {
        if (collectFX != null)
        {
            collectFXInstance = Instantiate(collectFX, transform.position, Quaternion.identity) as GameObject;
            // The effect is parented so it follows the collectable while hidden.
            collectFXInstance.transform.parent = transform;
            collectFXInstance.SetActive(false);
        }        
    }

    private void OnTriggerEnter2D(Collider2D col)
	{
        if (col.CompareTag("Ball"))
        {
            if (myType == CollectableType.COIN)
            {
                LevelController.instance.AddCoin();
            }

            if (collectFXInstance != null)
            {
                collectFXInstance.SetActive(true);
                // Unparenting before Destroy(gameObject) keeps the effect alive after the
                // collectable is gone.
                collectFXInstance.transform.parent = null;
            }

            Audio.PlaySound(SoccerUtilities.GetRandomValueFromArray(collectSounds));
            Destroy(gameObject);
        }
    }
}
