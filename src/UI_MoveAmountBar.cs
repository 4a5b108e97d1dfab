/*
 * While a ball is thrown, stretches a bar's width to half the ball's moveAmount; otherwise it
 * hides the bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MoveAmountBar : MonoBehaviour
{
	GameManager gm;

	public Image bar;

	BowlingBall currentBallScript;

	private void Start()
	{
		gm = GameManager.Instance;
	}

	private void Update()
	{
		if (gm.currentState == GameState.BallThrown &&
			gm.laneManager.currentBall)
		{
			if(!currentBallScript)
            {
				currentBallScript = gm.laneManager.currentBall.GetComponent<BowlingBall>();
            }
			bar.enabled = true;
			// For example, a moveAmount of 200 gives a width of 100, with the height unchanged.
			bar.rectTransform.sizeDelta = new Vector2(((currentBallScript.moveAmount)*0.5f), bar.rectTransform.sizeDelta.y);
		}
		else
		{
			bar.enabled = false;
		}
	}
}
