using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs in edit mode so the inspector toggles can create and clear copies without entering play
/// mode.
/// </summary>
[ExecuteInEditMode]
public class Replicator : MonoBehaviour {

    public int count = 5;

    public Vector3 offset;
    public Vector3 offsetRot;

    Vector3 currentOffset;
    Vector3 currentOffsetRot;

    Quaternion startRot;

    public List<GameObject> childList;

    public float delay = .5f;

    public bool replicateRealTime;
    public bool editorReplicate;
    public bool destroyChildren;

    // Start is called before the first frame update
    void Start() {

        currentOffset = transform.localPosition;
        startRot = transform.rotation;

        if(Application.isPlaying) {
            if(replicateRealTime)
            StartCoroutine(Replicate());
        }
    }

    // Update is called once per frame
    void Update() {

        if(editorReplicate) {

            // Earlier copies are removed first, so each request leaves exactly count copies.
            DestroyChildren();

            startRot = transform.rotation;

            StartCoroutine(Replicate());

            editorReplicate = false;
        }

        if (destroyChildren) {
            DestroyChildren();
            destroyChildren = false;
        }
    }

    /// <summary>
    /// DestroyImmediate is used because Destroy is not allowed in edit mode.
    /// </summary>
    void DestroyChildren() {

        foreach (var obj in childList) {
            DestroyImmediate(obj);
        }

        childList.Clear();
    }

    /// <summary>
    /// Each copy adds offset and offsetRot to the previous one, so copy i sits at the start plus
    /// i+1 offsets.
    /// </summary>
    IEnumerator Replicate() {

        currentOffsetRot = startRot.eulerAngles;
        currentOffset = transform.localPosition;

        for (int i = 0; i < count; i++) {
            currentOffset += offset;
            currentOffsetRot += offsetRot;

            // The position is given in world space but taken from localPosition, so the two only
            // line up when the parent is at the origin.
            var obj = Instantiate(gameObject, currentOffset, Quaternion.Euler(currentOffsetRot), transform.parent);
            // The Replicator is stripped from each copy so copies do not replicate themselves.
            DestroyImmediate(obj.GetComponent<Replicator>());
            childList.Add(obj);

            // In play mode copies appear one per delay, which is seconds of game time. Edit mode
            // never resumes a timed wait, so there all copies are made at once.
            if (Application.isPlaying)
                yield return new WaitForSeconds(delay);
        }

        yield return null;
    }
}
