/*
 * Holds the shared blue and orange materials that ColorToggle falls back to when its own are left
 * unset.
 */
using UnityEngine;

public class GlobalAssets : MonoBehaviour
{
    [SerializeField]
    public Material blueMaterial;
    [SerializeField]
    public Material orangeMaterial;
}
