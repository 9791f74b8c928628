using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;
using MoonSharp.Interpreter.Loaders;
using UnityEngine;

/// <summary>
/// The bridge to the Lua race script: runs the file in Awake, so its functions exist before any other
/// script's Start registers or calls.
/// </summary>
public class LUAScript : MonoBehaviour
{
	[SerializeField]
	string scriptFile;

	Script script;

	public static LUAScript instance
	{
		get
		{
			return FindObjectOfType<LUAScript>();
		}
	}

	void Awake()
	{
		// CLR types such as LUACar, GateToggle and Vector3 reach Lua as userdata without registering each.
		UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
		script = new Script();
		script.Options.ScriptLoader = new FileSystemScriptLoader();
		script.Options.DebugPrint = Debug.Log;
		// A Lua folder beside the data folder, as the Configs folder of RuntimeConfigurable.
		script.DoFile(Application.dataPath + "/../Lua/" + scriptFile);
	}

	public void RegisterMethod(string name, System.Action method)
	{
		script.Globals[name] = method;
	}

	public void RegisterMethod(string name, System.Action<float> method)
	{
		script.Globals[name] = method;
	}

	public void RegisterObject(string name, object obj)
	{
		script.Globals[name] = obj;
	}

	public void SetVariable(string name, object value)
	{
		script.Globals[name] = value;
	}

	public DynValue GetVariable(string name)
	{
		return script.Globals.Get(name);
	}

	/// <summary>
	/// Where the script defines no such function, nothing is called.
	/// </summary>
	public void Call(string function, params object[] args)
	{
		DynValue value = script.Globals.Get(function);
		if(value.Type == DataType.Nil)
			return;

		script.Call(value, args);
	}
}
