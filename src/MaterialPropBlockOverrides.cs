/*
 * Once in Start, writes scrollSpeed into the renderer's UV animation parameters through a property
 * block, with z and w zero, so later scrollSpeed changes have no effect.
 */
using UnityEngine;

public class MaterialPropBlockOverrides : MonoBehaviour
{
    MaterialPropertyBlock block1;
    public Renderer rend1;

    bool setScroll;
    public Vector2 scrollSpeed;

    void Start()
    {
        block1 = new MaterialPropertyBlock();
        if (rend1)
        {
            rend1.GetPropertyBlock(block1);
            block1.SetVector("_UVAnimationParameters", new Vector4(scrollSpeed.x, scrollSpeed.y, 0, 0));
            rend1.SetPropertyBlock(block1);
        }
    }
}
