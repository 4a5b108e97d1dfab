/*
 * Hands out the first inactive object in a fixed array. It returns null with a warning when there
 * is no array, when the array is empty or when every object is active. It does not activate the
 * object, so the caller must do so or the next call returns the same one.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviour
{
    public GameObject[] objectPool;
    GameManager gm;

    void Start()
    {
        gm = GameManager.Instance;
    }

    public GameObject GetFreeObject()
    {

        if(objectPool == null)
        {
            Debug.LogWarning(name + " has no pool!");
            return null;
        }

        if(objectPool.Length == 0)
        {
            Debug.LogWarning(name + " : pool is empty!");
            return null;
        }

        for (int i = 0; i < objectPool.Length; ++i)
        {
            if (objectPool[i].activeSelf == false)
            {
                return objectPool[i];
            }
        }

        Debug.LogWarning(name + " has not enough objects in pool!");
        return null;

    }


}
