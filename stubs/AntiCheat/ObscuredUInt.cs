// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredUInt: holds a plain uint and converts to and from it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredUInt : IEquatable<ObscuredUInt>
    {
        /// <summary>
        /// Kept as is; the toolkit stores it encrypted and can flag a changed value to its
        /// detector.
        /// </summary>
        private uint hiddenValue;

        private ObscuredUInt(uint value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredUInt(uint value)
        {
            return new ObscuredUInt(value);
        }

        public static implicit operator uint(ObscuredUInt value)
        {
            return value.hiddenValue;
        }

        public bool Equals(ObscuredUInt other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredUInt && Equals((ObscuredUInt)obj);
        }

        public override int GetHashCode()
        {
            return hiddenValue.GetHashCode();
        }

        public override string ToString()
        {
            return hiddenValue.ToString();
        }
    }
}
