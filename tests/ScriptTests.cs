// One short test a job, through the scripts joined as a scene joins them. One class: no test runs beside another.
using UnityEngine;
using Xunit;

public class ScriptTests
{
    /// <summary>
    /// Counts OnEnable messages: AddComponent on an active object sends one at once, and SetActive
    /// sends one only when the object goes from inactive to active.
    /// </summary>
    class EnableCounter : MonoBehaviour
    {
        public int count;

        void OnEnable()
        {
            count++;
        }
    }

    static GameObject Marble(out Rigidbody body)
    {
        GameObject marble = new GameObject("marble");
        body = marble.AddComponent<Rigidbody>();
        marble.AddComponent<MarbleController>();
        return marble;
    }

    static Collider Trigger(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider>();

    /// <summary>
    /// Compares the two-decimal texts from Vector3.ToString, so values that round alike pass; 1.004
    /// and 0.996 both print as 1.00.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.Equal(expected.ToString(), actual.ToString());

    [Fact]
    public void CameraHoversFiveAboveTheMarble()
    {
        GameObject marble = Marble(out _);
        marble.transform.position = new Vector3(1, 2, 3);
        GameObject view = new GameObject("camera");
        CameraController follow = view.AddComponent<CameraController>();
        follow.marble1 = marble;
        follow.camera = view.AddComponent<Camera>();
        // The single frame lets the marble fall too, so the expected point is taken from its
        // position after the frame, not from (1, 2, 3).
        Time.Run(Time.fixedDeltaTime, marble, view);
        Vector3 below = marble.transform.position;
        Near(new Vector3(below.x, below.y + 5, below.z), view.transform.position);
    }

    [Fact]
    public void ManagerShowsOneCameraAndSwitchesEveryFiveToSevenSeconds()
    {
        GameObject[] cameras = { new GameObject("a"), new GameObject("b"), new GameObject("c") };
        cameras[1].SetActive(false);
        cameras[2].SetActive(false);
        GameObject manager = new GameObject("manager");
        manager.AddComponent<CameraManager>().cameras = cameras;
        GameObject shown = cameras[0];
        int changes = 0;
        for (int frame = 0; frame < 6000; frame++)
        {
            Time.Run(Time.fixedDeltaTime, cameras[0], cameras[1], cameras[2], manager);
            GameObject now = Assert.Single(cameras, camera => camera.activeSelf);
            changes += now == shown ? 0 : 1;
            shown = now;
        }
        // Switches at least 5 s apart give at most 24 in 120 s, and one more is allowed. A switch
        // to the camera already shown adds nothing, since only a different shown object counts.
        Assert.InRange(changes, 1, 120 / 5 + 1);
    }

    [Fact]
    public void LightTurnsToSunsetThenBackToSunriseAtSmoothTimeDegreesASecond()
    {
        GameObject sun = new GameObject("sun");
        LightController light = sun.AddComponent<LightController>();
        light.sunrisePosition = new Vector3(0, -30, 0);
        light.sunsetPosition = new Vector3(0, 90, 0);
        Time.Run(light.smoothTime + 0.5f, sun);
        // eulerAngles gives angles from 0 to 360, so the sunrise y of -30 reads as 330 here.
        Assert.InRange(sun.transform.rotation.eulerAngles.y, 330.01f, 359.5f);
        Time.Run(light.smoothTime + 0.5f, sun);
        Assert.InRange(sun.transform.rotation.eulerAngles.y, 29.99f, 89);
    }

    [Fact]
    public void SmoothDampStepsTheShortWayThroughZero()
    {
        Vector3 velocity = Vector3.zero;
        // From 350 toward 10, the short way goes up past 360, so the Euler step must land at 350.5
        // or more and may read above 360 unwrapped; the quaternion form wraps, hence its bound of
        // 360.
        Vector3 euler = LightController.SmoothDampEuler(new Vector3(350, 0, 0), new Vector3(10, 0, 0), ref velocity, 0.1f);
        Assert.InRange(euler.x, 350.5f, 370);
        velocity = Vector3.zero;
        Quaternion turned = LightController.SmoothDampQuaternion(Quaternion.Euler(350, 0, 0), Quaternion.Euler(10, 0, 0), ref velocity, 0.1f);
        Assert.InRange(turned.eulerAngles.x, 350.5f, 360);
    }

    [Fact]
    public void MarbleFallsUnderScaledGravityOnly()
    {
        GameObject marble = Marble(out Rigidbody body);
        Assert.False(body.useGravity);
        Time.Run(1, marble);
        // With the body's own gravity off, reaching -98.1 in 50 frames of 0.02 s needs a pull of
        // 98.1 per second squared, ten times 9.81.
        Assert.Equal(-98.1f, body.velocity.y, 0.01f);
    }

    [Fact]
    public void MarbleRespawnsThreeSecondsAfterTouchingGroundNotATransporter()
    {
        GameObject marble = Marble(out Rigidbody body);
        marble.SendMessage("OnTriggerEnter", Trigger("Transporter"));
        Time.Run(3.5f, marble);
        // At 98.1 per second squared, 3.5 s gives about -343, so a value below -300 shows that no
        // respawn followed the transporter contact.
        Assert.True(body.velocity.y < -300);
        marble.SendMessage("OnTriggerEnter", Trigger("Ground"));
        Time.Run(3 - Time.fixedDeltaTime, marble);
        // 6.48 s of fall gives about -636, so one frame short of 3 s after the ground contact the
        // marble has still not respawned.
        Assert.True(body.velocity.y < -600);
        Time.Run(Time.fixedDeltaTime, marble);
        Vector3 at = marble.transform.position;
        // The position is compared exactly, so the respawn must set one of these two points as
        // written.
        Assert.Contains((at.x, at.y, at.z), new[] { (-3.083f, 9.136f, -10.598f), (8.65f, 23.61f, -9.55f) });
        Near(Vector3.zero, body.velocity);
    }

    [Fact]
    public void SandTrapSendsTheMarbleBackAfterFourSecondsStay()
    {
        GameObject marble = Marble(out Rigidbody body);
        Collider trap = Trigger("Sand Trap");
        void Stay(float seconds)
        {
            for (int frame = 0; frame < seconds / Time.fixedDeltaTime; frame++)
            {
                Time.Run(Time.fixedDeltaTime, marble);
                marble.SendMessage("OnTriggerStay", trap);
            }
        }
        Stay(3);
        marble.SendMessage("OnTriggerExit", trap);
        Stay(3);
        // The exit between the two 3 s stays must restart the count, since 6 s of stay in all,
        // about -589 of velocity, still brings no respawn.
        Assert.True(body.velocity.y < -500);
        Stay(1.1f);
        // 1.1 s more makes 4.1 s since the exit, past four, and the marble is back at the first
        // respawn point, at rest.
        Near(new Vector3(-3.083f, 9.136f, -10.598f), marble.transform.position);
        Near(Vector3.zero, body.velocity);
    }

    [Fact]
    public void StationaryTransporterOpensItsFloorForTheTransporterTriggerOnly()
    {
        GameObject station = new GameObject("station");
        Animator animator = station.AddComponent<StationaryTransporterController>().animator = station.AddComponent<Animator>();
        station.SendMessage("OnTriggerEnter", Trigger("Transporter"));
        // Only the TransporterTrigger tag opens the floor; a bool that was never set reads false.
        Assert.False(animator.GetBool("OpenFloor"));
        station.SendMessage("OnTriggerEnter", Trigger("TransporterTrigger"));
        Assert.True(animator.GetBool("OpenFloor"));
        animator.SetBool("Move", true);
        station.SendMessage("SetMoveFalse");
        Assert.False(animator.GetBool("Move"));
    }

    [Fact]
    public void TransporterSpawnsTheNextAtItsPoseRestartsAndDestroysItself()
    {
        GameObject first = new GameObject("first");
        GameObject second = new GameObject("second");
        first.transform.position = new Vector3(1, 2, 3);
        first.transform.rotation = Quaternion.Euler(0, 90, 0);
        first.AddComponent<TransporterController>().nextTransporter = second;
        EnableCounter enabled = second.AddComponent<EnableCounter>();
        Time.Run(Time.fixedDeltaTime, first, second);
        first.transform.position = new Vector3(5, 6, 7);
        first.transform.rotation = Quaternion.Euler(0, 45, 0);
        first.SendMessage("SpawnTransporter");
        Assert.True(second.activeSelf);
        // A count of 2 needs one more OnEnable besides the one AddComponent sent, and SetActive
        // gives that only when second goes from inactive to active.
        Assert.Equal(2, enabled.count);
        Near(new Vector3(5, 6, 7), second.transform.position);
        Near(new Vector3(0, 45, 0), second.transform.rotation.eulerAngles);
        first.SendMessage("RestartTransport");
        // RestartTransport must bring back the pose that first had during the frame run, not the
        // one it was moved to.
        Near(new Vector3(1, 2, 3), first.transform.position);
        Near(new Vector3(0, 90, 0), first.transform.rotation.eulerAngles);
        first.SendMessage("DestroySelf");
        Assert.False(first.activeSelf);
    }
}
