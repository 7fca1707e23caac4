// Stand-in for the Unity engine (UnityEngine): objects, components, scripts and coroutines, with only
// the members that the game's scripts and the example call. Written from those callers, not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		// !obj is true for null and for what is destroyed
		public static implicit operator bool (Object obj){
			return (object)obj != null && !obj.destroyed;
		}

		// Clones a GameObject with its components and children; its scripts start later, as new ones
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation){
			// The rotation is ignored and only a GameObject can be cloned, unlike Unity, which
			// also takes a Component.
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			return clone;
		}

		// Carried out at the end of the frame, or once the seconds have passed
		public static void Destroy (Object obj, float t = 0){
			Player.destroys.Add(new KeyValuePair<Object, float>(obj, Time.timeSinceLevelLoad + t));
		}

		internal virtual void DestroyNow (){
			destroyed = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name){
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value){
			active = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> (){
			return components.OfType<T>().FirstOrDefault();
		}

		public Component[] GetComponentsInChildren (Type type){
			return Below().SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static GameObject[] FindGameObjectsWithTag (string tag){
			// A tag that is not defined gives an empty array here, unlike Unity, which throws.
			return Player.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		// This object and all below it
		internal IEnumerable<GameObject> Below (){
			return new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Below()));
		}

		internal GameObject Clone (Transform parent){
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.active = active;
			foreach (Component component in components.Skip(1))
				clone.components.Add(component.Clone(clone));
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			foreach (Transform child in transform.children)
				child.gameObject.Clone(clone.transform);
			return clone;
		}

		internal override void DestroyNow (){
			foreach (GameObject o in Below().ToList()){
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				Player.objects.Remove(o);
			}
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag){
			return gameObject.tag == tag;
		}

		public T GetComponent<T> (){
			return gameObject.GetComponent<T>();
		}

		internal Component Clone (GameObject owner){
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}

		internal override void DestroyNow (){
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		Transform parentTransform;

		// Setting the parent keeps the world position
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = world;
			}
		}

		public Vector3 position {
			// Parent position plus offset, with no rotation or scale, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform FindChild (string name){
			return children.FirstOrDefault(t => t.name == name);
		}
	}

	public class MonoBehaviour : Component {
		// Runs at once up to the first yield, then on in the frames that follow
		public Coroutine StartCoroutine (IEnumerator routine){
			Coroutine coroutine = new Coroutine(routine, this);
			coroutine.Step();
			if (!coroutine.done)
				Player.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine (string methodName){
			return StartCoroutine((IEnumerator)Call(methodName));
		}

		// A script message, found by name as Unity does; an IEnumerator one runs as a coroutine
		internal void Send (string message){
			IEnumerator routine = Call(message) as IEnumerator;
			if (routine != null)
				StartCoroutine(routine);
		}

		object Call (string methodName){
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return method == null ? null : method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}
	}

	public class Coroutine {
		IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
		int frame;
		float until;
		Coroutine after;

		internal Coroutine (IEnumerator routine, MonoBehaviour owner){
			this.routine = routine;
			this.owner = owner;
		}

		// null waits for the next frame, WaitForSeconds for game time, a Coroutine for its end
		internal bool ready {
			get { return after != null ? after.done : frame < Player.frames && Time.timeSinceLevelLoad >= until - 0.0001f; }
		}

		internal void Step (){
			if (!routine.MoveNext()){
				done = true;
				return;
			}
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			frame = Player.frames;
			until = Time.timeSinceLevelLoad + (wait == null ? 0 : wait.seconds);
			after = routine.Current as Coroutine;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds){
			this.seconds = seconds;
		}
	}
}
