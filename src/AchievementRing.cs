/*
 * Places one box per achievement in the unlock manager's list on a circle in the parent's local
 * Y-Z plane, pushed out along Z by radius, and sends each box its achievement through a SetName
 * message.
 */
using UnityEngine;


public class AchievementRing : MonoBehaviour
{
    GameManager gm;
    public float radius;
    public GameObject boxPrefab;
    public Transform parentObj;
    public void Start()
    {
        gm = GameManager.Instance;

        MakeCircle(gm.unlockManager.achievementList.Count);
    }

    private void MakeCircle(int numObjects)
    {
        parentObj.localPosition = new Vector3(0,0,radius);
        for (int _i = 0; _i < numObjects; _i++)
        {
            var box = Instantiate(boxPrefab, parentObj);
            // Angles are evenly spaced; with four achievements the boxes sit at 0, 90, 180 and 270
            // degrees.
            float radians = 2 * Mathf.PI / numObjects * _i;
            var vertical = Mathf.Sin(radians) * radius;
            var horizontal = Mathf.Cos(radians) * radius;
            box.transform.localPosition = new Vector3(0, vertical, horizontal);
            box.SendMessage("SetName",gm.unlockManager.achievementList[_i]);
        }
    }
}
