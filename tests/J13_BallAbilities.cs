using Example;
using UnityEngine;
using Xunit;

public class J13_BallAbilities : GameTest {
    static ObjectPool Pool(string name) {
        ObjectPool pool = Make<ObjectPool>(name);
        pool.objectPool = new[] { new GameObject(name + " Item") };
        pool.objectPool[0].SetActive(false);
        return pool;
    }

    // Launches the selected ball and unlocks its ability, as the turn flow does once the ball is thrown.
    static BowlingBall Thrown(GameManager gm, BowlingBallScriptableObject data = null) {
        gm.poolExplosion = Pool("Explosions");
        gm.poolShockwave = Pool("Shockwaves");
        if (data != null) {
            gm.AddBall(data);
            gm.ballIndex = gm.ballLineup.IndexOf(data);
        }
        gm.powerMeter.fillPercentPower = 0.5f;
        gm.LaunchBall();
        gm.currentState = GameState.BallThrown;
        Engine.Step(1 / 60f);
        BowlingBall ball = gm.laneManager.currentBall.GetComponent<BowlingBall>();
        ball.abilityActivated = false;
        return ball;
    }

    static BowlingBallScriptableObject Data(BallAbilityType type, float power, bool singleUse = true) =>
        SceneKit.Asset<BowlingBallScriptableObject>(type.ToString(), ("ballName", type.ToString()), ("abilityType", type),
            ("abilityPower", power), ("abilitySingleUse", singleUse), ("abilityCooldown", 0.1f));

    static void PressAbility() {
        Input.PressKey(KeyCode.Space);
        Engine.Step(1 / 60f);
        Input.ReleaseKey(KeyCode.Space);
    }

    [Fact]
    public void TheLaneHeavyBallExplodesAfterItsFuseBlastingThePinsAndEndingTheRoll() {
        GameManager gm = Lane();
        gm.BallNext();
        BowlingBall ball = Thrown(gm);
        Assert.Equal(BallAbilityType.Explode, ball.ballData.AbilityType);

        PressAbility();
        Run(1.5f);
        Assert.DoesNotContain("EndReached", gm.turnFlowFSM.SentEvents);
        Run(0.7f);

        Assert.All(gm.laneManager.pinSetScript.pins, p => Assert.True(p.GetComponent<Rigidbody>().velocity.magnitude > 1));
        Assert.Contains("EndReached", gm.turnFlowFSM.SentEvents);
        Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
        Assert.True(gm.poolExplosion.objectPool[0].activeSelf);
        Assert.False(ball.GetComponent<SphereCollider>().enabled);
    }

    [Theory]
    [InlineData(BallAbilityType.Jump, "Lane", 0, 4, 0, 1, false)]
    [InlineData(BallAbilityType.JumpBlast, "Lane", 0, 4, 0, 1, true)]
    [InlineData(BallAbilityType.Boost, "Pin", 0, 0, 4, 1, true)]
    [InlineData(BallAbilityType.Grow, "Lane", 0, 0, 0, 4, false)]
    public void EachAbilityActsOnTheBallAndBlastAbilitiesHitThePinsOnTheNextContact(
            BallAbilityType type, string hitTag, float dx, float dy, float dz, float scale, bool pinsBlasted) {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm, Data(type, 4));
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        ball.transform.position = new Vector3(0, 0.3f, 18.1f);
        Vector3 before = rb.velocity;

        PressAbility();
        Assert.True(Vector3.Distance(new Vector3(dx, dy, dz), rb.velocity - before) < 1e-3f);

        var pins = gm.laneManager.pinSetScript.pins;
        var hit = new GameObject("Hit") { tag = hitTag };
        hit.AddComponent<Rigidbody>();
        ball.SendMessage("OnCollisionEnter", new Collision {
            gameObject = hit, relativeVelocity = new Vector3(0, -5, 0),
            contacts = new[] { new ContactPoint { point = ball.transform.position, normal = Vector3.up } } });
        Assert.Equal(pinsBlasted, pins[1].GetComponent<Rigidbody>().velocity != Vector3.zero);
        Assert.Equal(pinsBlasted, gm.poolShockwave.objectPool[0].activeSelf);

        Run(0.6f);
        Assert.Equal(scale, ball.transform.localScale.x, 3);
    }

    [Fact]
    public void GravityAbilityPushesAgainstGravityUntilPressedAgainAfterItsCooldown() {
        GameManager gm = Lane();
        BowlingBall ball = Thrown(gm, Data(BallAbilityType.Gravity, 1, singleUse: false));
        Rigidbody rb = ball.GetComponent<Rigidbody>();
        Vector3 before = rb.velocity;

        PressAbility();
        Run(0.3f);
        Assert.True(Vector3.Dot(rb.velocity - before, ball.gravityForce.force) < 0);

        PressAbility();
        Vector3 off = rb.velocity;
        Run(0.3f);
        Assert.Equal(off, rb.velocity);
    }
}
