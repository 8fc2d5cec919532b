// Stand-in for SpriteTextMesh, a third-party bitmap-font text component: keeps its text.
using UnityEngine;

public class SpriteTextMesh : MonoBehaviour
{
    public string Text { get; set; }
}
