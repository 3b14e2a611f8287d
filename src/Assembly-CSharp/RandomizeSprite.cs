using UnityEngine;

public class RandomizeSprite : MonoBehaviour {
    [SerializeField]
    private Sprite[] sprites;

    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Static, so every instance of this component avoids repeating the sprite the previous
    /// instance picked.
    /// </summary>
    static private Sprite lastSprite;

	// Use this for initialization
	void Start () 
    {
        Sprite rndSprite = GetRandomSprite();

        // With a single sprite the loop is skipped and that sprite is used again.
        while (rndSprite == lastSprite && sprites.Length > 1)
        {
            rndSprite = GetRandomSprite();
        }
        GetComponent<SpriteRenderer>().sprite = rndSprite;
        lastSprite = rndSprite;
    }

    /**
   * Chooses a random sprite from the list defined in the Unity Editor.
   * 
   * @return A random Sprite from the list
   */
    private Sprite GetRandomSprite()
    {
        // The integer overload of Random.Range excludes its maximum, so every index stays in
        // bounds.
        return sprites[Random.Range(0, sprites.Length)];
    }
}
