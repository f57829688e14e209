// Stands for UIPanelManager of an Asset Store GUI kit (EZ GUI): the manager's children are its panels, brought
// in by name. The panels' 3D buttons are simulated by the player's `send <object> <method>` command.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    GameObject current;

    /// <summary>Activates the child panel of that name and deactivates the others.</summary>
    public void BringIn(string panel)
    {
        foreach (Transform child in transform)
        {
            bool on = child.name == panel;
            if (on) current = child.gameObject;
            child.gameObject.SetActive(on);
        }
        Debug.Log("Panel in: " + panel);
    }

    /// <summary>Deactivates the current panel.</summary>
    public void Dismiss()
    {
        if (current)
        {
            current.SetActive(false);
            Debug.Log("Panel dismissed: " + current.name);
        }
        current = null;
    }
}
