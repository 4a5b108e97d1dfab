/*
 * Updates the ball info panel every frame. In PreGame it shows the name, ability and remaining
 * count of the ball that would be taken next. Once a ball is thrown, it watches that ball's
 * abilityActivated flag and, on each change, swaps the ability light texture and plays particles
 * and sound. lastAbilityState holds the previous frame's flag, so effects fire only on changes.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class UI_BallInfoManager : MonoBehaviour
{
    GameManager gm;

    public TextMeshProUGUI ballCount;
    public TextMeshProUGUI currentBallText;
    public TextMeshProUGUI ability;
    public RawImage abilityLight;

    /// <summary>
    /// Three textures are read: index 0 when there is no ability or a single-use one has gone
    /// active, 1 with the green burst when the flag turns false, and 2 with the yellow burst when
    /// it turns true.
    /// </summary>
    public Texture[] lightTex;

    public ParticleSystem particleSysLight;
    public float radius;
    public float size;

    public Vector2 dropShadowOffset;

    BowlingBallScriptableObject lastBall;

    [SerializeField] AudioSource source;
    [SerializeField] bool lastAbilityState;

    private void Start()
    {
        gm = GameManager.Instance;
    }

    private void Update()
    {
        if (gm.currentState == GameState.PreGame)
        {
            currentBallText.enabled = true;
            BowlingBallScriptableObject tempball = gm.GetBallNoRemove();
            currentBallText.text = tempball.BallName;
            ability.text = tempball.AbilityType.ToString();

            int count;
            // TryGetValue leaves count at 0 when the ball is not a key, so a missing ball shows
            // "0".
            gm.ballDictionary.TryGetValue(tempball, out count);
            ballCount.gameObject.SetActive(true);
            // Counts above 9, and the ball named "Standard", show a dash instead of a number.
            if (count > 9 || tempball.BallName == "Standard")
            {
                ballCount.text = "-";
            }
            else
            {
                ballCount.text = count.ToString();
            }

            lastBall = tempball;
        }
        else
        {
            ballCount.gameObject.SetActive(false);
        }

        BowlingBall bowlingBall = gm.laneManager.currentBallScript;

        if (gm.currentState == GameState.PreGame)
        {
            // Forced to true on each PreGame frame; when the early return below follows, it stays
            // true, so a thrown ball whose flag starts false counts as a change and lights index
            // 1.
            lastAbilityState = true;
        }

        if (!bowlingBall || bowlingBall.ballData.AbilityType == BallAbilityType.None)
        {
            abilityLight.texture = lightTex[0];
            return;
        }

        if (gm.currentState == GameState.BallThrown)
        {
            if (bowlingBall.abilityActivated != lastAbilityState)
            {
                if (!bowlingBall.ballData.AbilitySingleUse)
                {
                    if (bowlingBall.abilityActivated)
                    {
                        abilityLight.texture = lightTex[2];
                        particleSysLight.startColor = Color.yellow;
                        particleSysLight.Play();
                    }
                    else
                    {
                        abilityLight.texture = lightTex[1];
                        source.Play();
                        particleSysLight.startColor = Color.green;
                        particleSysLight.Play();
                    }
                }
                else
                {
                    // Single-use balls play the green effect only when the flag turns false; when
                    // it turns true the light drops to index 0 with no effect.
                    if (!bowlingBall.abilityActivated)
                    {
                        abilityLight.texture = lightTex[1];
                        source.Play();
                        particleSysLight.startColor = Color.green;
                        particleSysLight.Play();
                    }
                    else
                    {
                        abilityLight.texture = lightTex[0];
                    }
                }
            }
        }

        lastAbilityState = bowlingBall.abilityActivated;
    }
}
