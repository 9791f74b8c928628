using UnityEngine;

/// <summary>
/// Has no members; GameManager only holds a reference to it.
/// </summary>
public class WipeoutShaderController : MonoBehaviour
{
}
