/*
 * Persistent singleton: the first instance survives scene loads and starts inactive, and later
 * copies are destroyed. While it is active, it holds a spawned player object as a child, sets
 * currentlySnapped, asks GameController to deactivate ads, and pauses the game on every frame
 * whose state is INGAME. Disabling it undoes the spawn, the flag and the ad setting.
 */
using UnityEngine;

public class SnapView : MonoBehaviour
{
    public static SnapView instance = null;
    public void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            gameObject.SetActive(false);
            // Cached here because SetLogoScale reaches it through the static instance.
            snapViewWobbleComp = snapViewLogo.GetComponent<Wobble>();
        }
        else
        {
            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }

    public const float LOGOSCALE_SNAPPED = 0.35f;
    public const float LOGOSCALE_FILLED = 0.45f;

    [SerializeField]
    private GameObject SnapPlayerPrefab;
    [SerializeField]
    private GameObject snapViewLogo;
    private Wobble snapViewWobbleComp;
    private GameObject snapPlayerInstance;
    public static bool currentlySnapped = false;

    private void OnEnable()
    {
        if (instance != null)
        {
            snapPlayerInstance = Instantiate(SnapPlayerPrefab) as GameObject;
            snapPlayerInstance.transform.parent = transform;
            
        }
        currentlySnapped = true;
        GameController.instance.SetDeactivateAdsOnSnapView(true);
    }

    private void OnDisable()
    {
        if (snapPlayerInstance != null)
        {
            Destroy(snapPlayerInstance);
        }
        currentlySnapped = false;
        GameController.instance.SetDeactivateAdsOnSnapView(false);
    }

    public static void SetLogoScale(float logoScale)
    {
        if (instance != null)
        {
			// z is fixed at 1, so only the logo's x and y scale change.
			instance.snapViewWobbleComp.SetBasicScale(new Vector3(logoScale, logoScale, 1));
        }
    }

    void Update()
    {
        if (GameController.currentGameState == GameState.INGAME)
        {
            LevelController.PauseGame();
        }
    }

}
