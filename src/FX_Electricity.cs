using UnityEngine;

public class FX_Electricity : MonoBehaviour
{
    private LineRenderer lineRend;

    public Transform pos1;
    public Transform pos2;
    // Start is called before the first frame update
    void Start()
    {
        if (!lineRend)
        {
            lineRend = GetComponent<LineRenderer>();
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // If either end is missing, the line keeps its last positions.
        if (pos1 && pos2)
        {
            lineRend.SetPosition(0, pos1.position);
            lineRend.SetPosition(1, pos2.position);
        }

    }
}
