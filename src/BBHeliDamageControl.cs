/*
 * Crashes the helicopter on a hard collision: marks the game crashed and over, hides every mesh
 * under it and shows the failed message, once until Reset.
 */
using UnityEngine;

/// <summary>A hard enough hit crashes the flying helicopter, once until Reset.</summary>
public class BBHeliDamageControl : MonoBehaviour
{
    public float crashSpeed = 10;

    private bool isDamaged;

    private void OnCollisionEnter(Collision collision)
    {
        // A held (kinematic) helicopter ignores hits; with crashSpeed 10 a hit at 9.9 does
        // nothing.
        if (this.isDamaged || this.rigidbody.isKinematic || GameConstants.isGameOver || collision.relativeVelocity.magnitude < this.crashSpeed)
        {
            return;
        }
        this.isDamaged = true;
        GameConstants.isCrashed = true;
        GameConstants.isGameOver = true;
        MeshRenderer[] renderers = this.gameObject.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
        this.GetComponent<AirCraftHandler>().ShowMissionStatMessage("Crashed", "MissionFailed");
    }

    public void Reset()
    {
        this.isDamaged = false;
    }
}
