// Stands in for CodeStage Anti-Cheat Toolkit's ObscuredBool: holds a plain bool and converts to and from it.
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredBool : IEquatable<ObscuredBool>
    {
        /// <summary>
        /// Kept as is, where the toolkit keeps it encrypted in memory and can report a changed
        /// value to its cheating detector.
        /// </summary>
        private bool hiddenValue;

        private ObscuredBool(bool value)
        {
            hiddenValue = value;
        }

        public static implicit operator ObscuredBool(bool value)
        {
            return new ObscuredBool(value);
        }

        public static implicit operator bool(ObscuredBool value)
        {
            return value.hiddenValue;
        }

        public static bool operator ==(ObscuredBool a, ObscuredBool b)
        {
            return a.hiddenValue == b.hiddenValue;
        }

        public static bool operator !=(ObscuredBool a, ObscuredBool b)
        {
            return a.hiddenValue != b.hiddenValue;
        }

        public bool Equals(ObscuredBool other)
        {
            return hiddenValue == other.hiddenValue;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredBool && Equals((ObscuredBool)obj);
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
