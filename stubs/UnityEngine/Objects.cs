// Stand-in for the Unity engine's UnityEngine: objects, components, the transform hierarchy, sound,
// and EngineLoop, which is not Unity's and stands for the engine's own loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// False for null and for a destroyed object, as `if(!the_earth)` expects.
		public static implicit operator bool(Object o){ return o != null && !o.destroyed; }

		// Takes effect at the end of the engine loop's step.
		public static void Destroy(GameObject game_object){ EngineLoop.doomed.Add(game_object); }
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;

		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		// The object itself first, then its children, depth first.
		public T GetComponentInChildren<T>(){ return GetComponentsInChildren<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(){
			List<T> found = new List<T>(gameObject.components.OfType<T>());
			foreach(Transform child in transform.children){
				found.AddRange(child.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}
	}

	public class MonoBehaviour : Component {}

	public class GameObject : Object {
		internal static List<GameObject> live = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name){
			this.name = name;
			transform = new Transform { gameObject = this, name = name };
			live.Add(this);
		}

		// Awake and Start come from the engine loop's next step.
		public T AddComponent<T>() where T : Component, new(){
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}

		public T GetComponent<T>(){ return components.OfType<T>().FirstOrDefault(); }
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Transform parent_transform;

		// World position, size, and the direction it faces.
		public Vector3 position;
		public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
		public Vector3 forward = new Vector3(0.0f, 0.0f, 1.0f);

		public Transform parent {
			get { return parent_transform; }
			set {
				parent_transform?.children.Remove(this);
				parent_transform = value;
				value?.children.Add(this);
			}
		}

		public void LookAt(Vector3 target){ forward = (target - position).normalized; }
	}

	public class AudioClip : Object {}

	// Sound is a device: playing writes one line naming the clip.
	public class AudioSource : Component {
		public void PlayOneShot(AudioClip clip){ Debug.Log(name + " plays " + clip.name); }
	}

	public static class EngineLoop {
		internal static List<GameObject> doomed = new List<GameObject>();

		// Each step, as Unity does: Awake, then Start, once for each new component, then FixedUpdate
		// and Update on every live one; then time advances and the step's Destroy calls are carried out.
		public static void Step(int steps = 1){
			for(int i = 0; i < steps; i++){
				List<Component> components = GameObject.live.SelectMany(g => g.components).ToList();
				List<Component> fresh = components.Where(c => !c.started).ToList();
				fresh.ForEach(c => c.started = true);
				fresh.ForEach(c => Send(c, "Awake"));
				fresh.ForEach(c => Send(c, "Start"));
				components.ForEach(c => Send(c, "FixedUpdate"));
				components.ForEach(c => Send(c, "Update"));
				Time.time += Time.fixedDeltaTime;
				doomed.ForEach(g => { g.transform.parent = null; Remove(g); });
				doomed.Clear();
			}
		}

		// The message is found by name on the component's class or its base classes, private ones included.
		static void Send(Component component, string message){
			for(System.Type type = component.GetType(); type != null; type = type.BaseType){
				MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, System.Type.EmptyTypes);
				if(method != null){
					method.Invoke(component, null);
					return;
				}
			}
		}

		static void Remove(GameObject game_object){
			game_object.destroyed = true;
			GameObject.live.Remove(game_object);
			game_object.components.ForEach(c => c.destroyed = true);
			game_object.transform.children.ForEach(child => Remove(child.gameObject));
		}
	}
}
