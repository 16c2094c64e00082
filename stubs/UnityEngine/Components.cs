// Stand-in for the Unity engine: the built-in components the game uses. No renderer, audio or
// physics world runs here: these hold the state the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
			mainTextureOffset = source.mainTextureOffset;
		}
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public void SetColor(string propertyName, Color color) { colors[propertyName] = color; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.white; }
	}

	public class Renderer : Component
	{
		Material mat;
		internal bool ownMaterial;
		public bool enabled = true;
		// The first read gives this renderer its own copy, named "<name> (Instance)"; a set replaces it.
		public Material material
		{
			get
			{
				if (!ownMaterial) { mat = new Material(mat ?? new Material("Default-Material")); mat.name += " (Instance)"; ownMaterial = true; }
				return mat;
			}
			set { mat = value; ownMaterial = true; }
		}
		public Material sharedMaterial { get { return mat; } set { mat = value; ownMaterial = false; } }
	}

	public class TextMesh : Component { public string text = ""; }
	public class Light : Behaviour { public float intensity = 1f; }
	public class Animation : Behaviour { }
	public class ParticleEmitter : Component { public bool enabled = true, emit = true; }
	public class Collider : Component { public bool enabled = true; }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		// The first enabled camera tagged MainCamera on an active object.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (!go.destroyed && !go.isPrefab && go.tag == "MainCamera" && go.activeInHierarchy)
					{
						Camera c = go.GetComponent<Camera>();
						if (c && c.enabled) return c;
					}
				return null;
			}
		}
	}

	// No clips here: a sound plays until the end of the frame it started in.
	public class AudioSource : Behaviour
	{
		internal int playFrame = -1;
		public bool isPlaying { get { return playFrame == Time.frameCount; } }
		public void Play() { playFrame = Time.frameCount; }
		public void Stop() { playFrame = -1; }
	}

	public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

	// No physics world: velocity and constraints are kept as set, and forces move nothing.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool freezeRotation;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Transform transform;
	}

	public static class Physics
	{
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
		// No physics world, so a line hits nothing.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = default(RaycastHit);
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}
