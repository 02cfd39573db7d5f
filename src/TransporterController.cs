/*
 * Records this transporter's pose at Start. It can later restore that pose, move the next
 * transporter onto its own current pose, or hide itself.
 */
using UnityEngine;

public class TransporterController : MonoBehaviour
{
    Transform startingTransform;
    Vector3 startingPosition;
    Quaternion startingRotation;
    public GameObject nextTransporter;

    // Start is called before the first frame update
    void Start()
    {
        // Transform is a reference, so this follows the object's current pose rather than the pose
        // at Start.
        startingTransform = transform;
        // Position and rotation are value copies, so RestartTransport returns to the pose held
        // when Start ran.
        startingPosition = transform.position;
        startingRotation = transform.rotation;

    }

    public void SpawnTransporter()
    {
        // The next transporter is moved while inactive and then re-enabled, which runs its enable
        // handlers at the new pose.
        nextTransporter.SetActive(false);
        nextTransporter.transform.position = startingTransform.position;
        nextTransporter.transform.rotation = startingTransform.rotation;
        nextTransporter.SetActive(true);
    }

    public void RestartTransport()
    {
        transform.position = startingPosition;
        transform.rotation = startingRotation;
    }

    public void DestroySelf()
    {
        gameObject.SetActive(false);
    }
}
