/*
 * Serializes BattlePacketDataBase objects with BinaryFormatter into one growing buffer, and reads
 * them back one at a time from a byte array. Writing and reading use separate stream and formatter
 * pairs. Add creates its pair on first use, and the byte[] constructor creates the read pair,
 * whose formatter uses BattlePacketBinder to limit which types may be created.
 */
using UnityEngine;
using System;
using System.Reflection;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class SerializationHelper
{
    #region Constructors
    public SerializationHelper()
    {
    }

    public SerializationHelper(byte[] binData)
    {
        // A null or empty array leaves the read pair unset, so Get then does nothing.
        if (_getStreamMemory == null && binData != null && binData.Length > 0)
        {
            _getFormatter = new BinaryFormatter();
            _getFormatter.Binder = new BattlePacketBinder();
            _getStreamMemory = new MemoryStream(binData);
        }
    }
    #endregion

    public byte[] Add(BattlePacketDataBase data)
    {
        if (data == null)
        {
            return new byte[] { };
        }

        if (_addStreamMemory == null)
        {
            _addStreamMemory = new MemoryStream();
            _addFormatter = new BinaryFormatter();
        }

        MemoryStream streamMemory = new MemoryStream();
        _addFormatter.Serialize(streamMemory, data);
        // Copies only streamMemory.Length bytes, because GetBuffer returns the stream's whole
        // capacity.
        _addStreamMemory.Write(streamMemory.GetBuffer(), 0, (int)streamMemory.Length);

        // Each call returns all objects added so far. The array's length is the stream's capacity,
        // which can exceed the bytes written.
        return _addStreamMemory.GetBuffer();
    }

    public void Get(ref BattlePacketDataBase obj)
    {
        if (_getFormatter != null)
        {
            // Reads the next object from the current stream position, so objects come back in the
            // order they were added. obj is left unchanged when no read stream was set up.
            obj = (BattlePacketDataBase)_getFormatter.Deserialize(_getStreamMemory);
        }
    }

    private MemoryStream _getStreamMemory = null;
    private BinaryFormatter _getFormatter = null;

    private MemoryStream _addStreamMemory = null;
    private BinaryFormatter _addFormatter = null;

    // 배틀 패킷 데이터와 기본 값 타입만 역직렬화를 허용
    private sealed class BattlePacketBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // A type that cannot be resolved or fails IsAllowed aborts deserialization with a
            // SerializationException.
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, so int[][] reduces to int.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());

            if (typeof(Delegate).IsAssignableFrom(type))
                return false;

            if (type.IsGenericType)
            {
                foreach (Type arg in type.GetGenericArguments())
                {
                    if (!IsAllowed(arg))
                        return false;
                }
                // Type arguments are checked first, then the open definition. For example,
                // List<int> is checked as int, then as List<>.
                type = type.GetGenericTypeDefinition();
            }

            if (type.Assembly == typeof(BattlePacketDataBase).Assembly)
                return true;

            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid))
                return true;

            // Any other core-library type passes only if it is in System.Collections.Generic or is
            // Nullable<>.
            return type.Assembly == typeof(object).Assembly
                && (type.Namespace == "System.Collections.Generic" || type == typeof(Nullable<>));
        }
    }
}
