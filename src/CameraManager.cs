/*
 * Switches to a random camera from the cameras array at random intervals. Update adds frame time
 * to manualTimer, and once it passes the current interval it hides the current camera, shows a
 * random one and draws the next interval. Start must run first so currCamera is set.
 */
using UnityEngine;
using System.Timers;
using Random = UnityEngine.Random;

public class CameraManager : MonoBehaviour
{
    int temptimer = 0;
  public GameObject[] cameras;
  private GameObject currCamera;
  private readonly System.Random _random = new System.Random();
  private System.Timers.Timer timer;
  private int secondsTillCameraChange;
  public float manualTimer;

  // Start is called before the first frame update
  void Start()
  {
    cameras[0].SetActive(true);
    currCamera = cameras[0];
    // Seeds Unity's generator with the current millisecond, a value from 0 to 999.
    Random.InitState(System.DateTime.Now.Millisecond);
  }

  private void timer_Elapsed(object sender, ElapsedEventArgs e)
  {
    currCamera.SetActive(false);
    currCamera = cameras[Random.Range(0, cameras.Length)];
    currCamera.SetActive(true);
  }


  // Update is called once per frame
  void Update()
  {
    manualTimer = manualTimer + Time.deltaTime;
    // secondsTillCameraChange starts at 0, so the first frame with any elapsed time switches
    // cameras at once.
    if (manualTimer > secondsTillCameraChange)
    {
      manualTimer = 0.0f;
      // The integer Range excludes its upper bound, so the next interval is 5, 6 or 7 seconds.
      secondsTillCameraChange = Random.Range(5, 8);
      Debug.Log(secondsTillCameraChange);
      currCamera.SetActive(false);
      // The index is always within the array, but it can pick the camera just hidden, which is
      // then shown again.
      currCamera = cameras[Random.Range(0, cameras.Length)];
      currCamera.SetActive(true);
    }
  }
}
