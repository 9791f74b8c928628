/*
 * Picks a random color for each configured group and paints it onto the ColorToggle components
 * found from the group's targets, with the opposite color on its invertedTargets. The coloring
 * waits for two end-of-frame points first, so it comes after the Start calls of objects present in
 * the first frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorRandomizer : MonoBehaviour
{
    [Serializable]
    public struct ColorRandomization
    {
        [SerializeField]
        public GameObject[] targets;
        [SerializeField]
        public GameObject[] invertedTargets;
    }


    [SerializeField, Range(-1, 1), Header("Color Bias (-1 = always blue, 1 = always red, 0 = 50/50)")]
    float bias;
    [Header("Objects")]
    [SerializeField]
    ColorRandomization[] objects;

    void Start () {
        StartCoroutine(changeColors());
    }

    IEnumerator changeColors()
    {
        // Two waits let the toggles' own setup run first, since their Awake assigns their start
        // color.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        foreach (ColorRandomization rand in objects)
        {
            // The threshold is 0.5 + bias * 0.5. With bias 0.5 the threshold is 0.75, so about
            // three draws in four give Orange; with bias -1 the threshold is 0 and Orange is never
            // drawn. Each group draws on its own.
            ToggleColor color = UnityEngine.Random.value < (0.5f + bias * 0.5f) ? ToggleColor.Orange : ToggleColor.Blue;
            ToggleColor opp = color.Opposite();
            Debug.Log(color);
            foreach (GameObject o in rand.targets)
            {
                foreach(ColorToggle t in o.FindComponents<ColorToggle>(RedUtil.FindMode.CHILDREN_AND_SELF))
                {
                    t.color = color;
                }
            }

            foreach (GameObject o in rand.invertedTargets)
            {
                foreach (ColorToggle t in o.FindComponents<ColorToggle>(RedUtil.FindMode.CHILDREN_AND_SELF))
                {
                    t.color = opp;
                }
            }
        }
    }

}
