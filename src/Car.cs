/*
 * Passes the car body's position and a vector from its rotation to shaders as globals each frame,
 * and registers a Lua wrapper named car at start.
 */
using UnityEngine;
using Newtonsoft.Json;
using MoonSharp.Interpreter;

public class Car : MonoBehaviour
{
	[SerializeField]
	public CarMovementHandler movementHandler;

	[SerializeField]
	public CarToggleHandler toggleHandler;

	[SerializeField]
	public Transform body;

	[SerializeField]
	public Transform renderBody;

	Quaternion rotate90 = Quaternion.Euler(0, 90, 0);

	public static Car instance
	{
		get
		{
			// Searches the scene on each access, with no caching.
			return FindObjectOfType<Car>();
		}
	}

	void Update()
	{
		Shader.SetGlobalVector("_PlayerPos", body.position);
		Shader.SetGlobalVector("_PlayerNormal", rotate90 * body.rotation * Vector3.one);
	}

	void Start()
	{
		LUAScript.instance.RegisterObject("car", new LUACar(this));

	}
}
