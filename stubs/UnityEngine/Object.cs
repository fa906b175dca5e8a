// Stand-in for UnityEngine (Unity's engine API): Object, GameObject and Component, the object tree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool isNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return isNull(a) || isNull(b) ? isNull(a) && isNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !isNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && isNull(this); }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// The ID is the runtime's identity hash, which, unlike Unity's instance IDs, is not
		/// guaranteed to differ between two live objects.
		/// </summary>
		public int GetInstanceID() { return RuntimeHelpers.GetHashCode(this); }
		/// <summary>
		/// Uses the short type name, giving for example Player (GameObject), where Unity prints the
		/// full type name, Player (UnityEngine.GameObject).
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float delay) { if (!isNull(obj)) EngineHost.scheduleDestroy(obj, delay); }
		public static void DestroyImmediate(Object obj) { if (!isNull(obj)) EngineHost.destroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// An object anywhere in a hierarchy marks its root to survive scene loading, whereas
			// Unity acts only on root objects (or components on them) and logs a warning for any
			// other.
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			T copy = Instantiate(original);
			GameObject go = copy as GameObject ?? (copy as Component)?.gameObject;
			go.transform.SetParent(parent, false);
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Instantiate(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}
		public static Object Instantiate(Object original)
		{
			if (isNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Cloner.clone(go, null);
			if (original is Component c)
			{
				var map = new Dictionary<object, object>();
				Cloner.clone(c.gameObject, map);
				return (Object)map[c];
			}
			if (original is ScriptableObject so)
			{
				// The copy's name is not carried over, because copyFields stops before the Object
				// level, so it stays empty, while Unity names a copy after its original with
				// (Clone) appended.
				var copy = (ScriptableObject)Activator.CreateInstance(so.GetType());
				Cloner.copyFields(so, copy, new Dictionary<object, object>());
				return copy;
			}
			// Any other kind of Object comes back as the very same instance rather than a copy,
			// unlike Unity, which clones every Object it is given.
			return original;
		}

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject go in EngineHost.liveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	/// <summary>Deep copy of a GameObject tree, references inside the copy re-pointed to the copy.</summary>
	static class Cloner
	{
		public static GameObject clone(GameObject original, Dictionary<object, object> map)
		{
			map = map ?? new Dictionary<object, object>();
			var created = new List<(Component, Component)>();
			GameObject copy;
			using (EngineHost.deferLifeCycle())
			{
				copy = copyTree(original, null, map, created);
				copy.transform.localPosition = original.transform.position;
				copy.transform.localRotation = original.transform.rotation;
				copy.name = original.name + "(Clone)";
				foreach (var (from, to) in created) copyFields(from, to, map);
			}
			return copy;
		}

		static GameObject copyTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> created)
		{
			var go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelfValue = src.activeSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = go.AddComponent(c.GetType());
				map[c] = nc;
				created.Add((c, nc));
			}
			foreach (Transform child in src.transform.children.ToList()) copyTree(child.gameObject, go.transform, map, created);
			return go;
		}

		static readonly Assembly engineAssembly = typeof(Object).Assembly;

		static bool serialized(FieldInfo f) { return (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly; }

		/// <summary>
		/// As Unity's serializer leaves a new script: serialized strings are "", lists and arrays
		/// empty, and [Serializable] classes made.
		/// </summary>
		public static void initializeSerialized(object target)
		{
			for (Type t = target.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!serialized(f) || f.GetValue(target) != null) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(target, "");
					else if (ft.IsArray) f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object value = Activator.CreateInstance(ft);
						f.SetValue(target, value);
						if (ft != t) initializeSerialized(value);
					}
				}
		}

		/// <summary>Copies what Unity serializes: public and [SerializeField] fields (all fields of the stand-ins).</summary>
		public static void copyFields(object from, object to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!serialized(f) && t.Assembly != engineAssembly || f.IsInitOnly) continue;
					f.SetValue(to, remap(f.GetValue(from), map));
				}
			}
		}

		static object remap(object value, Dictionary<object, object> map)
		{
			if (value == null) return null;
			if (map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array arr && !(value is string))
			{
				var copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(remap(arr.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object o in list) copy.Add(remap(o, map));
				return copy;
			}
			// A plain [Serializable] class of the game or a library (not .NET's own) is copied by value,
			// its references re-pointed into the copy.
			Type type = value.GetType();
			if (type.IsClass && !(value is Object) && type.IsDefined(typeof(SerializableAttribute), false) && !type.FullName.StartsWith("System.") && type.GetConstructor(Type.EmptyTypes) != null)
			{
				object copy = map[value] = Activator.CreateInstance(type);
				copyFields(value, copy, map);
				return copy;
			}
			return value;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		Transform transformValue;
		string tagValue = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			isAsset = EngineHost.buildingAsset;
			transformValue = new Transform();
			attach(transformValue);
			EngineHost.register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Accepts any string, where Unity throws for a tag not defined in its tag list;
		/// FindGameObjectsWithTag likewise gives an empty array for such a tag here instead of
		/// throwing.
		/// </summary>
		public string tag { get { return tagValue; } set { tagValue = value; } }
		public int layer { get; set; }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return !destroyed && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool CompareTag(string t) { return tagValue == t; }

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool wasActive = activeInHierarchy;
			activeSelfValue = value;
			if (wasActive != activeInHierarchy) EngineHost.activeChanged(this, activeInHierarchy);
		}

		void attach(Component c)
		{
			c.gameObjectValue = this;
			components.Add(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			Cloner.initializeSerialized(c);
			attach(c);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			EngineHost.componentAdded(c);
			return c;
		}

		internal IEnumerable<Component> live { get { return components.Where(c => !c.destroyed); } }
		public T GetComponent<T>() { return live.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return live.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return live.FirstOrDefault(c => c.GetType().Name == type); }
		public T[] GetComponents<T>() { return live.OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return live.Where(type.IsInstanceOfType).ToArray(); }

		internal IEnumerable<GameObject> subtree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in transform.children.ToList())
				foreach (GameObject go in child.gameObject.subtree(includeInactive)) yield return go;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return subtree(includeInactive).SelectMany(g => g.live.OfType<T>()).ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null && t.gameObject.activeInHierarchy) return found;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			string[] path = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.liveObjects())
			{
				if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = t != null && t.name == path[i];
				}
				if (match && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return EngineHost.liveObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray(); }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Messages.send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			bool any = false;
			foreach (GameObject go in subtree(false).ToList()) any |= Messages.send(go, methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			// Every primitive gets only a MeshRenderer and a BoxCollider, whereas Unity also adds
			// a MeshFilter and picks a collider matching the shape, such as a SphereCollider for a
			// sphere.
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshRenderer>();
			go.AddComponent<BoxCollider>();
			return go;
		}
	}

	/// <summary>Calls a method by name on the behaviours of one object, as SendMessage and the life cycle do.</summary>
	static class Messages
	{
		static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

		public static MethodInfo find(Type type, string name)
		{
			if (cache.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return cache[(type, name)] = m;
		}

		public static bool send(GameObject go, string name, object value)
		{
			bool any = false;
			foreach (Component c in go.live.ToList())
			{
				if (!(c is MonoBehaviour mb)) continue;
				MethodInfo m = find(c.GetType(), name);
				if (m == null) continue;
				any = true;
				invoke(mb, m, value);
			}
			return any;
		}

		public static object invoke(MonoBehaviour target, MethodInfo m, object value)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { convert(value, ps[0].ParameterType) };
			object result = null;
			EngineHost.guard(target, () => result = m.Invoke(target, args));
			if (result is IEnumerator e) target.StartCoroutine(e);
			return result;
		}

		static object convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) return Convert.ChangeType(value, type);
			return value;
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectValue;
		public GameObject gameObject { get { return gameObjectValue; } }
		public Transform transform { get { return gameObjectValue.transform; } }
		public override string name { get { return gameObjectValue.name; } set { gameObjectValue.name = value; } }
		public string tag { get { return gameObjectValue.tag; } set { gameObjectValue.tag = value; } }
		public bool CompareTag(string t) { return gameObjectValue.CompareTag(t); }

		public T GetComponent<T>() { return gameObjectValue.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObjectValue.GetComponent(type); }
		public Component GetComponent(string type) { return gameObjectValue.GetComponent(type); }
		public T[] GetComponents<T>() { return gameObjectValue.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObjectValue.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return gameObjectValue.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObjectValue.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return gameObjectValue.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { gameObjectValue.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObjectValue.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { gameObjectValue.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName) { gameObjectValue.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { gameObjectValue.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { gameObjectValue.BroadcastMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && gameObject != null && gameObject.activeInHierarchy) EngineHost.enabledChanged(mb, value);
			}
		}
		public bool isActiveAndEnabled { get { return enabledValue && gameObject.activeInHierarchy; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	/// <summary>
	/// These attributes drop their constructor arguments, while Unity's keep them in public fields
	/// such as header, tooltip, min and max, and minLines and maxLines.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { public TextAreaAttribute() { } public TextAreaAttribute(int min, int max) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	/// <summary>
	/// AddComponent here never consults this attribute, so a second copy of such a component is
	/// added, where Unity refuses the second one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
}
