/*
 * Checks bowling-ball abilities on a lane: the heavy ball's timed explosion, the one-press
 * abilities, and the repeatable gravity push. Data builds a ball asset by field name with a given
 * type, power and single-use flag and a 0.1 s cooldown. Thrown launches the ball, and Space
 * triggers its ability.
 */
using Example;
using UnityEngine;
using Xunit;

public class BallAbilitiesTests : GameTest {
    static BowlingBallScriptableObject Data(BallAbilityType type, float power, bool singleUse = true) =>
        SceneKit.Asset<BowlingBallScriptableObject>(type.ToString(), ("ballName", type.ToString()), ("abilityType", type),
            ("abilityPower", power), ("abilitySingleUse", singleUse), ("abilityCooldown", 0.1f));

    [Fact]
    public void TheLaneHeavyBallExplodesAfterItsFuseBlastingThePinsAndEndingTheRoll() {
        GameManager gm = Lane();
        gm.BallNext();
        BowlingBall ball = Thrown(gm);
        Assert.Equal(BallAbilityType.Explode, ball.ballData.AbilityType);

        // The roll has not ended 1.5 s after Space, but it has after 0.7 s more, so the fuse falls
        // between those times.
        Hold(KeyCode.Space);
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

        Hold(KeyCode.Space);
        // Power 4 is expected as a velocity change of 4 upward for the jumps or 4 forward for
        // Boost, and as a scale of 4 for Grow, read after 0.6 s.
        AssertNear(new Vector3(dx, dy, dz), rb.velocity - before);

        var pins = gm.laneManager.pinSetScript.pins;
        var hit = new GameObject("Hit") { tag = hitTag };
        hit.AddComponent<Rigidbody>();
        // After this downward hit, only JumpBlast and Boost are expected to set pin 1 moving and
        // to show a pooled shockwave.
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

        Hold(KeyCode.Space);
        Run(0.3f);
        // A negative dot product with the gravity force means the push works against gravity.
        Assert.True(Vector3.Dot(rb.velocity - before, ball.gravityForce.force) < 0);

        // The second press comes after the 0.1 s cooldown and switches the push off, so velocity
        // stays the same for the next 0.3 s.
        Hold(KeyCode.Space);
        Vector3 off = rb.velocity;
        Run(0.3f);
        Assert.Equal(off, rb.velocity);
    }
}
