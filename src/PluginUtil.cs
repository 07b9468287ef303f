/*
 * Static helpers, grouped by region: copying objects and resetting transforms, recursive layer
 * changes, localized time strings, frame-by-frame timers, signed angles, fixed UI colors and
 * binary stream reading and writing. The stream helpers share one type switch on each side.
 * _ToBytes turns an enum into its underlying integer and then picks the bytes by TypeCode.
 * _ReadValue reverses this and reads the exact byte count through _Read. Several helpers are
 * extension methods, so calls such as prefab.Instantiate(parent) or trans.InitLocalTransform()
 * also land here.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;

public static class PluginUtil
{
	public enum enTimeType
	{
		yyMMdd,
		hhmmss,
	}

	/// <summary>
	/// Indexed in step with the values array of TimeToString(TimeSpan, int): day, hour, minute,
	/// second.
	/// </summary>
	static readonly string[] _timeUnitKeys = { "CODE_DAY", "CODE_HOUR", "CODE_MIN", "CODE_SEC" };

#region Objects
	public static T Instantiate<T>(this T prefab, Transform parent) where T : UnityEngine.Object
	{
		// Whatever transform the prefab held, the copy is reset right after creation to local
		// zero, identity and scale one, so it sits at the parent's origin.
		T instance = UnityEngine.Object.Instantiate(prefab, parent);
		Transform trans = _GetTransform(instance);
		// _GetTransform gives null for objects that are neither a GameObject nor a Component, and
		// those are returned without a reset.
		if (trans != null)
		{
			InitLocalTransform(trans);
		}
		return instance;
	}

	public static void InitLocalTransform(this Transform trans)
	{
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
	}

	public static void InitPosRotLocalTransform(this Transform trans)
	{
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
	}

	public static void AttachGameObject(Transform child, Transform parent)
	{
		// Setting parent this way keeps the world position, so only the reset below puts the child
		// at the parent's origin.
		child.parent = parent;
		InitLocalTransform(child);
	}

	public static void AttachGameObject(GameObject child, GameObject parent)
	{
		AttachGameObject(child.transform, parent.transform);
	}

	/// <summary>
	/// Depth first: each child is compared and then searched before its next sibling, so a match
	/// deep under an earlier child wins over a later direct child. The parent itself is never
	/// compared, and null means no match.
	/// </summary>
	public static Transform FindRecursive(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; ++i)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}

			Transform found = FindRecursive(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static GameObject AddEffect(GameObject effectPrefab, Transform parent, int renderQueue)
	{
		// Goes through this class's Instantiate, so the effect starts at the parent's origin, and
		// then every descendant takes the parent's layer.
		GameObject effect = Instantiate(effectPrefab, parent);
		SetLayerRecursive(effect, parent.gameObject.layer);
		SetRenderQueue(effect, renderQueue);
		return effect;
	}

	public static void SetRenderQueue(GameObject target, int renderQueue)
	{
		Renderer[] renderers = target.GetComponentsInChildren<Renderer>(true);
		for (int i = 0; i < renderers.Length; ++i)
		{
			// Renderer.materials hands back per-renderer material instances, so the queue change
			// leaves shared materials on other objects as they were.
			Material[] materials = renderers[i].materials;
			for (int j = 0; j < materials.Length; ++j)
			{
				if (materials[j] != null)
				{
					materials[j].renderQueue = renderQueue;
				}
			}
		}
	}

	static Transform _GetTransform(UnityEngine.Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null)
		{
			return go.transform;
		}

		Component component = obj as Component;
		if (component != null)
		{
			return component.transform;
		}
		return null;
	}
#endregion

#region Layers
	public static int GetLayerMask(params string[] layerNames)
	{
		return LayerMask.GetMask(layerNames);
	}

	public static void SetLayerRecursive(this GameObject target, int layer)
	{
		target.layer = layer;
		Transform trans = target.transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			SetLayerRecursive(trans.GetChild(i).gameObject, layer);
		}
	}

	/// <summary>
	/// Only objects on fromLayer move, but the children of an object that doesn't match are still
	/// visited.
	/// </summary>
	public static void ChangeLayerRecursive(GameObject target, int fromLayer, int toLayer)
	{
		if (target.layer == fromLayer)
		{
			target.layer = toLayer;
		}

		Transform trans = target.transform;
		for (int i = 0; i < trans.childCount; ++i)
		{
			ChangeLayerRecursive(trans.GetChild(i).gameObject, fromLayer, toLayer);
		}
	}
#endregion

#region Time
	/// <summary>
	/// Shows up to depth units from the largest non-zero one (day, hour, minute, second); a
	/// negative span counts as zero.
	/// </summary>
	public static string TimeToString(TimeSpan span, int depth = 2)
	{
		if (span < TimeSpan.Zero)
		{
			span = TimeSpan.Zero;
		}

		int[] values = { span.Days, span.Hours, span.Minutes, span.Seconds };
		int first = 0;
		// Stops at seconds even when all are zero, so a zero span prints as 0 seconds.
		while (first < values.Length - 1 && values[first] == 0)
		{
			++first;
		}

		StringBuilder builder = new StringBuilder();
		// depth counts unit slots, not printed units, and zero units inside the window are
		// skipped, not replaced. E.g. 1 day 0 h 5 min with depth 2 gives only the day; depth 3
		// gives day and minutes. A depth below 1 acts as 1.
		int last = Math.Min(values.Length, first + Math.Max(1, depth));
		for (int i = first; i < last; ++i)
		{
			if (i != first && values[i] == 0)
			{
				continue;
			}

			if (builder.Length > 0)
			{
				builder.Append(' ');
			}
			// Number and unit text are joined with no space; spaces go only between units.
			builder.AppendFormat("{0}{1}", values[i], Localization.Get(_timeUnitKeys[i]));
		}
		return builder.ToString();
	}

	public static string TimeToString(TimeSpan span, enTimeType type)
	{
		if (span < TimeSpan.Zero)
		{
			span = TimeSpan.Zero;
		}

		switch (type)
		{
			case enTimeType.hhmmss:
				// Hours come from TotalHours, so they keep counting past a day, e.g. 1 day 2 h 3
				// min 4 s gives 26:03:04.
				return string.Format("{0:00}:{1:00}:{2:00}", (int)span.TotalHours, span.Minutes, span.Seconds);
			default:
				// For a span, yyMMdd means the unit text form with the default depth of 2.
				return TimeToString(span);
		}
	}

	public static string TimeToString(DateTime time, enTimeType type)
	{
		switch (type)
		{
			case enTimeType.hhmmss:
				// HH is the 24-hour clock; the default branch gives two-digit year, month and day
				// with dots.
				return time.ToString("HH:mm:ss");
			default:
				return time.ToString("yy.MM.dd");
		}
	}

	public static string TimeToString(this TimeSpan span, TimeToStringType type)
	{
		if (span < TimeSpan.Zero)
		{
			span = TimeSpan.Zero;
		}

		StringBuilder builder = new StringBuilder();
		// Seconds are never written, and each unit appears only when above zero, e.g. 2 h 0 min 40
		// s gives just the hours.
		if (span.Days > 0)
		{
			builder.AppendFormat("{0}{1}", span.Days, Localization.Get("CODE_DAY"));
		}
		if (span.Hours > 0)
		{
			builder.AppendFormat("{0}{1}{2}", builder.Length > 0 ? " " : string.Empty, span.Hours, Localization.Get("CODE_HOUR"));
		}
		// Minutes are forced when nothing came before, so any span under a minute gives 0 minutes,
		// not an empty string.
		if (span.Minutes > 0 || builder.Length == 0)
		{
			builder.AppendFormat("{0}{1}{2}", builder.Length > 0 ? " " : string.Empty, span.Minutes, Localization.Get("CODE_MIN"));
		}
		return builder.ToString();
	}

	/// <summary>
	/// Yields the elapsed fraction of time (0 to 1, as a boxed float) once per frame, game time;
	/// the last value is exactly 1.
	/// </summary>
	public static IEnumerator TimeEnumerator(float time)
	{
		float elapsed = 0f;
		// A time of zero or less skips the loop and yields only 1. Each fraction is yielded before
		// elapsed grows, so the first is 0. E.g. 1 second at 0.4-second frames yields 0, 0.4, 0.8,
		// then 1.
		while (elapsed < time)
		{
			yield return elapsed / time;
			elapsed += Time.deltaTime;
		}
		yield return 1f;
	}

	/// <summary>
	/// Same as TimeEnumerator, on unscaled time, so it runs on while the game time is paused.
	/// </summary>
	public static IEnumerator NewTimeEnumerator(float time)
	{
		float elapsed = 0f;
		while (elapsed < time)
		{
			yield return elapsed / time;
			elapsed += Time.unscaledDeltaTime;
		}
		yield return 1f;
	}

	public static IEnumerator FloatTo(float from, float to, float time)
	{
		// Steps TimeEnumerator by hand, so the two advance together. The cast unboxes each
		// fraction, and the last value is exactly to, since the final fraction is 1.
		IEnumerator timeE = TimeEnumerator(time);
		while (timeE.MoveNext())
		{
			yield return Mathf.Lerp(from, to, (float)timeE.Current);
		}
	}
#endregion

#region Math
	/// <summary>
	/// Signed angle from fwd to targetDir in radians, positive when turning clockwise about up.
	/// </summary>
	public static float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		Vector3 cross = Vector3.Cross(fwd, targetDir);
		// Atan2 of the cross length and the dot gives the unsigned angle 0..pi. The inputs need no
		// normalizing, since both terms scale together. The sign then comes from whether the cross
		// product points along up.
		float angle = Mathf.Atan2(cross.magnitude, Vector3.Dot(fwd, targetDir));
		return Vector3.Dot(cross, up) < 0f ? -angle : angle;
	}

	/// <summary>
	/// AngleDir in degrees.
	/// </summary>
	public static float AngleDir2(Vector3 fwd, Vector3 targetDir, Vector3 up)
	{
		return AngleDir(fwd, targetDir, up) * Mathf.Rad2Deg;
	}
#endregion

#region Colors
	public static Color GetGoldColor()
	{
		return new Color(1f, 0.82f, 0.2f);
	}

	public static Color GetCashColor()
	{
		return new Color(0.45f, 0.9f, 0.3f);
	}
#endregion

#region Stream
	/// <summary>
	/// Writes a primitive or enum value in its binary form (little-endian on the usual targets); a
	/// char takes one byte.
	/// </summary>
	public static void WriteValue<T>(T value, Stream ms) where T : struct
	{
		byte[] bytes = _ToBytes(value);
		ms.Write(bytes, 0, bytes.Length);
	}

	public static void GetValue<T>(ref T value, Stream ms) where T : struct
	{
		// The byte count comes from T, so T must be exactly the type that was written; the boxed
		// result is unboxed here.
		value = (T)_ReadValue(typeof(T), ms);
	}

	/// <summary>
	/// These overloads take out instead of ref, so the variable needs no earlier value; each reads
	/// the fixed size of its type.
	/// </summary>
	public static void GetValue(out short value, Stream ms)
	{
		value = (short)_ReadValue(typeof(short), ms);
	}

	public static void GetValue(out int value, Stream ms)
	{
		value = (int)_ReadValue(typeof(int), ms);
	}

	public static void GetValue(out ulong value, Stream ms)
	{
		value = (ulong)_ReadValue(typeof(ulong), ms);
	}

	public static void GetValue(out float value, Stream ms)
	{
		value = (float)_ReadValue(typeof(float), ms);
	}

	static byte[] _ToBytes(object value)
	{
		if (value is Enum)
		{
			// An enum is written as its underlying integer, so a byte-based enum takes one byte
			// and an int-based one four.
			value = Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()));
		}

		switch (Type.GetTypeCode(value.GetType()))
		{
			case TypeCode.Boolean: return BitConverter.GetBytes((bool)value);
			case TypeCode.Byte: return new byte[] { (byte)value };
			// SByte keeps its bit pattern, e.g. -1 is written as 255.
			case TypeCode.SByte: return new byte[] { (byte)(sbyte)value };
			// Only the char's low byte is written, so reading it back gives a char of 0..255.
			case TypeCode.Char: return new byte[] { (byte)(char)value };
			case TypeCode.Int16: return BitConverter.GetBytes((short)value);
			case TypeCode.UInt16: return BitConverter.GetBytes((ushort)value);
			case TypeCode.Int32: return BitConverter.GetBytes((int)value);
			case TypeCode.UInt32: return BitConverter.GetBytes((uint)value);
			case TypeCode.Int64: return BitConverter.GetBytes((long)value);
			case TypeCode.UInt64: return BitConverter.GetBytes((ulong)value);
			case TypeCode.Single: return BitConverter.GetBytes((float)value);
			case TypeCode.Double: return BitConverter.GetBytes((double)value);
		}
		// Decimal, DateTime and other structs outside the switch reach here, since the struct
		// constraint alone lets them in.
		throw new NotSupportedException("PluginUtil.WriteValue: " + value.GetType());
	}

	static object _ReadValue(Type type, Stream ms)
	{
		if (type.IsEnum)
		{
			// Reads the underlying integer and wraps it as the enum; values with no named member
			// are accepted as they are.
			return Enum.ToObject(type, _ReadValue(Enum.GetUnderlyingType(type), ms));
		}

		switch (Type.GetTypeCode(type))
		{
			// BitConverter.ToBoolean reads any non-zero byte as true.
			case TypeCode.Boolean: return BitConverter.ToBoolean(_Read(ms, 1), 0);
			case TypeCode.Byte: return _Read(ms, 1)[0];
			case TypeCode.SByte: return (sbyte)_Read(ms, 1)[0];
			case TypeCode.Char: return (char)_Read(ms, 1)[0];
			case TypeCode.Int16: return BitConverter.ToInt16(_Read(ms, 2), 0);
			case TypeCode.UInt16: return BitConverter.ToUInt16(_Read(ms, 2), 0);
			case TypeCode.Int32: return BitConverter.ToInt32(_Read(ms, 4), 0);
			case TypeCode.UInt32: return BitConverter.ToUInt32(_Read(ms, 4), 0);
			case TypeCode.Int64: return BitConverter.ToInt64(_Read(ms, 8), 0);
			case TypeCode.UInt64: return BitConverter.ToUInt64(_Read(ms, 8), 0);
			case TypeCode.Single: return BitConverter.ToSingle(_Read(ms, 4), 0);
			case TypeCode.Double: return BitConverter.ToDouble(_Read(ms, 8), 0);
		}
		throw new NotSupportedException("PluginUtil.GetValue: " + type);
	}

	static byte[] _Read(Stream ms, int size)
	{
		byte[] bytes = new byte[size];
		int read = 0;
		while (read < size)
		{
			// Stream.Read may return fewer bytes than asked, so the loop keeps reading until size
			// bytes arrive. A return of 0 means the stream ended mid-value; this throws, and the
			// bytes already read stay consumed.
			int count = ms.Read(bytes, read, size - read);
			if (count <= 0)
			{
				throw new EndOfStreamException();
			}
			read += count;
		}
		return bytes;
	}
#endregion

	public static void Assert(bool condition, string message)
	{
		if (!condition)
		{
			// Only logs the failure; execution goes on after a false condition.
			Debug.LogError("Assertion failed: " + message);
		}
	}
}
