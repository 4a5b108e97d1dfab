/*
 * Moves a follow object around player in FixedUpdate and copies the main camera's rotation each
 * step. It normally lags behind: it holds still within distance and moves toward a point yOffset
 * above the player when farther away. It moves three times faster past 1.5 times distance and
 * jumps behind the player past 3 times distance. Pressing AimCamera sets z, which moves it to the
 * point behind the player at 200 units per second until it arrives.
 */
using UnityEngine;

public class OOTCamera : MonoBehaviour
{
    public GameObject player;
    public float distance;
    public float lookSpeed = 1;
    public float speed;
    public float yOffset;

    public Camera cam;

    GameManager gm;

    [SerializeField] bool z = false;
    [Header("Debug")]
    public float currentDistance;
    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        gm = GameManager.Instance;
    }

    // Update is called once per frame
    void Update()
    {
        if(!z && gm.characterActions.AimCamera.WasPressed)
        {
            z = true;
        }
        
    }


    private void FixedUpdate()
    {
        transform.rotation = cam.transform.rotation;
        Vector3 camPos = transform.position;
        Vector3 playerPos = player.transform.position;

        float dist = Vector3.Distance(playerPos, camPos);

        // This is the point behind the player along its forward direction; for example, forward
        // (0,0,1), distance 5, yOffset 2 and a player at the origin give (0, 2, -5).
        Vector3 pos = playerPos - new Vector3(player.transform.forward.x * (distance), player.transform.forward.y - yOffset, player.transform.forward.z * (distance));

        if (z)
        {
            camPos = Vector3.MoveTowards(camPos, pos, 200f * Time.deltaTime);
            Debug.Log("Camera Z Press");

            if(camPos == pos)
            {
                // z clears only when the position exactly equals the target, which MoveTowards
                // reaches once the remaining gap is within one step.
                z = false;
            }
        }
        else
        {
            if (dist < distance)
            {
                camPos = transform.position;
            }
            else if(dist > distance * 1.5)
            {
                camPos = Vector3.MoveTowards(camPos, new Vector3(playerPos.x, playerPos.y + yOffset, playerPos.z), speed * 3f * Time.deltaTime);
            }
            else if(dist < distance * 1.5 && dist > distance)
            {
                camPos = Vector3.MoveTowards(camPos, new Vector3(playerPos.x, playerPos.y + yOffset, playerPos.z), speed * Time.deltaTime);
            }

            // This is checked after the speed bands, so a far camera snaps behind the player
            // instead of creeping toward it.
            if(dist > distance * 3)
            {
                camPos = pos;
            }
        }


        transform.position = camPos;
        // currentDistance is the distance measured before this step's move.
        currentDistance = dist;
    }

}
