// Stand-in for the Unity engine (UnityEngine): Object.Instantiate's copy of an object tree with its serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		static readonly object Skip = new object();
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject srcGo = original as GameObject;
			Component srcComp = original as Component;
			if (srcGo == null && srcComp == null)
			{
				// Objects other than GameObjects, components and materials get a memberwise copy
				// here, so their reference fields, such as arrays, stay shared with the original;
				// Unity's Instantiate copies their serialized data instead.
				Object o = original is Material ? new Material((Material)original) : (Object)ShallowCopy(original);
				o.name = original.name + "(Clone)";
				return o;
			}
			if (srcGo == null) srcGo = srcComp.m_GameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			List<Component> sources = new List<Component>();
			GameObject copy;
			Host.BeginDefer();
			try
			{
				copy = CopyTree(srcGo, null, map, sources);
				copy.m_Name = srcGo.m_Name + "(Clone)";
				if (position.HasValue) copy.m_Transform.m_LocalPosition = position.Value;
				if (rotation.HasValue) copy.m_Transform.m_LocalRotation = rotation.Value;
				foreach (Component s in sources)
					if (!(s is Transform)) CopyFields(s, (Component)map[s], map);
			}
			finally
			{
				Host.EndDefer();
			}
			if (srcComp != null) return map[srcComp];
			return copy;
		}

		static object ShallowCopy(Object o)
		{
			MethodInfo mc = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			Object c = (Object)mc.Invoke(o, null);
			c.NewIdentity();
			return c;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
		{
			GameObject go = new GameObject(src.m_Name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			go.layer = src.layer;
			go.isStatic = src.isStatic;
			Transform st = src.m_Transform, dt = go.m_Transform;
			dt.m_LocalPosition = st.m_LocalPosition;
			dt.m_LocalRotation = st.m_LocalRotation;
			dt.m_LocalScale = st.m_LocalScale;
			if (parent != null)
			{
				dt.m_Parent = parent;
				parent.m_Children.Add(dt);
			}
			map[src] = go;
			map[st] = dt;
			sources.Add(st);
			List<Component> added = new List<Component>();
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = Host.CreateComponent(c.GetType(), go);
				map[c] = n;
				sources.Add(c);
				added.Add(n);
			}
			foreach (Component n in added) Host.ComponentAdded(n);
			foreach (Transform child in st.m_Children)
				if (!child.m_GameObject.m_Destroyed) CopyTree(child.m_GameObject, dt, map, sources);
			return go;
		}

		internal static FieldInfo[] SerializedFields(Type type)
		{
			FieldInfo[] fields;
			if (fieldCache.TryGetValue(type, out fields)) return fields;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					// Backing fields of public auto-properties with a setter count as serialized
					// in this stub, while Unity's serializer skips properties.
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false) && !IsPublicAutoProperty(t, f)) continue;
					if (!IsSerializable(f.FieldType)) continue;
					list.Add(f);
				}
			}
			fields = list.ToArray();
			fieldCache[type] = fields;
			return fields;
		}

		static bool IsPublicAutoProperty(Type t, FieldInfo f)
		{
			if (!f.Name.StartsWith("<") || !f.Name.EndsWith(">k__BackingField")) return false;
			string prop = f.Name.Substring(1, f.Name.Length - 17);
			PropertyInfo p = t.GetProperty(prop, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
			return p != null && p.GetSetMethod() != null;
		}

		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface || t == typeof(object)) return false;
			if (t.IsArray) return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type e = t.GetGenericArguments()[0];
				return !e.IsArray && IsSerializable(e);
			}
			if (t.Namespace == "UnityEngine" && t.Assembly == typeof(Object).Assembly) return t.IsValueType || t.IsSerializable;
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			if (t.IsGenericType) return false;
			return t.IsSerializable;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType()))
			{
				object v = CopyValue(f.GetValue(src), map, 0);
				if (v != Skip) f.SetValue(dst, v);
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			// A null stays null here, while Unity's serializer fills a null field of a custom
			// serializable class with a new instance.
			if (v == null) return null;
			Object o = v as Object;
			if (!ReferenceEquals(o, null))
			{
				Object m;
				return map.TryGetValue(o, out m) ? m : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
			if (depth > 7) return Skip;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object e = CopyValue(a.GetValue(i), map, depth + 1);
					r.SetValue(e == Skip ? null : e, i);
				}
				return r;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in list)
				{
					object c = CopyValue(e, map, depth + 1);
					r.Add(c == Skip ? null : c);
				}
				return r;
			}
			if (t.Namespace == "UnityEngine" && t.IsValueType) return v;
			if (!IsSerializable(t)) return Skip;
			object copy = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType)
			{
				ConstructorInfo ctor = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (ctor != null) copy = ctor.Invoke(null);
			}
			foreach (FieldInfo f in SerializedFields(t))
			{
				object fv = CopyValue(f.GetValue(v), map, depth + 1);
				if (fv != Skip) f.SetValue(copy, fv);
			}
			return copy;
		}
	}
}
