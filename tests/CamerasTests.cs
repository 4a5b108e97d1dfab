/*
 * Sets up one rolling ball with camera triggers and followers around it, then checks both. The
 * ball-cam zone sets the ball's look camera to priority 15 and its normal camera to 0. The pin-cam
 * trigger turns on the pin camera and sends "EndReached". The FSM trigger ignores the ball and
 * sends "auxAdvance" only for a collider tagged "CamFSMTrigger". After two seconds of rolling, and
 * again after a 20-unit jump, the follower, watcher, anchor and cinematic follow point are checked
 * against the ball.
 */
using Cinemachine;
using UnityEngine;
using Xunit;

public class CamerasTests : GameTest {
    [Fact]
    public void CameraTriggersAndFollowersTrackTheRollingBall() {
        GameManager gm = Lane();
        BowlingBall ballScript = Thrown(gm);
        GameObject ball = ballScript.gameObject;
        Collider ballCol = ball.GetComponent<Collider>();
        // The ball gets 10 units/s along z, so every follower has motion to keep up with.
        ball.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 10);

        TriggerBallCam ballCamZone = Make<TriggerBallCam>();
        ballCamZone.lookAtBall = true;
        CameraFSMTrigger fsmZone = Make<CameraFSMTrigger>();
        var look = Make<CinemachineVirtualCamera>("Look Cam").gameObject.AddComponent<Cinemachine_ChangeLookTarget>();
        PinLookGroup pinGroup = Make<CinemachineTargetGroup>("Pin Group").gameObject.AddComponent<PinLookGroup>();
        OOTCamera follower = Make<OOTCamera>();
        follower.player = ball;
        follower.distance = 2;
        follower.yOffset = 1;
        // The follower starts 20 units behind. After the run it sits exactly at ball + (0,
        // yOffset, -distance) = ball + (0, 1, -2).
        follower.transform.position = ball.transform.position + new Vector3(0, 0, -20);
        SmoothLookAt watcher = Make<SmoothLookAt>();
        watcher.followOffset = 1;
        // Both the watcher's targets are cleared. The checks at 178–179 show it still turns to the
        // ball, within 5°, at height ball.y + followOffset.
        watcher.t = watcher.target = null;
        watcher.transform.position = ball.transform.position + new Vector3(5, 0, -5);
        BallCamPos anchor = Make<BallCamPos>("Anchor", ball.transform);
        // yObj is moved under the ball at (0, 2, 0) while zObj stays at (0, 0, -5). The anchor is
        // then expected at (0, 2, -5), taking y from one and z from the other.
        anchor.yObj.SetParent(ball.transform, false);
        anchor.yObj.localPosition = new Vector3(0, 2, 0);
        anchor.zObj.localPosition = new Vector3(0, 0, -5);
        Camera_Cinematic cinematic = Make<Camera_Cinematic>(c => {
            c.rb = ball.GetComponent<Rigidbody>();
            c.vCam = Make<CinemachineVirtualCamera>("Cinematic Cam");
            c.distanceOffset = 4;
            // The follow point is expected within 2.3 units of ball + (0, 0, 4), matching
            // distanceOffset 4 along the ball's travel.
            c.offsetVec = new Vector3(1, 2, 0);
        }, "Cinematic");
        Engine.Step(1 / 60f);

        ballCamZone.SendMessage("OnTriggerEnter", ballCol);
        Assert.Equal(15, ballScript.vCamBallLook.Priority);
        Assert.Equal(0, ballScript.vCam.Priority);
        gm.laneManager.pinCamTrigger.SendMessage("OnTriggerEnter", ballCol);
        Assert.True(gm.laneManager.pinCamTrigger.pinCam.activeSelf);
        Assert.Equal("EndReached", LastEvent(gm));
        fsmZone.SendMessage("OnTriggerEnter", ballCol);
        // The ball's own collider in the FSM zone leaves the last event unchanged, as
        // "EndReached".
        Assert.Equal("EndReached", LastEvent(gm));
        BoxCollider marker = Make<BoxCollider>("Cam Marker");
        marker.tag = "CamFSMTrigger";
        fsmZone.SendMessage("OnTriggerEnter", marker);
        Assert.Equal("auxAdvance", LastEvent(gm));
        look.SwitchTargetToBall();
        Assert.Same(ball.transform, look.GetComponent<CinemachineVirtualCamera>().LookAt);
        Assert.Same(gm.laneManager.pinLook, pinGroup.GetComponent<CinemachineTargetGroup>().m_Targets[0].target);

        Run(2f);
        Vector3 ballPos = ball.transform.position;
        Assert.Equal(ballPos + new Vector3(0, 1, -2), follower.transform.position);
        Assert.InRange(Vector3.Angle(watcher.transform.forward, ballPos - watcher.transform.position), 0f, 5f);
        Assert.Equal(ballPos.y + 1, watcher.transform.position.y, 1);
        Assert.Equal(new Vector3(0, 2, -5), anchor.transform.localPosition);
        Transform point = cinematic.vCam.Follow;
        Assert.InRange(Vector3.Distance(point.position, ballPos + new Vector3(0, 0, 4)), 0f, 2.3f);
        // A sudden 20-unit jump and a single step show the anchor keeps its offset and the
        // cinematic point catches up within one frame.
        ball.transform.position += new Vector3(0, 0, 20);
        Engine.Step(1 / 60f);
        Assert.Equal(new Vector3(0, 2, -5), anchor.transform.localPosition);
        Assert.InRange(Vector3.Distance(point.position, ball.transform.position + new Vector3(0, 0, 4)), 0f, 2.3f);
    }
}
