/*
 * Gives an object a blue or orange color that sets its material and notifies listeners, and
 * reports car contacts along with whether the car's own toggle has the same color.
 * ToggleColorExtensions.Opposite maps Blue to Orange and every other value to Blue. The car's
 * color is read through car.toggleHandler.colorToggle.
 */
using System;
using UnityEngine;

public static class ToggleColorExtensions
{
    public static ToggleColor Opposite(this ToggleColor color)
    {
        if (color == ToggleColor.Blue)
            return ToggleColor.Orange;
        return ToggleColor.Blue;
    } 
}


public class ColorToggle : MonoBehaviour
{
    public event Action<Car, bool> OnTrigger;
    public event Action<ToggleColor> OnColorChange;

    [SerializeField]
    private ToggleColor startColor;

    [SerializeField]
    protected Material blueMaterial;
    [SerializeField]
    protected Material orangeMaterial;

    [SerializeField]
    protected Renderer renderer;

    /// <summary>
    /// Real-time point before which trigger entries are ignored. Each entry that gets past the
    /// check pushes it 0.1 s ahead, whether or not it was a car, so several colliders touching at
    /// once report only one contact.
    /// </summary>
    float cooldown;
    private void Awake()
    {
        // Materials left empty in the inspector fall back to the shared ones on GlobalAssets.
        // Assigning color here also applies the material and raises OnColorChange.
        GlobalAssets global = FindObjectOfType<GlobalAssets>();
        if (blueMaterial == null)
            blueMaterial = global.blueMaterial;
        if (orangeMaterial == null)
            orangeMaterial = global.orangeMaterial;

        color = startColor;
    }

    /// <summary>
    /// Compares this toggle with the first Car found in the scene. It returns false when there is
    /// no car.
    /// </summary>
    public bool isRightColor
    {
        get
        {
            Car car = FindObjectOfType<Car>();
            if(car != null)
            {
                return car.toggleHandler.colorToggle.color == color;
            }

            return false;
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (cooldown > Time.realtimeSinceStartup)
            return;

        cooldown = Time.realtimeSinceStartup + 0.1f;

        // The Car is searched for with the PARENTS_AND_SELF mode, so a hit on a child collider of
        // the car still counts.
        Car c = collider.gameObject.FindComponent<Car>(RedUtil.FindMode.PARENTS_AND_SELF);
        if (c != null)
        {
            if (OnTrigger != null)
                OnTrigger(c, c.toggleHandler.colorToggle.color == color);
        }
    }

    /// <summary>
    /// The value lives in startColor, so the inspector field becomes the live color. Every set
    /// reapplies the material and raises OnColorChange, even when the value is unchanged.
    /// </summary>
    public virtual ToggleColor color
    {
        get
        {
            return startColor;
        }
        set
        {
            startColor = value;
            if (renderer != null)
                renderer.sharedMaterial = colorMaterial;
            if (OnColorChange != null)
                OnColorChange(value);
        }
    }

    /// <summary>
    /// Any color other than Blue selects the orange material.
    /// </summary>
    public virtual Material colorMaterial
    {
        get
        {
            switch (color)
            {
                case ToggleColor.Blue:
                    return blueMaterial;
                default:
                    return orangeMaterial;
            }
        }
    }
    /// <summary>
    /// The reverse of colorMaterial: Blue gives orange, and any other value gives blue.
    /// </summary>
    public virtual Material invColorMaterial
    {
        get
        {
            switch (color)
            {
                case ToggleColor.Blue:
                    return orangeMaterial;
                default:
                    return blueMaterial;
            }
        }
    }
}
