/*
 * Holds only serialized settings and has no behaviour of its own: prefabs to choose from, a tag, a
 * layer mask that defaults to layer 0 only, counts, radius, spread, sizes, an offset and several
 * flags.
 */
using UnityEngine;

public class PlacementSystem : MonoBehaviour
{

    public GameObject[] prefab;
    public string prefabTag;
    public bool randomizePrefab;
    public LayerMask layerMask = 1;
    public int maxRage = 1;
    public int minRage;
    public float radius = 1;
    public float spread = 1;
    public int amount = 1;
    public int toInstantiate;
    public float size = 0.1f;
    public bool canPlaceOver;
    public bool canAling;
    public float positionOffset = 2;
    public float randomSize = 0.5f;
    public bool isRandomS;
    public bool isRandomR;
    public bool hideInHierarchy;

}
