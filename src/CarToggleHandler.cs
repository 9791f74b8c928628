/*
 * Flips the car color on each Space press, then calls the Lua function OnPlayerSwitchColor.
 */
using UnityEngine;

public class CarToggleHandler : MonoBehaviour
{
	[SerializeField]
	public CarColorToggle colorToggle;
	
	void Toggle()
	{
		colorToggle.color = colorToggle.color.Opposite();
		LUAScript.instance.Call("OnPlayerSwitchColor");
	}

	void Update()
	{
		if(UnityEngine.Input.GetKeyDown(KeyCode.Space))
			Toggle();
	}
}
