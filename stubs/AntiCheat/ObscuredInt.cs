// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredInt: holds a plain int and converts to and from it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// Kept as is, where the toolkit keeps the int encrypted in memory and can report a changed
        /// value to its cheating detector.
        /// </summary>
        private int hiddenValue;

        private ObscuredInt(int value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt value)
        {
            return value.hiddenValue;
        }

        public static ObscuredInt operator ++(ObscuredInt input)
        {
            return new ObscuredInt(input.hiddenValue + 1);
        }

        public static ObscuredInt operator --(ObscuredInt input)
        {
            return new ObscuredInt(input.hiddenValue - 1);
        }

        public static ObscuredInt operator +(ObscuredInt a, ObscuredInt b)
        {
            return new ObscuredInt(a.hiddenValue + b.hiddenValue);
        }

        public static bool operator ==(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue == b.hiddenValue;
        }

        public static bool operator !=(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue != b.hiddenValue;
        }

        public static bool operator <(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue < b.hiddenValue;
        }

        public static bool operator >(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue > b.hiddenValue;
        }

        public static bool operator <=(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue <= b.hiddenValue;
        }

        public static bool operator >=(ObscuredInt a, ObscuredInt b)
        {
            return a.hiddenValue >= b.hiddenValue;
        }

        public bool Equals(ObscuredInt other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && Equals((ObscuredInt)obj);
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
