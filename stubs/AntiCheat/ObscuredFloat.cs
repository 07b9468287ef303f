// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredFloat: holds a plain float and converts to and from it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredFloat : IEquatable<ObscuredFloat>
    {
        /// <summary>
        /// Kept as is, where the toolkit keeps the float encrypted in memory and can report a
        /// changed value to its cheating detector.
        /// </summary>
        private float hiddenValue;

        private ObscuredFloat(float value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat value)
        {
            return value.hiddenValue;
        }

        public static ObscuredFloat operator +(ObscuredFloat a, ObscuredFloat b)
        {
            return new ObscuredFloat(a.hiddenValue + b.hiddenValue);
        }

        public static ObscuredFloat operator -(ObscuredFloat a, ObscuredFloat b)
        {
            return new ObscuredFloat(a.hiddenValue - b.hiddenValue);
        }

        public static ObscuredFloat operator *(ObscuredFloat a, ObscuredFloat b)
        {
            return new ObscuredFloat(a.hiddenValue * b.hiddenValue);
        }

        public static ObscuredFloat operator /(ObscuredFloat a, ObscuredFloat b)
        {
            return new ObscuredFloat(a.hiddenValue / b.hiddenValue);
        }

        public static bool operator <(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue < b.hiddenValue;
        }

        public static bool operator >(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue > b.hiddenValue;
        }

        public static bool operator <=(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue <= b.hiddenValue;
        }

        public static bool operator >=(ObscuredFloat a, ObscuredFloat b)
        {
            return a.hiddenValue >= b.hiddenValue;
        }

        public bool Equals(ObscuredFloat other)
        {
            return hiddenValue.Equals(other.hiddenValue);
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat && Equals((ObscuredFloat)obj);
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
