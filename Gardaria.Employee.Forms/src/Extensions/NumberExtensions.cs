using System;

namespace Gardaria.Employee.Forms.Extensions
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Whether T is one of the numeric types (integral or with a fractional part).
        /// </summary>
        public static bool IsNumber<T>(this T value)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return type == typeof(byte) || type == typeof(sbyte)
                || type == typeof(short) || type == typeof(ushort)
                || type == typeof(int) || type == typeof(uint)
                || type == typeof(long) || type == typeof(ulong)
                || IsFractionalNumberType(type);
        }

        /// <summary>
        /// Whether T is a numeric type that holds fractions (float, double, decimal).
        /// </summary>
        public static bool IsNumberWithFractionalPart<T>(this T value)
        {
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return IsFractionalNumberType(type);
        }

        private static bool IsFractionalNumberType(Type type)
        {
            return type == typeof(float) || type == typeof(double) || type == typeof(decimal);
        }
    }
}
