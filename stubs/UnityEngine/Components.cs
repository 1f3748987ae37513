// Stand-in for the Unity engine: the built-in components the game's scripts use. They hold values;
// nothing is simulated or drawn.
using System;

namespace UnityEngine
{
	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		public static Camera main
		{
			get
			{
				foreach (Camera camera in FindObjectsOfType<Camera>())
				{
					if (camera.tag == "MainCamera")
					{
						return camera;
					}
				}
				return null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			Vector3 center = transform.position;
			float halfHeight = orthographicSize;
			// This mapping assumes an unrotated orthographic view, whereas Unity uses the camera's
			// own projection and transform.
			float halfWidth = orthographicSize * Screen.width / Screen.height;
			return new Vector3(center.x + (screen.x / Screen.width * 2f - 1f) * halfWidth,
				center.y + (screen.y / Screen.height * 2f - 1f) * halfHeight,
				center.z + screen.z);
		}

		public Ray ScreenPointToRay(Vector3 screen)
		{
			Vector3 origin = ScreenToWorldPoint(new Vector3(screen.x, screen.y, 0f));
			// The ray always points along +z, unlike Unity, which uses the camera's forward
			// direction.
			return new Ray(origin, new Vector3(0f, 0f, 1f));
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		/// <summary>Hits where the ray passes through the box, within maxDistance along it.</summary>
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			// The box stays axis-aligned and unscaled here, ignoring the transform's rotation and
			// scale, which Unity applies.
			Vector3 c = transform.position + center;
			float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { c.x - size.x / 2f, c.y - size.y / 2f, c.z - size.z / 2f };
			float[] max = { c.x + size.x / 2f, c.y + size.y / 2f, c.z + size.z / 2f };
			float near = 0f;
			float far = maxDistance;
			for (int axis = 0; axis < 3; ++axis)
			{
				if (direction[axis] == 0f)
				{
					if (origin[axis] < min[axis] || origin[axis] > max[axis])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[axis] - origin[axis]) / direction[axis];
				float t2 = (max[axis] - origin[axis]) / direction[axis];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far)
			{
				return false;
			}
			hitInfo.distance = near;
			hitInfo.point = new Vector3(ray.origin.x + ray.direction.x * near, ray.origin.y + ray.direction.y * near, ray.origin.z + ray.direction.z * near);
			return true;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1f;
	}

	public class RuntimeAnimatorController : Object
	{
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;

		/// <summary>The stand-in does not animate.</summary>
		public void Play(string stateName)
		{
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>Prints the sound's name while it can be heard.</summary>
		public void Play()
		{
			if (AudioListener.volume > 0f)
			{
				Debug.Log("sound: " + name);
			}
		}
	}

	public class Sprite : Object
	{
	}

	public class SpriteRenderer : Component
	{
		public Color color = Color.white;
	}
}
