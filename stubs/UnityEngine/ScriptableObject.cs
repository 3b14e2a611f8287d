// Stand-in of the Unity 4 engine (UnityEngine): ScriptableObject, the base of the assets that scripts define.
// Written for the calls in src/ (its scripts hold such assets, CCTextModifier, in serialized fields), not Unity's
// code. Such an asset is made with new; fields that hold it are copied as references by Instantiate.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
    }
}
