/*
 * Forwards each car contact reported by the linked ColorToggle to the script function OnBooster,
 * along with whether the car's color matched.
 */
using UnityEngine;

public class BoosterToggle : MonoBehaviour
{
    [SerializeField]
    private ColorToggle colorToggle;

    protected void Start()
    {
        colorToggle.OnTrigger += Trigger;
    }

    private void Trigger(Car car, bool rightColor)
    {
        LUAScript.instance.Call("OnBooster", this, rightColor);
    }

}
