/*
 * Gives an asteroid a random spin when it starts and, if hasAdditionalMovement is set, eases its
 * transform toward endLocation every frame.
 */
using UnityEngine;

public class Asteroid : MonoBehaviour
{
    [Header("If this asteroid is meant to move independent of the group")]
    public bool hasAdditionalMovement = false;
    public Transform endLocation = null;

    [Range(1.0f, 5.0f)] public float RandomRotationSpeed = 5.0f;
    public float movementSpeed = 10.0f;

    private Vector3 rotationAngle;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponentInChildren<Rigidbody>();
        SetRandomRotation();
        rb.isKinematic = false;
        // Turning kinematic off lets the angular velocity from SetRandomRotation keep the body
        // spinning, while FreezePosition stops physics from pushing it.
        rb.constraints = RigidbodyConstraints.FreezePosition;
    }

    // Update is called once per frame
    void Update()
    {
        if(hasAdditionalMovement)
        {
            // Lerp with a per-frame factor covers a fixed fraction of the remaining gap, so the
            // asteroid slows near the target: at speed 10 and 0.016 s the fraction is 0.16.
            // endLocation must be set when the flag is on.
            transform.position = Vector3.Lerp(transform.position, endLocation.position, movementSpeed * Time.deltaTime);
        }
    }

    private void SetRandomRotation()
    {
        rotationAngle = Random.insideUnitSphere;
        // insideUnitSphere has a length of at most 1, so the spin rate never exceeds
        // RandomRotationSpeed.
        rb.angularVelocity = rotationAngle * RandomRotationSpeed;
    }
}
