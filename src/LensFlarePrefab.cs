using UnityEngine;

public class LensFlarePrefab : MonoBehaviour
{
    public AnimationCurve sizeCurve = new AnimationCurve();
    public Gradient colorGradient;

    public RectTransform[] flares;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
