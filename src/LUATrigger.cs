/*
 * Calls the script function named by method when a collider whose object has a CarHitbox enters
 * this trigger, at most once per triggerInterval seconds of real time.
 */
using UnityEngine;

public class LUATrigger : MonoBehaviour
{
    [SerializeField]
    private string method;
    private float cooldown = 0;
    [SerializeField]
    private float triggerInterval = 0.1f;

    void OnTriggerEnter(Collider collider)
    {
        if (cooldown > Time.realtimeSinceStartup)
            return;
        // The interval starts before the hitbox check, so any collider entering also blocks the
        // next car for that time.
        cooldown = Time.realtimeSinceStartup + triggerInterval;


        CarHitbox c = collider.gameObject.FindComponent<CarHitbox>(RedUtil.FindMode.ALL);
        if (c != null)
        {
            LUAScript.instance.Call(method, this);
        }
    }
}
