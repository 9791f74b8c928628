/*
 * Empty marker component. RandomSectionGenerator finds and destroys it on the placeholders it
 * replaces.
 */
using UnityEngine;

public class Road : MonoBehaviour {
}
