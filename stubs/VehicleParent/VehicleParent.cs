// Stand-in for the vehicle physics package's VehicleParent: it holds the driver's inputs that the
// game sets and reads. No physics is simulated.
using UnityEngine;

public class VehicleParent : MonoBehaviour
{
    public Rigidbody rb;
    public float accelInput;
    public float brakeInput;
    public float steerInput;
    public float ebrakeInput;
    public bool boostButton;

    // True while the brake is held and the car is not moving forward.
    public bool reversing
    {
        get { return brakeInput > 0f && Vector3.Dot(rb.velocity, transform.forward) <= 0f; }
    }

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void SetAccel(float f) { accelInput = f; }
    public void SetBrake(float f) { brakeInput = f; }
    public void SetSteer(float f) { steerInput = f; }
    public void SetEbrake(float f) { ebrakeInput = f; }
    public void SetBoost(bool b) { boostButton = b; }
}
