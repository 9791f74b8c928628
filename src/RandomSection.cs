/*
 * Marks an object as a random section carrying a sectionSize, default 1, and has Unity add a
 * DifficultySelector alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(DifficultySelector))]
public class RandomSection : MonoBehaviour
{
    public int sectionSize = 1;
}
