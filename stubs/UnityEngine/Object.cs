// Stands in for the Unity engine: UnityEngine.Object (Instantiate as a copy of the object tree, Destroy and
// "destroyed equals null", FindObjectsOfType) and the serialization attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string name;

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return (object)o != null && !o.destroyed; }

		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }

		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

		public override string ToString() { return (name ?? "") + " (" + GetType().FullName + ")"; }

		/// <summary>Copies the object tree of original (its GameObject and all children) under parent.</summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original is GameObject g ? g : ((Component)(Object)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			Vector3 world = source.transform.position;
			copy.transform.SetParentQuiet(parent);
			if (worldPositionStays) copy.transform.position = world;
			Loop.Refresh(copy);
			return (T)map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			bool root = map.Count == 0;
			GameObject copy = new GameObject(root ? source.name + "(Clone)" : source.name, source.transform is RectTransform);
			copy.activeSelf = source.activeSelf;
			// a template inside the copied tree (a prefab that a prefab refers to) stays a template
			copy.template = !root && source.template;
			map[source] = copy;
			source.transform.CopyTo(copy.transform);
			map[source.transform] = copy.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = copy;
				n.name = copy.name;
				copy.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parentT = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		/// <summary>The fields Unity serializes: public or [SerializeField], not static, not readonly, not [NonSerialized].</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(CompilerGeneratedAttribute), false))
						yield return f;
		}

		static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType()))
			{
				object v = CopyValue(f.GetValue(from), f.FieldType, map, 0, out bool serialized);
				if (serialized) f.SetValue(to, v);
			}
		}

		static object CopyValue(object v, Type type, Dictionary<object, object> map, int depth, out bool serialized)
		{
			serialized = true;
			if (typeof(Object).IsAssignableFrom(type)) return v != null && map.TryGetValue(v, out object m) ? m : v;
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type.IsValueType) return v;
			if (v == null || depth > 10) return v;
			if (type.IsArray && type.GetArrayRank() == 1)
			{
				Array a = (Array)v;
				Array n = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map, depth + 1, out _), i);
				return n;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = type.GetGenericArguments()[0];
				IList n = (IList)Activator.CreateInstance(type);
				foreach (object o in (IList)v) n.Add(CopyValue(o, e, map, depth + 1, out _));
				return n;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && !(v is IDictionary))
			{
				object n = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
					? Activator.CreateInstance(v.GetType(), true) : RuntimeHelpers.GetUninitializedObject(v.GetType());
				foreach (FieldInfo f in SerializedFields(v.GetType()))
				{
					object c = CopyValue(f.GetValue(v), f.FieldType, map, depth + 1, out bool s);
					if (s) f.SetValue(n, c);
				}
				return n;
			}
			serialized = false;
			return null;
		}

		/// <summary>Destroys the object at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			Loop.pendingDestroy.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			Loop.DestroyNow(obj);
		}

		/// <summary>Every live component of type T in the running scene.</summary>
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			// Only components on active scene objects are searched, so asking for GameObject
			// itself gives an empty array here, unlike Unity, which returns the active
			// GameObjects.
			List<T> found = new List<T>();
			foreach (GameObject g in Loop.objects.ToList())
				if (!g.destroyed && g.activeInHierarchy && g.InScene)
					foreach (Component c in g.components)
						if (c is T t) found.Add(t);
			return found.ToArray();
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
