/*
 * Lazily splits a sequence into fixed-size chunks and flattens nested sequences back into one,
 * keeping their order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Gardaria.Employee.MVVM.Extensions
{
    public static class IEnumerableExtensions
    {
        public static IEnumerable<IEnumerable<T>> Split<T>(this IEnumerable<T> array,  int chunkSize)
        {
            // Float division counts a partial last chunk: 10 items in chunks of 3 gives 3.33, so
            // the chunks hold 3, 3, 3 and 1 items, and empty input yields none.
            float maxI = array.Count() / (float)chunkSize;
            for (int i = 0; i < maxI; i++)
            {
                yield return array.Skip(i * chunkSize).Take(chunkSize);
            }                
        }

        public static IEnumerable<T> Merge<T>(this IEnumerable<IEnumerable<T>> array)
        {
            for (int i = 0; i < array.Count(); i++) 
            {
                for (int j = 0; j < array.ElementAt(i).Count(); j++) 
                { 
                    yield return array.ElementAt(i).ElementAt(j);
                }
            }
        }
    }
}
