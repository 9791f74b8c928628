// A stand-in for the Unity engine: materials, textures, renderers, lights, sound, animation, UI and the
// attributes that the scripts carry. Nothing is drawn or played: each keeps the values that it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Shader
	{
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

		public static void SetGlobalVector(string name, Vector3 value) { globals[name] = value; }
		public static void SetGlobalFloat(string name, float value) { globals[name] = value; }
		public static Vector3 GetGlobalVector(string name) { return (Vector3)globals[name]; }
		public static float GetGlobalFloat(string name) { return (float)globals[name]; }
	}

	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Sprite : Object
	{
		public Sprite(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color;
		public Texture mainTexture;
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material(string name) { this.name = name; }

		public void SetColor(string property, Color value) { colors[property] = value; }

		internal override Object Clone()
		{
			Material copy = (Material)base.Clone();
			copy.colors = new Dictionary<string, Color>(colors);
			return copy;
		}
	}

	public class Renderer : Component
	{
		public Material[] sharedMaterials = new Material[1];
		bool ownMaterials;

		public Material sharedMaterial
		{
			get { return sharedMaterials[0]; }
			set { sharedMaterials[0] = value; }
		}

		// The first read gives this renderer its own copies.
		public Material[] materials
		{
			get
			{
				if(!ownMaterials)
				{
					for(int i = 0; i < sharedMaterials.Length; i++)
						sharedMaterials[i] = Instantiate(sharedMaterials[i]);
					ownMaterials = true;
				}
				return sharedMaterials;
			}
		}

		public Material material
		{
			get { return materials[0]; }
			set { sharedMaterials[0] = value; ownMaterials = true; }
		}
	}

	public class Light : Component
	{
		public Color color;
	}

	public class Camera : Component
	{
	}

	public struct AnimatorStateInfo
	{
		public float length;
	}

	public class Animator : Component
	{
		public float speed = 1;
		public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
		public string state { get; private set; }
		string next;

		// As in Unity, a played state starts at the animator's next update, once a frame or when asked.
		public void Play(string stateName) { next = stateName; }

		public void Update(float deltaTime)
		{
			state = next ?? state;
			next = null;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			return new AnimatorStateInfo { length = stateLengths[state] };
		}
	}

	public class AudioSource : Component
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	public abstract class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header) { }
	}

	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}

	public sealed class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Text : Component
	{
		public string text;
	}
}
