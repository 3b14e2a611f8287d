// Stand-in of ImageEffectBase from Unity's standard assets (image effects), written from the calls in src/; not
// Unity's code. The base of a camera's image effect: its material is made, at the first use, from the shader set
// on the component.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;

    private Material effectMaterial;

    protected Material material
    {
        get
        {
            if (effectMaterial == null)
            {
                effectMaterial = new Material(shader);
            }
            return effectMaterial;
        }
    }
}
