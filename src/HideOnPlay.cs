/*
 * Destroys each component listed in toHide at Start, so they are present in the editor but removed
 * during play.
 */
using UnityEngine;

public class HideOnPlay : MonoBehaviour
{
    [SerializeField]
    private Component[] toHide;

    private void Start()
    {
        foreach(Component c in toHide)
        {
            Destroy(c);
        }
    }
}
