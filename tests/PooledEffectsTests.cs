/*
 * Pooled effects are checked through the explosion and shockwave pools. GetPoolExplosion must skip
 * active objects, activate the first free one at the given position with a default scale of 0.5,
 * and use a scale argument instead when one is given. GetPoolShockwave must point the wave's up
 * axis along the given direction. The explosion's animation-event methods must rotate it at
 * random, set emission map 1, play its particles and play a positioned sound at its spot, and
 * DisableObject must free it for reuse.
 */
using UnityEngine;
using Xunit;

public class PooledEffectsTests : GameTest {
    [Fact]
    public void AFreeExplosionIsPlacedActivatedAndPlaysItsAnimationEvents() {
        GameManager gm = Game();
        // Slot 0 is marked busy, so the explosion pool should hand out slot 1.
        gm.poolExplosion.objectPool[0].SetActive(true);
        Engine.Step(1 / 60f);

        gm.GetPoolExplosion(new Vector3(1, 2, 3));
        GameObject boom = gm.poolExplosion.objectPool[1];
        Assert.True(boom.activeSelf);
        Assert.False(gm.poolExplosion.objectPool[2].activeSelf);
        Assert.Equal(new Vector3(1, 2, 3), boom.transform.position);
        Assert.Equal(Vector3.one * 0.5f, boom.transform.localScale);

        gm.GetPoolShockwave(new Vector3(0, 1, 0), Vector3.right);
        Transform wave = gm.poolShockwave.objectPool[0].transform;
        Assert.True(wave.gameObject.activeSelf);
        AssertNear(Vector3.right, wave.up, 1e-4f);

        // The explosion's animation calls these by name.
        var fx = boom.GetComponent<ExplosionAnimEvents>();
        Quaternion before = boom.transform.rotation;
        // The events are sent by name, in the same way the animation calls them.
        foreach (string e in new[] { "SetRandomRot", "Map2", "PlayParticles", "PlaySFXPositioned" }) boom.SendMessage(e);
        Assert.True(Quaternion.Angle(before, boom.transform.rotation) > 1f);
        Assert.Same(fx.emissionMaps[1], Block(fx.targetRend).GetTexture("_EmissionTexture"));
        Assert.True(fx.particles.isPlaying);
        Assert.Contains(Playing(gm.audioManager.positionedSources, fx.clip), s => s.transform.position == boom.transform.position);

        boom.SendMessage("DisableObject");
        // Slot 0 is still active, so the freed slot 1 is the first free one again and takes the
        // explicit scale of 2.
        gm.GetPoolExplosion(Vector3.zero, Vector3.one * 2);
        Assert.True(boom.activeSelf);
        Assert.Equal(Vector3.one * 2, boom.transform.localScale);
    }
}
