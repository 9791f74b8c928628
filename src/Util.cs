using System.Collections.Generic;
using UnityEngine;

namespace RedUtil
{
	public enum FindMode
	{
		CHILDREN_AND_SELF,
		PARENTS_AND_SELF,
		ALL
	}
}

public static class Util
{
	/// <summary>
	/// The first match on the object itself, then on its parents upward, then on its descendants, as
	/// the mode allows; null where there is none.
	/// </summary>
	public static T FindComponent<T>(this GameObject obj, RedUtil.FindMode mode) where T : class
	{
		List<T> found = obj.FindComponents<T>(mode);
		return found.Count > 0 ? found[0] : null;
	}

	public static List<T> FindComponents<T>(this Component component, RedUtil.FindMode mode)
	{
		return component.gameObject.FindComponents<T>(mode);
	}

	public static List<T> FindComponents<T>(this GameObject obj, RedUtil.FindMode mode)
	{
		List<T> found = new List<T>(obj.GetComponents<T>());
		if(mode != RedUtil.FindMode.CHILDREN_AND_SELF)
		{
			for(Transform parent = obj.transform.parent; parent != null; parent = parent.parent)
				found.AddRange(parent.gameObject.GetComponents<T>());
		}
		if(mode != RedUtil.FindMode.PARENTS_AND_SELF)
			AddDescendants(obj.transform, found);
		return found;
	}

	static void AddDescendants<T>(Transform parent, List<T> found)
	{
		foreach(Transform child in parent)
		{
			found.AddRange(child.gameObject.GetComponents<T>());
			AddDescendants(child, found);
		}
	}

	public static Vector3 Multiply(this Vector3 a, Vector3 b)
	{
		return Vector3.Scale(a, b);
	}

	/// <summary>
	/// Builds the random sections that objects loaded at run time hold, once a difficulty is chosen.
	/// Before that DifficultyManager.Select finds them itself.
	/// </summary>
	public static void RefreshLoadedObjects(GameObject obj)
	{
		if(DifficultyManager.instance.difficulty == Difficulty.NONE)
			return;

		foreach(RandomSectionGenerator generator in obj.FindComponents<RandomSectionGenerator>(RedUtil.FindMode.CHILDREN_AND_SELF))
		{
			if(!generator.generated)
				generator.Generate();
		}
	}
}
