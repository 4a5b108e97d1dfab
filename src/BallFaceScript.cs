/*
 * Sets one expression texture as the renderer's _MainTex through a property block; index must be
 * within expressions.
 */
using UnityEngine;

public class BallFaceScript : MonoBehaviour {
    public Texture[] expressions;
    public Renderer rend;
    public void SetExpression(int index) {
        MaterialPropertyBlock mpb = new MaterialPropertyBlock();
        rend.GetPropertyBlock(mpb);
        mpb.SetTexture("_MainTex", expressions[index]);
        rend.SetPropertyBlock(mpb);
    }
}
