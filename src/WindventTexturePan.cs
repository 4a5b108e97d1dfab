/*
 * Each frame, scrolls this renderer's texture vertically by baseSpeed times the linked vent's
 * windStrength; for example, -0.1 × 10 gives -1.
 */
using UnityEngine;

public class WindventTexturePan : MonoBehaviour
{
  public float baseSpeed = -0.1f;
  public WindVentRB ventScript;
  Renderer rend;
  MaterialPropertyBlock block;


  void Start()
  {
    rend = GetComponent<Renderer>();
    block = new MaterialPropertyBlock();
  }

    // Update is called once per frame
    void Update()
    {
      rend.GetPropertyBlock(block);
      // Reading windStrength every frame keeps the scroll in step with changes made to the vent at
      // runtime.
      block.SetVector("_UVAnimationParameters", new Vector4(0, baseSpeed * ventScript.windStrength, 0, 0));
        rend.SetPropertyBlock(block);
    }
}
