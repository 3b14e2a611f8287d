/*
 * Wobbles its transform each frame from the time since level load, by scaling, rotating or both.
 */
using UnityEngine;

public class BalloonWobble : MonoBehaviour {
    [SerializeField] private float speed;
    [SerializeField] private float amplitude;
    [SerializeField] private bool scale;
    [SerializeField] private bool rotate;


    private void Update() {
        if (scale) {
            ScaleWobble();
        }
        if (rotate) {
            RotateWobble();
        }
    }

    public void ScaleWobble() {
        // Each axis swings between 1 and 1 + 2 * amplitude, a quarter cycle apart; amplitude 0.1
        // gives 1.0 to 1.2.
        transform.localScale = new Vector3(1 + 1f * amplitude + Mathf.Cos(Time.timeSinceLevelLoad * speed) * amplitude, 1 + 1f * amplitude + Mathf.Sin(Time.timeSinceLevelLoad * speed) * amplitude, 1);
    }

    public void RotateWobble() {
        // Tilts about x between 1 and 1 + 200 * amplitude degrees, replacing any other rotation.
        transform.rotation = Quaternion.Euler(new Vector3(1 + 1f * amplitude * 100 + Mathf.Cos(Time.timeSinceLevelLoad * speed) * amplitude * 100, 1, 1));
    }
}
