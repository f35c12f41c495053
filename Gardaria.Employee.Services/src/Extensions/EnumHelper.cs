/*
 * Steps an enum value to its successor, in the order Enum.GetValues returns, wrapping from the
 * last value to the first.
 */
using System;

namespace Gardaria.Employee.Services.Extensions
{
    public static class EnumHelper
    {
        public static T Next<T>(this T src) where T : struct
        {
            if (!typeof(T).IsEnum) throw new ArgumentException(String.Format("Argument {0} is not an Enum", typeof(T).FullName));

            T[] Arr = (T[])Enum.GetValues(src.GetType());
            int j = Array.IndexOf<T>(Arr, src) + 1;
            // For values {A, B, C}, C yields index 3, which equals Length, so A is returned.
            return (Arr.Length == j) ? Arr[0] : Arr[j];
        }
    }
}
