// The start: does the Unity engine's part (scene, frames, contacts, animation events) and prints what the scripts did.
using System;
using System.Linq;
using UnityEngine;

// Builds a scene from one marble, three cameras with a manager, a sun, two transporters and a
// stationary transporter, then drives it by hand in a fixed order. Time.Run advances only the
// objects in the scene array, in frames of 0.02 s, while SendMessage calls stand in for contacts
// and animation events. After each step, Show prints the state the scripts left behind.
GameObject marble = new GameObject("marble");
Rigidbody body = marble.AddComponent<Rigidbody>();
marble.AddComponent<MarbleController>();

GameObject[] cameras = { new GameObject("follow camera"), new GameObject("side camera"), new GameObject("top camera") };
CameraController follow = cameras[0].AddComponent<CameraController>();
follow.marble1 = marble;
follow.camera = cameras[0].AddComponent<Camera>();
// Only the follow camera starts active, so Show's Single finds exactly one shown camera; it throws
// if the manager ever leaves none or two active.
cameras[1].SetActive(false);
cameras[2].SetActive(false);
GameObject manager = new GameObject("camera manager");
manager.AddComponent<CameraManager>().cameras = cameras;

GameObject sun = new GameObject("sun");
LightController light = sun.AddComponent<LightController>();
light.sunrisePosition = new Vector3(20, -60, 0);
light.sunsetPosition = new Vector3(20, 60, 0);

GameObject[] transporters = { new GameObject("transporter 1"), new GameObject("transporter 2") };
transporters[0].AddComponent<TransporterController>().nextTransporter = transporters[1];
transporters[1].AddComponent<TransporterController>();
// Transporter 2 starts inactive, so Time.Run skips it until something activates it.
transporters[1].SetActive(false);

GameObject station = new GameObject("stationary transporter");
// The chained assignment stores the new Animator both in the controller's field and in the local
// that Show reads.
Animator animator = station.AddComponent<StationaryTransporterController>().animator = station.AddComponent<Animator>();
animator.SetBool("Move", true);

Collider Trigger(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider>();
Collider sandTrap = Trigger("Sand Trap");

// The objects made by Trigger stay out of this array, so they never run; they only serve as the
// colliders passed with messages.
GameObject[] scene = cameras.Concat(transporters).Concat(new[] { marble, manager, sun, station }).ToArray();
float time = 0;

void Run(float seconds)
{
    Time.Run(seconds, scene);
    time += seconds;
}

void Show(string step)
{
    Console.WriteLine($"-- {time:F2} s, {step}: marble {marble.transform.position} velocity {body.velocity}; shown "
        + $"{cameras.Single(camera => camera.activeSelf).name}, follow camera {cameras[0].transform.position}; sun {sun.transform.rotation.eulerAngles}");
    Console.WriteLine($"   OpenFloor {animator.GetBool("OpenFloor")}, Move {animator.GetBool("Move")}; "
        + string.Join("; ", transporters.Select(t => $"{t.name} {t.transform.position} {t.transform.rotation.eulerAngles} active {t.activeSelf}")));
}

Run(1);
Show("the marble falls");
marble.SendMessage("OnTriggerEnter", Trigger("Transporter"));
Run(1);
Show("it touched a transporter");
marble.SendMessage("OnTriggerEnter", Trigger("Ground"));
Run(3);
Show("3 s after it touched the ground");
station.SendMessage("OnTriggerEnter", Trigger("TransporterTrigger"));
station.SendMessage("SetMoveFalse");
Show("the transporter trigger entered, then SetMoveFalse");
transporters[0].transform.position = new Vector3(4, 7, 2);
transporters[0].transform.rotation = Quaternion.Euler(0, 30, 0);
transporters[0].SendMessage("SpawnTransporter");
Show("transporter 1 moved, then SpawnTransporter");
transporters[0].SendMessage("RestartTransport");
transporters[0].SendMessage("DestroySelf");
Show("RestartTransport, then DestroySelf");
// 225 frames of 0.02 s make 4.5 s, with OnTriggerStay sent after each frame as a physics step
// would send it.
for (int frame = 0; frame < 225; frame++)
{
    Run(Time.fixedDeltaTime);
    marble.SendMessage("OnTriggerStay", sandTrap);
}
Show("the marble stayed 4.5 s in the sand trap");
marble.SendMessage("OnTriggerExit", sandTrap);
// Time stands near 9.5 s here, so this runs twelve times and stops near 129.5 s.
while (time < 120)
{
    Run(10);
    Show("time runs");
}
