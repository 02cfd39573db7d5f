using UnityEngine;
using Random = UnityEngine.Random;

public class LightController : MonoBehaviour
{

  private System.DateTime time;
  private float secondsTillCameraChange = 10.0f;
  private readonly System.Random _random = new System.Random();
  private float rotationSpeed = .1f;
  private double manualTimer = 0;
  private Vector3 target;
  public float smoothTime = 60;
  private int direction = 1;

  public Vector3 sunrisePosition;
  public Vector3 sunsetPosition;
  private bool sunrise = true;
  private Vector3 velocity;

  // Start is called before the first frame update
  void Start()
  {
    target = sunrisePosition;
  }


  /// <summary>
  /// Going through Euler angles can snap near 90 degrees pitch, where the decomposition is not
  /// unique.
  /// </summary>
  public static Quaternion SmoothDampQuaternion(Quaternion current, Quaternion target, ref Vector3 currentVelocity, float smoothTime)
  {
    // Convert the quaternions to Euler angles for smoother interpolation
    Vector3 currentEuler = current.eulerAngles;
    Vector3 targetEuler = target.eulerAngles;

    // Apply SmoothDamp for each Euler angle component
    float x = Mathf.SmoothDampAngle(currentEuler.x, targetEuler.x, ref currentVelocity.x, smoothTime);
    float y = Mathf.SmoothDampAngle(currentEuler.y, targetEuler.y, ref currentVelocity.y, smoothTime);
    float z = Mathf.SmoothDampAngle(currentEuler.z, targetEuler.z, ref currentVelocity.z, smoothTime);

    // Convert the smoothed Euler angles back to a quaternion
    return Quaternion.Euler(x, y, z);
  }

  /// <summary>
  /// Each component is damped as an angle, so 350 to 10 degrees moves 20 degrees through zero
  /// rather than 340 back.
  /// </summary>
  public static Vector3 SmoothDampEuler(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
  {
    // Apply SmoothDamp for each Euler angle component
    float x = Mathf.SmoothDampAngle(current.x, target.x, ref currentVelocity.x, smoothTime);
    float y = Mathf.SmoothDampAngle(current.y, target.y, ref currentVelocity.y, smoothTime);
    float z = Mathf.SmoothDampAngle(current.z, target.z, ref currentVelocity.z, smoothTime);

    return new Vector3(x, y, z);
  }

  // Update is called once per frame
  void Update()
  {
    // RotateTowards treats smoothTime as degrees per second, so with 60 the light turns at most 60
    // degrees each second toward the target.
    transform.rotation = Quaternion.RotateTowards(
        transform.rotation, 
        Quaternion.Euler(target.x, target.y, target.z), 
        smoothTime * Time.deltaTime);

    manualTimer = manualTimer + Time.deltaTime;
    // smoothTime is also the swing period: every 60 seconds the target flips between sunset and
    // sunrise, starting from sunset because sunrise is true.
    if (manualTimer > smoothTime) {
      if (sunrise)
      {
        target = sunsetPosition;
      }
      else
      {
        target = sunrisePosition;
      }
      sunrise = !sunrise;
      manualTimer = 0.0;
    }
  }
}
