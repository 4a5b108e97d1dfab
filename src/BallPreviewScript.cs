/*
 * Shows the ball data GameManager would hand out next, rebuilding the display only when that data
 * changes. Each rebuild instantiates a child from ballPreview and applies the mesh, materials and
 * rotation offset. Balls named Default or Standard are shown with the default skin. That is either
 * the skin's prefab, with the plain display hidden, or the skin's mesh and material with texture
 * and colour overrides.
 */
using UnityEngine;

public class BallPreviewScript : MonoBehaviour {
    private GameManager gm;
    public GameObject ballPreview;
    BowlingBallScriptableObject lastBall;
    MeshFilter meshFilt;
    Renderer rend;
    GameObject currentDisplay;
    GameObject skinPrefab;


    void Start() {
        gm = GameManager.Instance;
    }
    void Update() {
        BowlingBallScriptableObject bowlingBallData = gm.GetBallNoRemove();
        // This is a reference comparison. The first frame always builds because lastBall starts
        // null.
        if(lastBall != bowlingBallData) {
            Destroy(currentDisplay);
            SetBallData(bowlingBallData);
            lastBall = bowlingBallData;
        }
       
    }

    public void SetBallData(BowlingBallScriptableObject bowlingBallData) {
        // Update destroys only currentDisplay, so the skin prefab instance is removed here.
        if(skinPrefab) { Destroy(skinPrefab); }
        currentDisplay = Instantiate(ballPreview, transform);
        rend = currentDisplay.GetComponent<Renderer>();
        meshFilt = currentDisplay.GetComponent<MeshFilter>();
        transform.localEulerAngles = bowlingBallData.PreviewRotationOffset;

        meshFilt.mesh = bowlingBallData.BallModel;
        rend.material = bowlingBallData.BallMaterial;
        if (bowlingBallData.UseHoleMaterial) {
            // The second material slot is for the holes.
            rend.materials = new[] { bowlingBallData.BallMaterial, bowlingBallData.HoleMaterial };
        } else {
            rend.materials = new[] { bowlingBallData.BallMaterial };
        }
        if(bowlingBallData.BallName == "Default" || bowlingBallData.BallName == "Standard") {
            // SetBallData can be called from outside before Start has set gm.
            if(!gm) { gm = GameManager.Instance; }
            if (gm.defaultSkin.Prefab != null) {
                // The display is hidden rather than destroyed, so Update's Destroy(currentDisplay)
                // still cleans it up later.
                currentDisplay.gameObject.SetActive(false);
                skinPrefab = Instantiate(gm.defaultSkin.Prefab, currentDisplay.transform.parent);
            } else {
                meshFilt.mesh = gm.defaultSkin.BallModel;
                rend.materials = new[] { gm.defaultSkin.BallMaterial, bowlingBallData.HoleMaterial };
                MaterialPropertyBlock mpb = new MaterialPropertyBlock();
                // Overrides go on material slot 0 only, which leaves the hole material untouched.
                rend.GetPropertyBlock(mpb, 0);
                mpb.SetTexture("_MainTex", gm.defaultSkin.BallTexture);
                mpb.SetColor("_MainColor", gm.defaultSkin.MainColor);
                if (gm.defaultSkin.ReflectionMap != null) {
                    mpb.SetTexture("_ReflectionTexture", gm.defaultSkin.ReflectionMap);
                }
                if (gm.defaultSkin.EmissionMap != null) {
                    mpb.SetTexture("_EmissionTexture", gm.defaultSkin.EmissionMap);
                    mpb.SetColor("_EmissionColor", gm.defaultSkin.EmissionColor);
                }

                rend.SetPropertyBlock(mpb, 0);
            }
        }
    }

    private void ClearBall() {
        
    }
}
