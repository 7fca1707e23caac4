// Stand-in for the Unity engine (UnityEngine): vectors, random numbers, the camera, box colliders and
// raycasts, enough for clicks on a table that the camera sees from straight above.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x;
		public float y;
		public float z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float this[int i] {
			get { return i == 0 ? x : i == 1 ? y : z; }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b){
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b){
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	// Nothing turns in the stand-in
	public struct Quaternion {
		public static Quaternion identity;
	}

	public static class Random {
		static System.Random random = new System.Random();

		// max is excluded
		public static int Range (int min, int max){
			return random.Next(min, max);
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray (Vector3 origin, Vector3 direction){
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
	}

	// Rays pass through a disabled collider
	public class Collider : Component {
		public bool enabled = true;
	}

	// A box of this size, centred on its object
	public class BoxCollider : Collider {
		public Vector3 size;
	}

	public class Camera : Component {
		// The Camera on the active object tagged "MainCamera"
		public static Camera main {
			get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		// The camera looks straight down: the screen point (x, y) is the table point (x, z)
		public Ray ScreenPointToRay (Vector3 position){
			return new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
		}
	}

	public static class Physics {
		// The nearest enabled BoxCollider of an active object that the ray crosses within maxDistance
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (GameObject o in Player.objects.Where(o => o.activeInHierarchy)){
				// Other collider kinds are never hit here, unlike Unity.
				BoxCollider box = o.GetComponent<BoxCollider>();
				float distance = box == null || !box.enabled ? -1 : Distance(ray, o.transform.position, box.size);
				if (distance >= 0 && distance <= nearest){
					nearest = distance;
					hitInfo.transform = o.transform;
				}
			}
			return hitInfo.transform != null;
		}

		// How far along the ray it enters the box, or -1 when it misses
		static float Distance (Ray ray, Vector3 centre, Vector3 size){
			float near = 0, far = float.MaxValue;
			for (int i = 0; i < 3; i++){
				float low = centre[i] - size[i] / 2 - ray.origin[i], high = centre[i] + size[i] / 2 - ray.origin[i];
				if (ray.direction[i] == 0){
					if (low > 0 || high < 0)
						return -1;
				} else {
					near = Math.Max(near, Math.Min(low / ray.direction[i], high / ray.direction[i]));
					far = Math.Min(far, Math.Max(low / ray.direction[i], high / ray.direction[i]));
				}
			}
			// A ray that starts inside a box hits it at 0, unlike Unity, which misses such
			// colliders.
			return near <= far ? near : -1;
		}
	}
}
