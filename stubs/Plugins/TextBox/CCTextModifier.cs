// Stand-in of Catlike Coding's Text Box CCTextModifier, written from the calls in src/; not Text Box's code.
// A modifier asset that a CCText can be given; the scripts only hold modifiers and hand them to texts.
using UnityEngine;

public class CCTextModifier : ScriptableObject
{
}
