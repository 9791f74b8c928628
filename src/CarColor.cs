/*
 * Colors a set of renderers, materials and lights to match the car's color toggle. It subscribes
 * at start and applies the current color at once. On each change it copies the toggle's normal or
 * inverted material color into the color, tint and emission slots.
 */
using UnityEngine;

public class CarColor : MonoBehaviour
{
	[SerializeField]
	Renderer[] targets;

	[SerializeField]
	Material[] materials;

	[SerializeField]
	Light[] targetLights;

	[SerializeField]
	bool invert;

	CarColorToggle toggle;

	void Start()
	{
		Car car = Car.instance;
		toggle = car.toggleHandler.colorToggle;
		toggle.OnToggle += OnToggle;

		OnToggle(car.toggleHandler.colorToggle.color);
	}

	void OnToggle(ToggleColor color)
	{
		Material mat = invert ? toggle.invColorMaterial : toggle.colorMaterial;
		foreach(Renderer target in targets)
		{
			// Reading materials gives this renderer its own material instances.
			foreach(Material material in target.materials)
			{
				UpdateColor(material, mat);
			}
		}

		foreach(Material material in materials)
		{
			UpdateColor(material, mat);
		}

		foreach(Light light in targetLights)
		{
			
			light.color = mat.color;
		}
	}

	void UpdateColor(Material m, Material colorMat)
	{
		m.color = colorMat.color;
		m.SetColor("_TintColor", colorMat.color);
		m.SetColor("_EmissionColor", colorMat.color);
	}
}
