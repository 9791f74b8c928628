/*
 * Moves target to one of ten preset transforms chosen with keypad keys 0 to 9, copying both
 * position and rotation.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {

    /// <summary>
    /// The object that gets moved. Each numpad field holds the preset for the keypad digit of the
    /// same number.
    /// </summary>
    [SerializeField]
    Transform target;
    [SerializeField]
    Transform numpad0;
    [SerializeField]
    Transform numpad1;
    [SerializeField]
    Transform numpad2;
    [SerializeField]
    Transform numpad3;
    [SerializeField]
    Transform numpad4;
    [SerializeField]
    Transform numpad5;
    [SerializeField]
    Transform numpad6;
    [SerializeField]
    Transform numpad7;
    [SerializeField]
    Transform numpad8;
    [SerializeField]
    Transform numpad9;

    // Update is called once per frame
    void Update () {
		// The else-if chain handles at most one key per frame; if several are pressed together,
		// the lowest digit wins.
		if(Input.GetKeyDown(KeyCode.Keypad0))
        {
            Teleport(numpad0);
        } else if(Input.GetKeyDown(KeyCode.Keypad1))
        {
            Teleport(numpad1);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad2))
        {
            Teleport(numpad2);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad3))
        {
            Teleport(numpad3);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad4))
        {
            Teleport(numpad4);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad5))
        {
            Teleport(numpad5);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad6))
        {
            Teleport(numpad6);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad7))
        {
            Teleport(numpad7);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad8))
        {
            Teleport(numpad8);
        }
        else if (Input.GetKeyDown(KeyCode.Keypad9))
        {
            Teleport(numpad9);
        }
    }

    void Teleport(Transform selected)
    {
        // An unassigned target or preset makes the key do nothing.
        if (target == null || selected == null)
            return;

        // Position and rotation are copied in world space, so the target's parent does not shift
        // the result.
        target.transform.position = selected.position;
        target.transform.rotation = selected.rotation;
    }
}
