using UnityEngine;

/// <summary>Flies the helicopter by its inputs while its rigidbody is not kinematic.</summary>
public class BBHelicopterScript : MonoBehaviour
{
    // Turn (h), sideways drift (h_2) and forward speed (v), each from -1 to 1, and the lift, 0 to 1.
    public float h;

    public float h_2;

    public float v;

    public float lift;

    public float turnSpeed = 90;

    public float speed = 20;

    public float climbSpeed = 10;

    public float altitude;

    public void ResetHeli()
    {
        this.h = 0;
        this.h_2 = 0;
        this.v = 0;
    }

    private void Update()
    {
        if (!this.rigidbody.isKinematic)
        {
            Vector3 angles = this.transform.eulerAngles;
            this.transform.eulerAngles = new Vector3(angles.x, angles.y + this.h * this.turnSpeed * Time.deltaTime, angles.z);
            this.transform.Translate(this.h_2 * this.speed * Time.deltaTime, this.lift * this.climbSpeed * Time.deltaTime, this.v * this.speed * Time.deltaTime);
        }
        this.altitude = this.transform.position.y;
    }
}
