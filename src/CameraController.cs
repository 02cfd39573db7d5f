/*
 * Each frame, eases the camera toward a point five units above the marble using SmoothDamp, which
 * carries its speed between frames in currentVelocity.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public GameObject marble1;
    public Camera camera;
    Vector3 cameraPosition;

    /// <summary>
    /// SmoothDamp reads and updates this through ref, so it must persist across frames or the
    /// easing would restart every frame.
    /// </summary>
    private Vector3 currentVelocity = Vector3.zero;
    public float MovementSmoothingValue = 0.01f;
    private Vector3 leftSideOfScreenPosition;
    private Vector3 rightSideOfScreenPosition;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        cameraPosition.x = marble1.transform.position.x;
        cameraPosition.y = marble1.transform.position.y + 5;
        cameraPosition.z = marble1.transform.position.z;

        // Smooth time is MovementSmoothingValue times the fixed step, e.g. 0.01 × 0.02 = 0.0002
        // seconds, so the camera follows almost at once.
        camera.transform.position = Vector3.SmoothDamp(
                camera.transform.position,
                cameraPosition, ref currentVelocity,
                MovementSmoothingValue * Time.fixedDeltaTime);

    }
}
