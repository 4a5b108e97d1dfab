/*
 * Checks each lane hazard against a ball thrown and set rolling at 10 units/s along z. Collisions
 * are built by hand from the ball's collider and velocity, and trigger messages are sent with its
 * collider. One test runs the ball through a bumper, speed zone, wind vent, bush, breakable crate,
 * breakable car and tag-filtered event gate in turn. A second shows a slow hit leaves the crate
 * whole.
 */
using UnityEngine;
using Xunit;

public class HazardsTests : GameTest {
    GameManager gm;
    GameObject ball;
    Rigidbody rb;

    void RollingBall() {
        gm = Lane();
        ball = Thrown(gm).gameObject;
        rb = ball.GetComponent<Rigidbody>();
        rb.velocity = new Vector3(0, 0, 10);
    }

    /// <summary>
    /// The hand-built collision has the ball's collider, relative velocity opposite to the ball's,
    /// and one contact at the ball's centre with the given normal.
    /// </summary>
    Collision Hit(Vector3 normal) => new Collision {
        collider = ball.GetComponent<Collider>(), relativeVelocity = -rb.velocity,
        contacts = new[] { new ContactPoint { point = ball.transform.position, normal = normal } }
    };

    [Fact]
    public void EachHazardActsOnTheBallThatTouchesIt() {
        RollingBall();
        Collider col = ball.GetComponent<Collider>();
        Bumper bumper = Make<Bumper>();
        bumper.gameObject.AddComponent<AudioSource>();
        bumper.transform.position = ball.transform.position + new Vector3(1, 0, 0);
        SpeedZone zone = Make<SpeedZone>();
        zone.triggerOnce = true;
        zone.forceMode = ForceMode.VelocityChange;
        zone.fxType = BallFXType.Boost;
        WindVentRB vent = Make<WindVentRB>();
        vent.windStrength = 0.001f;
        vent.forceMode = ForceMode.VelocityChange;
        Obstacle_Bush bush = Make<Obstacle_Bush>();
        // slowForce is scaled by the ball's mass.
        bush.slowForce = 25 * rb.mass;
        Obstacle_Breakable crate = Make<Obstacle_Breakable>();
        crate.gameObject.AddComponent<BoxCollider>();
        CarBreakable car = Make<CarBreakable>();
        car.destroyedPrefab = Prefab<Rigidbody>("Wreck").gameObject;
        car.destroyedPrefab.tag = "Wreck";
        UnityEventTrigger gate = Make<UnityEventTrigger>();
        gate.tagArray = new[] { "Ball" };
        int entered = 0;
        gate.triggerEnter.AddListener(() => entered++);
        // One step lets every hazard start before any message is sent.
        Engine.Step(1 / 60f);

        bumper.SendMessage("OnCollisionEnter", Hit(Vector3.right));
        // The bumper sets x to -60 × fixedDeltaTime against the contact normal and leaves z at 10.
        // It also plays its sound and sends "_EXT01" to its animation graph.
        Assert.Equal(new Vector3(-60 * Time.fixedDeltaTime, 0, 10), rb.velocity);
        Assert.True(bumper.GetComponent<AudioSource>().isPlaying);
        Assert.Contains("_EXT01", bumper.animFSM.SentEvents);

        // Velocity is reset only here. Each later hazard acts on what the one before left: the
        // zone doubles 10 to 20, the vent adds 1 in y, and the bush halves (0, 1, 20) to (0, 0.5,
        // 10).
        rb.velocity = new Vector3(0, 0, 10);
        zone.SendMessage("OnTriggerEnter", col);
        Assert.Equal(new Vector3(0, 0, 20), rb.velocity);
        Assert.True(ball.transform.Find("particlesBoost").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Played(gm.audioManager.positionedSources, zone.clip));

        vent.SendMessage("OnTriggerStay", col);
        Assert.Equal(new Vector3(0, 1, 20), rb.velocity);

        bush.SendMessage("OnTriggerEnter", col);
        Assert.Equal(new Vector3(0, 0.5f, 10), rb.velocity);
        Assert.True(Played(gm.audioManager.positionedSources, bush.clip));
        // After four rustle times and a little more, the bush's child is back at -90° about x,
        // within 1°.
        Run(4 * bush.rustleTime + 0.1f);
        Assert.InRange(Quaternion.Angle(Quaternion.Euler(-90, 0, 0), bush.child.rotation), 0f, 1f);

        // The hit breaks the crate: its sprites hide, its collider is disabled and its particles
        // play.
        crate.SendMessage("OnCollisionEnter", Hit(Vector3.back));
        Assert.False(crate.sprites.activeSelf);
        Assert.False(crate.GetComponent<Collider>().enabled);
        Assert.True(crate.pSys.isPlaying);

        Collision carHit = Hit(Vector3.back);
        car.SendMessage("OnCollisionEnter", carHit);
        // The car is gone a step after the hit. Its wreck, found by the "Wreck" tag, moves at the
        // collision's relative velocity, and the first pooled explosion is active.
        Engine.Step(1 / 60f);
        Assert.True(car == null);
        Assert.Equal(carHit.relativeVelocity, GameObject.FindWithTag("Wreck").GetComponent<Rigidbody>().velocity);
        Assert.True(gm.poolExplosion.objectPool[0].activeSelf);

        gate.SendMessage("OnTriggerEnter", col);
        // The gate counts only colliders tagged "Ball", so the untagged pin collider leaves the
        // count at 1.
        gate.SendMessage("OnTriggerEnter", new GameObject("Pin").AddComponent<BoxCollider>());
        Assert.Equal(1, entered);
    }

    [Fact]
    public void ASlowHitLeavesTheBreakableStanding() {
        RollingBall();
        Obstacle_Breakable crate = Make<Obstacle_Breakable>();
        crate.gameObject.AddComponent<BoxCollider>();
        Engine.Step(1 / 60f);
        // The ball's speed is set to 90% of minimumBreakVel / mass, so the hit falls just short of
        // breaking the crate.
        rb.velocity = new Vector3(0, 0, crate.minimumBreakVel / rb.mass * 0.9f);
        crate.SendMessage("OnCollisionEnter", Hit(Vector3.back));
        Assert.True(crate.sprites.activeSelf);
        Assert.False(crate.pSys.isPlaying);
    }
}
