/*
 * Bars-back setting, either automatic or manual with a bar count, with value equality that ignores
 * the count in automatic mode.
 */
using System;

namespace PowerLanguage.Common
{
    [Serializable]
    public struct MaxBarsBackSettings : IEquatable<MaxBarsBackSettings>
    {
        public MaxBarsBackSettings(MaxBarsBackType type, int number) : this()
        {
            Type = type;
            Number = number;
        }

        /// <summary>
        /// A new value on each read: automatic mode with 50.
        /// </summary>
        public static MaxBarsBackSettings Auto
        {
            get { return new MaxBarsBackSettings(MaxBarsBackType.Auto, 50);}
        }

        public static MaxBarsBackSettings Manual(int val)
        {
            return new MaxBarsBackSettings(MaxBarsBackType.Manual, val);
        }

        public MaxBarsBackType Type
        {
            get;
            set;
        }

        public int Number
        {
            get;
            set;
        }

        /// <summary>
        /// Types must match. For Auto the count is ignored, so (Auto, 50) equals (Auto, 10). For
        /// Manual, (Manual, 20) equals only (Manual, 20).
        /// </summary>
        public bool Equals(MaxBarsBackSettings obj)
        {
            if (!Equals(obj.Type, Type)) return false;
            return (MaxBarsBackType.Auto == Type) || (obj.Number == Number);
        }

        public override bool Equals(Object obj)
        {
            // Null or any other boxed type is unequal.
            if (obj == null || obj.GetType() != typeof (MaxBarsBackSettings)) return false;
            return Equals((MaxBarsBackSettings)obj);
        }

        public override int GetHashCode()
        {
            unchecked { return (Type.GetHashCode() * 397) ^ Number; }
        }

        public static bool operator ==(MaxBarsBackSettings left, MaxBarsBackSettings right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(MaxBarsBackSettings left, MaxBarsBackSettings right)
        {
            return !left.Equals(right);
        }
    }
}
