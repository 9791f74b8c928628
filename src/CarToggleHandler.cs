using UnityEngine;

public class CarToggleHandler : MonoBehaviour
{
	[SerializeField]
	public CarColorToggle colorToggle;
	
	void Toggle()
	{
		// Blue becomes Orange and any other colour Blue.
		colorToggle.color = colorToggle.color == ToggleColor.Blue ? ToggleColor.Orange : ToggleColor.Blue;
		// Lua is told only after the colour has changed.
		LUAScript.instance.Call("OnPlayerSwitchColor");
	}

	void Update()
	{
		if(UnityEngine.Input.GetKeyDown(KeyCode.Space))
			Toggle();
	}
}
