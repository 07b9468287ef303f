// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredString: holds a plain string; EncryptDecrypt decodes nothing.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public sealed class ObscuredString : IEquatable<ObscuredString>
    {
        private readonly string hiddenValue;

        private ObscuredString(string value)
        {
            hiddenValue = value;
        }

        /// <summary>
        /// Returns value unchanged: the stand-in neither encodes nor decodes.
        /// </summary>
        public static string EncryptDecrypt(string value, string key)
        {
            // The toolkit XORs each character with one of key, so text it encrypted stays
            // encrypted when passed through here.
            return value;
        }

        public static implicit operator ObscuredString(string value)
        {
            return value == null ? null : new ObscuredString(value);
        }

        public static implicit operator string(ObscuredString value)
        {
            return ReferenceEquals(value, null) ? null : value.hiddenValue;
        }

        public bool Equals(ObscuredString other)
        {
            return !ReferenceEquals(other, null) && hiddenValue == other.hiddenValue;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as ObscuredString);
        }

        public override int GetHashCode()
        {
            return hiddenValue.GetHashCode();
        }

        public override string ToString()
        {
            return hiddenValue;
        }
    }
}
