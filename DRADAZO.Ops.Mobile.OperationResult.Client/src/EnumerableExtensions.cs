using System;
using System.Collections.Generic;
using System.Linq;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
	internal static class EnumerableExtensions
	{
		/// <summary>
		/// Returns an IEnumerable provided or an empty IEnumerable if null
		/// </summary>
		public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> data)
		{
			return data == null ? Array.Empty<T>() : data;
		}

		/// <summary>
		/// Determines whether an enumerable collection is null or empty
		/// </summary>
		/// <returns>True if null or empty</returns>
		public static bool IsNullOrEmpty<T>(this IEnumerable<T> items)
		{
			return items == null || !items.Any();
		}

		/// <summary>
		/// Creates a copy of an enumeration of classes that implements ICloneable
		/// </summary>
		public static IEnumerable<T> Clone<T>(this IEnumerable<T> collection)
			where T : ICloneable
		{
			// Select is deferred, so every enumeration clones each item again; a null collection
			// throws ArgumentNullException here.
			return collection.Select(item => (T)item.Clone());
		}

		/// <summary>
		/// An extension method which wraps the given item in an IEnumerable
		/// </summary>
		public static IEnumerable<T> Yield<T>(this T item)
		{
			// A null item still yields a one-element sequence holding null.
			yield return item;
		}
	}
}
