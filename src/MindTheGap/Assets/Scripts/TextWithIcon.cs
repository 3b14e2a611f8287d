/*
 * Centers a text mesh and an icon as one group. After recomputing the text bounds, it shifts this
 * object left by half the combined width, less a 0.2 margin. The icon is placed at the text width
 * plus half the icon width, minus the margin, to the right of this object's position.
 */
using UnityEngine;

public class TextWithIcon : MonoBehaviour
{
    private const float margin = 0.2f;
    [SerializeField]
    private GameObject iconNextToText;
    [SerializeField]
    private MeshFilter textMesh;


    /// <summary>
    /// Core function that updates the sprite's position based of the text width
    /// </summary>
    public void UpdatePosition()
    {
        textMesh.mesh.RecalculateBounds();

        // With text width 2 and icon width 1, the total is 2.8, so the text moves to local x -1.4
        // and the icon's center to 2.3 right of it.
        float totalWidth = renderer.bounds.size.x + iconNextToText.renderer.bounds.size.x - margin;
        DebugTORDALOR.Log("Size: " + totalWidth);
        DebugTORDALOR.Log("Text Size: " + renderer.bounds.size.x);
        DebugTORDALOR.Log("Icon Size: " + iconNextToText.renderer.bounds.size.x);
        transform.localPosition = new Vector2(-totalWidth / 2f, transform.localPosition.y);
        iconNextToText.transform.position = new Vector2(transform.position.x + renderer.bounds.size.x + iconNextToText.renderer.bounds.size.x / 2f - margin, iconNextToText.transform.position.y);
    }
}
