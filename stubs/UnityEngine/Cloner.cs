// Stand-in for Unity's Instantiate: copies a hierarchy and the fields Unity would serialize, references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine {
	internal static class Cloner {
		static Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

		public static Object Copy(Object original) {
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyObjects(source, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from) CopyFields(from, pair.Value, map);
			foreach (GameObject go in Loop.Subtree(copy).ToList())
				foreach (Component made in go.components.ToList()) made.Created();
			copy.prefab = false;
			Loop.roots.Add(copy);
			Loop.Refresh(copy);
			return map[original];
		}

		// The copy's root counts as a prefab while it is made, so nothing in it wakes before it is whole.
		static GameObject CopyObjects(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(source.name, true);
			copy._activeSelf = source.activeSelf;
			map[source] = copy;
			foreach (Component c in source.components) {
				if (c is Transform) {
					map[c] = copy.transform;
					continue;
				}
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.Attach(made);
				map[c] = made;
				if (c is Behaviour b) ((Behaviour)made)._enabled = b.enabled;
			}
			foreach (Transform child in source.transform) {
				GameObject inner = CopyObjects(child.gameObject, map);
				inner.prefab = false;
				inner.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		static FieldInfo[] SerializedFields(Type type) {
			if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType))
						list.Add(f);
			return fields[type] = list.ToArray();
		}

		static Type ElementOf(Type t) {
			if (t.IsArray) return t.GetArrayRank() == 1 ? t.GetElementType() : null;
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		// As Unity: no lists of lists.
		static bool Serializable(Type t, bool inList = false) {
			Type element = ElementOf(t);
			if (element != null) return !inList && Serializable(element, true);
			return !t.IsArray && (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
				|| typeof(UnityEventBase).IsAssignableFrom(t) || t == typeof(AnimationCurve)
				|| (t.IsValueType && t.Namespace == "UnityEngine") || t.IsDefined(typeof(SerializableAttribute), false));
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in SerializedFields(from.GetType()))
				f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			// A null field of a plain [Serializable] class stays null in the copy here; Unity's
			// serializer keeps no null for such fields and gives the copy a new instance.
			if (value == null) return null;
			Type t = value.GetType();
			if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
			if (value is AnimationCurve curve) return new AnimationCurve(curve.keys);
			// Listeners added in code are copied here, retargeted at the copied component when
			// their target lies in the copied hierarchy. Unity's Instantiate copies only
			// persistent listeners, so a clone there starts with none added in code.
			if (value is UnityEventBase ev) return ev.CopyWith(Activator.CreateInstance(t, true), d => Rebind(d, map));
			if (t.IsPrimitive || t.IsEnum || value is string || (t.IsValueType && t.Namespace == "UnityEngine")) return value;
			if (value is Array array) {
				Array made = Array.CreateInstance(t.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) made.SetValue(CopyValue(array.GetValue(i), map), i);
				return made;
			}
			if (value is IList list) {
				IList made = (IList)Activator.CreateInstance(t);
				foreach (object item in list) made.Add(CopyValue(item, map));
				return made;
			}
			bool hasCtor = t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null;
			object copied = hasCtor ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(value, copied, map);
			return copied;
		}

		static Delegate Rebind(Delegate d, Dictionary<Object, Object> map) {
			if (d.Target is Component c && map.TryGetValue(c, out Object copy))
				return Delegate.CreateDelegate(d.GetType(), copy, d.Method);
			return d;
		}
	}
}
