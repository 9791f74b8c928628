using UnityEngine;

public class CarToggleHandler : MonoBehaviour
{
	[SerializeField]
	public CarColorToggle colorToggle;
	
	void Toggle()
	{
		// Blue becomes the value 1 and any other colour the value 0.
		colorToggle.color = (ToggleColor)(colorToggle.color == ToggleColor.Blue ? 1 : 0);
		// Lua is told only after the colour has changed.
		LUAScript.instance.Call("OnPlayerSwitchColor");
	}

	void Update()
	{
		if(UnityEngine.Input.GetKeyDown(KeyCode.Space))
			Toggle();
	}
}
