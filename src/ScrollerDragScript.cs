using UnityEngine;

/// <summary>The throttle: the knob of the slider bar. Dragging it up the screen raises the lift.</summary>
public class ScrollerDragScript : MonoBehaviour
{
    public BBHelicopterScript helicopter;

    // How far the knob travels along its bar.
    public float length = 2;

    private void OnMouseDrag()
    {
        this.SetLift(Mathf.Clamp01(Input.mousePosition.y / Screen.height));
    }

    public void Reset()
    {
        this.SetLift(0);
    }

    private void SetLift(float lift)
    {
        this.transform.position = this.transform.parent.position + new Vector3(0, lift * this.length, 0);
        this.helicopter.lift = lift;
    }
}
