/*
 * Configures the two menu skyboxes at Start. For each enabled one it sets the texture, vertical
 * offset and tint on its PSX_Skybox. Each flag is passed to the manager's enable call either way,
 * so a disabled skybox keeps whatever settings it already had.
 */
using UnityEngine;

public class StageSkybox : MonoBehaviour {

    GameManager gm;

    public Texture skyboxTex;
    public Texture skyboxTex2;
    public Color skyboxCol = new Color(1f, 1f, 1f, 1f);
    public Color skyboxCol2 = new Color(1f, 1f, 1f, 1f);

    public bool enableSkybox = false;
    public bool enableSkybox2 = false;

    public float Voffset;
    public float Voffset2;

    // Start is called before the first frame update
    void Start() {
        gm = GameManager.Instance;

        if (enableSkybox) {
            PSX_Skybox skybox = gm.uiMenuManager.Skybox.GetComponent<PSX_Skybox>();
            skybox.img.texture = skyboxTex;
            skybox.offset_RotV = Voffset;
            skybox.texCol = skyboxCol;
        }

        gm.uiMenuManager.SkyboxEnable(enableSkybox);

        if (enableSkybox2) {
            PSX_Skybox skybox2 = gm.uiMenuManager.Skybox2.GetComponent<PSX_Skybox>();
            skybox2.img.texture = skyboxTex2;
            skybox2.offset_RotV = Voffset2;
            skybox2.texCol = skyboxCol2;
        }

        gm.uiMenuManager.Skybox2Enable(enableSkybox2);
    }
}
