/*
 * Overrides the toggle color so a change repaints a material blue or orange and notifies
 * subscribers; setting the same color again does nothing.
 */
using UnityEngine;

public class CarColorToggle : ColorToggle
{
	[SerializeField]
	Material material;

	public event System.Action<ToggleColor> OnToggle;

	public override ToggleColor color
	{
		get
		{
			return base.color;
		}

		set
		{
			if(base.color == value)
			{
				return;
			}

			base.color = value;

			material.color = (value == ToggleColor.Blue) ? blueMaterial.color : orangeMaterial.color;

			if(OnToggle != null)
				OnToggle(value);
		}
	}
}
