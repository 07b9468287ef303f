// Stand-in for Unity's engine (UnityEngine): the copy Instantiate makes (object tree, components, serialized fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class ObjectCloner
	{
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const int MaxDepth = 10;

		static readonly MethodInfo s_memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		internal static Object CloneAsset(Object original)
		{
			// The copy is shallow, so arrays, Lists and other reference fields stay shared with
			// the original, whereas Unity's Instantiate copies serialized fields through its
			// serializer.
			Object copy = (Object)s_memberwiseClone.Invoke(original, null);
			copy.m_instanceId = Object.NextInstanceId();
			return copy;
		}

		internal static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject clone = CloneNode(source, map, pairs);
			foreach (KeyValuePair<Component, Component> pair in pairs)
				CopyFields(pair.Key, pair.Value, map);
			return clone;
		}

		static GameObject CloneNode(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject clone = new GameObject(source.m_name, true);
			clone.m_activeSelf = source.m_activeSelf;
			clone.m_layer = source.m_layer;
			clone.m_tag = source.m_tag;
			map[source] = clone;
			foreach (Component c in source.m_components)
			{
				if (c.m_destroyed)
					continue;
				Component copy = c is Transform ? new Transform() : (Component)Activator.CreateInstance(c.GetType(), true);
				Behaviour b = c as Behaviour;
				if (b != null)
					((Behaviour)copy).m_enabled = b.m_enabled;
				clone.AttachComponent(copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			Transform t = clone.m_transform;
			Transform s = source.m_transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			foreach (Transform child in s.m_children)
			{
				if (child.m_gameObject.m_destroyed)
					continue;
				GameObject childClone = CloneNode(child.m_gameObject, map, pairs);
				childClone.m_transform.m_parent = t;
				t.m_children.Add(childClone.m_transform);
			}
			return clone;
		}

		static bool IsEngineType(Type type)
		{
			return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(Transform);
		}

		static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
		{
			bool script = source.GetType().Assembly != typeof(Object).Assembly;
			for (Type t = source.GetType(); t != null && !IsEngineType(t); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(Fields))
				{
					if (field.IsLiteral || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					object value = field.GetValue(source);
					if (script || field.IsPublic || IsSerializedField(field))
					{
						if (!IsSerializable(field.FieldType) || (!field.IsPublic && !IsSerializedField(field)))
							continue;
						field.SetValue(copy, Copy(value, field.FieldType, map, 0));
					}
					else if (IsPlainValue(field.FieldType))
					{
						field.SetValue(copy, value == null ? null : Copy(value, field.FieldType, map, 0));
					}
				}
			}
		}

		static bool IsSerializedField(FieldInfo field)
		{
			foreach (CustomAttributeData a in field.CustomAttributes)
			{
				if (a.AttributeType.Name == "SerializeField" || a.AttributeType.Name == "SerializeFieldAttribute")
					return true;
			}
			return false;
		}

		// What the stand-in's own components keep as their state: values, strings, object references and arrays of them.
		static bool IsPlainValue(Type type)
		{
			if (type.IsArray)
				return IsPlainValue(type.GetElementType());
			return type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type);
		}

		// What Unity's serializer keeps: values, strings, engine objects, [Serializable] types, and arrays and Lists of them.
		static bool IsSerializable(Type type)
		{
			if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
				return true;
			if (typeof(Object).IsAssignableFrom(type))
				return true;
			if (type.IsArray)
				return type.GetArrayRank() == 1 && IsSerializableElement(type.GetElementType());
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableElement(type.GetGenericArguments()[0]);
			if (type.IsGenericType || type.IsAbstract || type.IsInterface || typeof(Delegate).IsAssignableFrom(type))
				return false;
			if (type.IsValueType)
				return type.Namespace == "UnityEngine" || type.IsDefined(typeof(SerializableAttribute), false);
			return type.IsDefined(typeof(SerializableAttribute), false) && (type.Namespace == null || !type.Namespace.StartsWith("System"));
		}

		static bool IsSerializableElement(Type type)
		{
			return !type.IsArray && !(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(type);
		}

		static object Copy(object value, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (value == null)
				return declared.IsValueType ? null : NewEmpty(declared, depth);
			if (value is Object)
			{
				Object mapped;
				return map.TryGetValue((Object)value, out mapped) ? mapped : value;
			}
			Type type = value.GetType();
			if (type.IsPrimitive || type.IsEnum || value is string || value is decimal)
				return value;
			if (depth >= MaxDepth)
				return null;
			Array array = value as Array;
			if (array != null)
			{
				Type element = type.GetElementType();
				Array result = Array.CreateInstance(element, array.Length);
				for (int i = 0; i < array.Length; i++)
					result.SetValue(Copy(array.GetValue(i), element, map, depth + 1), i);
				return result;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				Type element = type.GetGenericArguments()[0];
				IList list = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value)
					list.Add(Copy(item, element, map, depth + 1));
				return list;
			}
			if (type.IsValueType && type.Namespace == "UnityEngine")
				return value;
			object copy = type.IsValueType ? value : NewInstance(type);
			for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
			{
				foreach (FieldInfo field in t.GetFields(Fields))
				{
					if (field.IsLiteral || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					if ((!field.IsPublic && !IsSerializedField(field)) || !IsSerializable(field.FieldType))
						continue;
					field.SetValue(copy, Copy(field.GetValue(value), field.FieldType, map, depth + 1));
				}
			}
			return copy;
		}

		// Unity's serializer gives a null string, array, List or [Serializable] class field an empty one.
		static object NewEmpty(Type type, int depth)
		{
			if (type == typeof(string))
				return "";
			if (typeof(Object).IsAssignableFrom(type))
				return null;
			if (type.IsArray)
				return Array.CreateInstance(type.GetElementType(), 0);
			if (depth >= MaxDepth - 1)
				return null;
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
				return Activator.CreateInstance(type);
			return NewInstance(type);
		}

		static object NewInstance(Type type)
		{
			if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
				return Activator.CreateInstance(type, true);
			return RuntimeHelpers.GetUninitializedObject(type);
		}
	}
}
