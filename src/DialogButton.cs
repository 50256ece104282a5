using System;
using UnityEngine;

/// <summary>A menu button: a touch raises TouchDown_Click_Event with the button's GameObject.</summary>
public class DialogButton : MonoBehaviour
{
    public event Action<GameObject> TouchDown_Click_Event;

    private bool isActive = true;

    /// <summary>Whether the button takes touches; it stays shown either way.</summary>
    public void SetActive(bool val)
    {
        this.isActive = val;
    }

    private void OnMouseDown()
    {
        if (this.isActive && this.TouchDown_Click_Event != null)
        {
            this.TouchDown_Click_Event(this.gameObject);
        }
    }
}
