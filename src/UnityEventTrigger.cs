/*
 * Fires triggerEnter or triggerExit when a collider enters or leaves this trigger, filtered by the
 * tags in tagArray.
 */
using UnityEngine;
using UnityEngine.Events;

public class UnityEventTrigger : MonoBehaviour
{
    public UnityEvent triggerEnter;
    public UnityEvent triggerExit;
    public string[] tagArray;

    private void OnTriggerEnter(Collider other)
    {
        bool hasTag = false;

        // A null tagArray lets every collider through, while an empty non-null array matches
        // nothing, so the event never fires.
        if(tagArray != null)
        {
            foreach(string tag in tagArray)
            {
                // The loop does not stop at a match; any one matching tag is enough to fire the
                // event.
                if (other.gameObject.CompareTag(tag))
                {
                    hasTag = true; 
                }
            }

            if(hasTag == true)
            {
                triggerEnter.Invoke();
            }
        }

        else
        {
            triggerEnter.Invoke();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        bool hasTag = false;

        if (tagArray != null)
        {
            foreach (string tag in tagArray)
            {
                if (other.gameObject.CompareTag(tag))
                {
                    hasTag = true;
                }
            }

            if (hasTag == true)
            {
                triggerExit.Invoke();
            }
        }

        else
        {
            triggerExit.Invoke();
        }
    }
}
