/*
 * Drives a marble with its own scaled gravity and sends it back to a start point. Touching Ground
 * starts a three-second wait before a reset to one of two start points. Staying in a Sand Trap for
 * over four seconds moves it straight to the first start point. The resetting flag keeps only one
 * delayed reset pending.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UIElements;
using Random = UnityEngine.Random;

public class MarbleController : MonoBehaviour
{
  Rigidbody rigidbody;
  private readonly System.Random _random = new System.Random();
  /// <summary>
  /// With gravityScale 10, the downward acceleration is -9.81 × 10 = -98.1 per second squared.
  /// </summary>
  public static float globalGravity = -9.81f;
  public float gravityScale = 10.0f;
  private Vector3 currentVelocity = Vector3.zero;
  public float MovementSmoothingValue = 1f;

  void Start()
  {
    startingPosition = new Vector3(-3.083f, 9.136f, -10.598f);
    startingPosition2 = new Vector3(8.65f, 23.61f, -9.55f);
    Random.InitState(System.DateTime.Now.Millisecond);
  }

  Vector3 startingPosition;
  Vector3 startingPosition2;
  float manualTimer = 0;
  bool inSandTrap = false;
  bool resetting = false;

  IEnumerator waiter()
  {
    yield return new WaitForSeconds(3);
    rigidbody.velocity = Vector3.zero;
    // Range(0, 2) returns 0 or 1, so each start point has an even chance.
    if (Random.Range(0, 2) == 1)
    {
      Debug.Log("Random: 1");
      transform.position = startingPosition;
    }
    else
    {
      Debug.Log("Random: ?");
      transform.position = startingPosition2;
    }
    resetting = false;
  }

  private void OnTriggerEnter(Collider other)
  {
    Debug.Log("marble trigger entered: " + other.tag);
    if (other.tag == "Transporter")
    {
      return;
    }
    else if (other.tag == "Ground" && !resetting)
    {
      // This is set before the coroutine starts, so further Ground contacts during the wait do not
      // queue more resets.
      resetting = true;
      StartCoroutine("waiter");
    }
  }

  private void OnTriggerStay(Collider other)
  {

    // Every trigger the marble is inside adds time here, so overlapping triggers make the count
    // grow faster.
    manualTimer = manualTimer + Time.deltaTime;
    if (manualTimer > 4)
    {
      if (other.tag == "Sand Trap")
      {
        transform.position = startingPosition;
        rigidbody.velocity = Vector3.zero;
      }
    }
  }

  private void OnTriggerExit(Collider other)
  {
    // Leaving any trigger clears the count, so sand time has to be continuous.
    manualTimer = 0;
  }

  void OnEnable()
  {
    rigidbody = GetComponent<Rigidbody>();
    // Built-in gravity is turned off because FixedUpdate applies the scaled force instead.
    rigidbody.useGravity = false;
  }

  private void FixedUpdate()
  {
    Vector3 gravity = globalGravity * gravityScale * Vector3.up;
    // Acceleration mode ignores the marble's mass.
    rigidbody.AddForce(gravity, ForceMode.Acceleration);
  }
}
