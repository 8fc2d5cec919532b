// Stand-in for SpriteTextMesh, the third-party bitmap-font text component of the Unity asset store:
// only the text it is given is kept (the host prints it); no glyph mesh is built.
using UnityEngine;

public class SpriteTextMesh : MonoBehaviour
{
    public string Text { get; set; }
}
