using UnityEngine;

/// <summary>Steers the helicopter by the phone's tilt, measured from the tilt that counts as level.</summary>
public class Sensor : MonoBehaviour
{
    public AirCraftHandler airCraft;

    private Vector3 level;

    /// <summary>Takes the present tilt as level.</summary>
    public void ResetAdjustments()
    {
        this.level = Input.acceleration;
    }

    public void Reset()
    {
        this.level = Vector3.zero;
    }

    private void Update()
    {
        Vector3 tilt = Input.acceleration - this.level;
        this.airCraft.SetHeliRotation(tilt.x);
        this.airCraft.SetMovement(tilt.y);
    }
}
