// Stand-in for the Unity engine's objects and components (UnityEngine.Object, GameObject,
// Component, Transform and the components that the game and the scenes use): only the members
// that they call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>
		/// Each component keeps its own name in this stub, whereas in Unity a component's name is
		/// its GameObject's name.
		/// </summary>
		public string name;

		// A deep copy of a prefab: fields of the copy's components that point into the prefab's
		// own objects point into the copy.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Dictionary<object, object> copies = new Dictionary<object, object>();
			// Only a GameObject can be copied here, and any other original fails the cast, whereas
			// Unity also clones a component with its GameObject and returns the copied component.
			GameObject copy = ((GameObject)original).Copy(null, copies);
			foreach (Component c in copies.Values.OfType<Component>()) {
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					object value = f.GetValue(c);
					if (value != null && copies.ContainsKey(value)) f.SetValue(c, copies[value]);
				}
			}
			copy.name = original.name + "(Clone)";
			copy.prefab = false;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		// A prefab is a template outside the running scene: no messages, no hits.
		public bool prefab;
		public bool activeSelf { get; private set; }
		List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			AddComponent<Transform>();
			Application.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null ? !prefab : transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only sets the flag; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		internal void SendMessage(string message, params object[] args) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) b.Send(message, args);
		}

		internal GameObject Copy(Transform parent, Dictionary<object, object> copies) {
			GameObject copy = new GameObject(name) { prefab = prefab, activeSelf = activeSelf };
			copy.components.Clear();
			copies[this] = copy;
			foreach (Component c in components) {
				Component cc = c.Clone();
				cc.gameObject = copy;
				copy.components.Add(cc);
				copies[c] = cc;
			}
			copy.transform.children = new List<Transform>();
			copy.transform.SetParent(parent);
			foreach (Transform child in transform.children) child.gameObject.Copy(copy.transform, copies);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

		internal Component Clone() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		// Messages are found by name, private ones too, as Unity does.
		internal void Send(string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(this, args);
		}

		public Coroutine StartCoroutine(IEnumerator routine) { return Application.StartCoroutine(routine); }
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal int frame;
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		// Setting the parent keeps the world position and rotation, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				SetParent(value);
				position = p;
				rotation = r;
			}
		}

		/// <summary>
		/// Keeps the local position and rotation, whereas Unity's SetParent keeps the world ones by
		/// default.
		/// </summary>
		internal void SetParent(Transform value) {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public void Rotate(Vector3 eulers, Space relativeTo) {
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public Vector3 TransformPoint(Vector3 p) {
			p = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent == null ? p : parent.TransformPoint(p);
		}

		public Vector3 InverseTransformPoint(Vector3 p) {
			if (parent != null) p = parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	public enum Space { World, Self }

	public class Camera : Behaviour {
		public Color backgroundColor;
		public float orthographicSize = 5;

		public static Camera main {
			// Takes the first active camera, ignoring tag and enabled, unlike Unity, which needs
			// an enabled camera tagged MainCamera.
			get { return Application.Active<Camera>().FirstOrDefault(); }
		}

		/// <summary>
		/// Returns the point unchanged; Unity maps screen pixels into world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component {
		public string text;
		public Color color = new Color(1, 1, 1);
	}

	public class Rigidbody2D : Component {
		/// <summary>
		/// Nothing moves these bodies here; Unity applies gravity scaled by gravityScale.
		/// </summary>
		public float gravityScale = 1, mass = 1;
	}

	public abstract class Collider2D : Behaviour {
		public Vector2 offset;

		internal abstract bool Holds(Vector3 local);
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1);

		internal override bool Holds(Vector3 local) { return System.Math.Abs(local.x) <= size.x / 2 && System.Math.Abs(local.y) <= size.y / 2; }
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal override bool Holds(Vector3 local) { return local.magnitude <= radius; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			Debug.Log("sound " + name);
		}

		public void Stop() {
			isPlaying = false;
			Debug.Log("sound stopped " + name);
		}
	}
}
