// Stand-in for the Unity engine (UnityEngine): cameras, box colliders and raycasts, and the
// renderer, animation, audio and text components that the project's scripts use.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		/// <summary>Vertical, in degrees; the camera is perspective only.</summary>
		public float fieldOfView = 60;

		/// <summary>The first active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				return GameObject.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
			}
		}

		float halfHeight { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
		float halfWidth { get { return halfHeight * Screen.width / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		/// <summary>The screen point in pixels, and in z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / (local.z * halfWidth) + 1) / 2 * Screen.width, (local.y / (local.z * halfHeight) + 1) / 2 * Screen.height, local.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public abstract class Collider : Component
	{
		/// <summary>How far along the ray it is first met, when the ray meets it ahead of its origin.</summary>
		internal abstract bool Hit(Vector3 origin, Vector3 direction, out float distance);
	}

	/// <summary>A box aligned with the world axes, of size times lossyScale around the object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Hit(Vector3 origin, Vector3 direction, out float distance)
		{
			Vector3 scale = transform.lossyScale, middle = transform.position + Vector3.Scale(center, scale);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float half = Math.Abs(size[i] * scale[i]) / 2, min = middle[i] - half, max = middle[i] + half;
				if (direction[i] == 0)
				{
					if (origin[i] < min || origin[i] > max)
						near = float.PositiveInfinity;
					continue;
				}
				float t1 = (min - origin[i]) / direction[i], t2 = (max - origin[i]) / direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			distance = near;
			return near <= far && near > 0;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo);
		}

		/// <summary>The nearest collider of an active scene object along the ray.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			direction = direction.normalized;
			foreach (Collider c in GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()))
			{
				float distance;
				if (c.Hit(origin, direction, out distance) && (!found || distance < hitInfo.distance))
				{
					hitInfo = new RaycastHit { collider = c, point = origin + direction * distance, distance = distance };
					found = true;
				}
			}
			return found;
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Clone()
		{
			Renderer copy = (Renderer)base.Clone();
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public class AnimationClip : Object
	{
	}

	public class Animation : Component
	{
		string playing;

		/// <summary>Fades to the named clip, which is then the one playing.</summary>
		public void CrossFade(string animation, float fadeLength) { playing = animation; }

		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
