/*
 * Links a gate's ColorToggle to the car's toggle and reports to script functions: OnGatePass when
 * a car enters the trigger, OnGateBlock on a solid collision, and OnGateUpdate with whether the
 * gate and car colors match whenever either one changes. ToggleHitbox switches the collider
 * between trigger and solid.
 */
using UnityEngine;

public class GateToggle : MonoBehaviour
{
    [SerializeField]
    private Collider collider;

    [SerializeField]
    private ColorToggle colorToggle;
    private bool lastValue;

    float cooldown;

    private void Start()
    {
        // Without a collider nothing is subscribed, and every other method returns early as well.
        if (collider == null)
            return;
        colorToggle.OnTrigger += (car, rightColor) => { LUAScript.instance.Call("OnGatePass", this); };
        colorToggle.OnColorChange += (color) => { ChangeColor(Car.instance.toggleHandler.colorToggle.color); };

        // Recomputes the match whenever the car's toggle raises OnToggle. The call after it sends
        // the starting state.
        Car.instance.toggleHandler.colorToggle.OnToggle += ChangeColor;
        ChangeColor(Car.instance.toggleHandler.colorToggle.color);
    }

    private void OnCollisionEnter(Collision col)
    {
        if (collider == null)
            return;
        if (cooldown > Time.realtimeSinceStartup)
            return;

        // Solid hits are reported at most once every 0.5 s of real time.
        cooldown = Time.realtimeSinceStartup + 0.5f;

        Car c = col.gameObject.FindComponent<Car>(RedUtil.FindMode.ALL);
        if (c != null)
        {

            LUAScript.instance.Call("OnGateBlock", this);
        }
    }

    void ChangeColor(ToggleColor color)
    {
        if (collider == null)
            return;
        LUAScript.instance.Call("OnGateUpdate", this, colorToggle.color == color);
    }

    public void ToggleHitbox(bool value)
    {
        // lastValue starts false, so a first call with false returns here without touching the
        // collider.
        if (lastValue == value)
            return;
        if (collider == null)
            return;
        collider.isTrigger = value;
        lastValue = value;
    }
}
