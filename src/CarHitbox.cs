/*
 * Component with no members or behavior.
 */
using UnityEngine;

public class CarHitbox : MonoBehaviour
{
}
