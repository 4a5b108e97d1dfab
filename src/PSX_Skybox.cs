/*
 * Scrolls and rotates a RawImage background to follow three transforms. The yaw of objRot and the
 * pitch of objRot_vert choose the UV offset, and the roll of objRot_Z turns the image the opposite
 * way. FixedUpdate applies this, along with the tint, on every physics step, and ScrollBG can
 * drive the horizontal offset from a curve over time.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class PSX_Skybox : MonoBehaviour
{
    private GameManager gm;

    [SerializeField] public Transform objRot;
    public float offset_Rot;

    public Transform objRot_vert;
    public float offset_RotV;

    public Transform objRot_Z;

    public float stepMultiplier = 10f;
    public float speedMultiplier = 1f;
    public float speedMultiplier_V = 1f;
    public float speedMultiplier_Z = 1f;

    public float bg_Width = 1f;
    public float bg_Height = 1f;

    public RawImage img;
    public Color texCol;

    public Vector3 lastFwd = Vector3.forward;
    public Vector3 lastFwd2 = Vector3.forward;

    [Header("Total Rotations")]
    public float totalRotX;
    public float totalRotY;

    [Header("Scroll")]
    public float scrollX;
    public AnimationCurve curve;
    private float time;

    // Start is called before the first frame update
    void Start()
    {
        img = GetComponent<RawImage>();
    }

    void FixedUpdate()
    {
        RoundRotation(stepMultiplier);

        img.color = texCol;
    }

    public void RoundRotation(float multiplier)
    {
        // eulerAngles.x lies between 0 and 360, so adding 180 and wrapping values above 360 shifts
        // it by half a turn; for example, 270 becomes 450 and then 90.
        float clampedRot1 = objRot_vert.rotation.eulerAngles.x + 180;
        if (clampedRot1 > 360)
        {
            clampedRot1 -= 360;
        }
        float yAngle = clampedRot1 * speedMultiplier_V;
        
        float xAngle = NormalizeValue.Normalize((objRot.rotation.eulerAngles.y * (speedMultiplier)) + 0.01f, 0, 360);
        float yAngle2 = NormalizeValue.Normalize(yAngle, 0, 360, true);

        // Flooring after scaling snaps the offsets to steps of 1/multiplier for a stepped look;
        // with a multiplier of 10, 0.537 becomes floor(5.37)/10 = 0.5.
        xAngle = (Mathf.Floor(xAngle * multiplier)) / multiplier;
        yAngle2 = (Mathf.Floor(yAngle2 * multiplier)) / multiplier;

        img.uvRect = new Rect(xAngle + offset_Rot, yAngle2 + offset_RotV, bg_Width, bg_Height);

        img.rectTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, -objRot_Z.rotation.eulerAngles.z));


    }

    public void ScrollBG()
    {
        time += Time.deltaTime * scrollX;
        offset_Rot = curve.Evaluate(time);
    }
}
