/*
 * TriggerSpring snaps the target to initialScale, then tweens it back to the scale it had at Start
 * with an in-elastic ease over the given seconds.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleTween : MonoBehaviour {

    public Vector3 initialScale = Vector3.one;
    public Transform target;

    Vector3 targetScale;

    void Start() {

        if (!target) {
            target = transform;
        } 
        
        targetScale = target.localScale;
    }

    public void TriggerSpring(float time) {
        target.localScale = initialScale;
        target.DOScale(targetScale, time).SetEase(Ease.InElastic);
    }
}
