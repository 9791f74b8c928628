/*
 * Thins out this object's children at start. ALL_BUT_ONE keeps one random child, and
 * CHANCE_TO_STAY keeps each child on its own with probability chance. Afterwards the whole object
 * is passed to DifficultyManager.Purge and Util.RefreshLoadedObjects.
 */
using UnityEngine;

public class Randomizer : MonoBehaviour
{
    public enum RandomizeType
    {
        ALL_BUT_ONE,
        CHANCE_TO_STAY
    }

    [SerializeField]
    [Header("Randomization Type")]
    [Comment("ALL_BUT_ONE: Leaves only one of the possible options\nCHANCE_TO_STAY: % Chasnce not to get deleted at start")]
    private RandomizeType randomType = RandomizeType.CHANCE_TO_STAY;

    [Header("[CHANCE_TO_STAY Options]")]
    [Header("The chance the object has to be left behind.")]
    [SerializeField]
    private float chance = 0.5f;

    private void Start()
    {
        // ALL_BUT_ONE needs at least one child, since it always picks an index.
        switch (randomType)
        {
            case RandomizeType.ALL_BUT_ONE:
                handleAllButOne();
                break;
            case RandomizeType.CHANCE_TO_STAY:
                handleChanceToStay();
                break;
        }
        // Runs after the children are marked for destruction, but before the destruction takes
        // effect at the end of the frame.
        DifficultyManager.instance.Purge(gameObject);
        Util.RefreshLoadedObjects(gameObject);
    }

    void handleAllButOne()
    {
        // Keeps child floor(childCount * value), the last when value is 1. With 4 children, 0.6 keeps
        // child 2.
        Transform preserved = transform.GetChild(Mathf.Min((int) (transform.childCount * Random.value), transform.childCount - 1));
        foreach (Transform t in transform)
        {
            if (t == preserved)
            {
                continue;
            }
            // Destroy takes effect at the end of the frame, so the children stay in the transform
            // while this loop walks it.
            Destroy(t.gameObject);
        }
    }

    void handleChanceToStay()
    {
        foreach (Transform t in transform)
        {
            // A new draw is made for each child, so the number kept varies from run to run.
            float preserve = Random.value;
            if (preserve < chance)
            {
                continue;
            }
            Destroy(t.gameObject);
        }
    }
}
