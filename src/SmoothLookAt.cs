using UnityEngine;
using DG.Tweening;

public class SmoothLookAt : MonoBehaviour
{
  GameManager gm;

  public Transform t;
  public Transform target;
  public float followOffset;

    // Start is called before the first frame update
    void Start()
    {
      gm = GameManager.Instance;

      if (!t)
      {
        t = this.transform;
      }
    }

    // Update is called once per frame
    void Update()
    {
      if (!target && gm.laneManager.currentBall) {
        target = gm.laneManager.currentBall.transform;
      }

      // New tweens are started each frame, so the 1s durations act as smoothing toward a moving
      // target rather than a single move.
      if (target) {
      t.DOLookAt(target.position, 1.0f);
      t.DOMoveY(target.position.y + followOffset, 1.0f).SetEase(Ease.Linear);
      } else {
        // Without a target it eases toward looking at a point near the world origin, not ahead.
        t.DOLookAt(t.forward, 5).SetEase(Ease.Linear);
      }

    }
}
