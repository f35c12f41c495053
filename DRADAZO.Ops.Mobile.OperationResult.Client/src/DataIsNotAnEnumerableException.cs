/*
 * Declares a serializable exception with the usual message, inner-exception and deserialization
 * constructors, each passing straight to Exception.
 */
using System;
using System.Runtime.Serialization;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
	[Serializable]
	public class DataIsNotAnEnumerableException : Exception
	{
		public DataIsNotAnEnumerableException()
		{
		}

		public DataIsNotAnEnumerableException(string message)
			: base(message)
		{
		}

		public DataIsNotAnEnumerableException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Used when rebuilding a serialized instance; the base constructor restores the message
		/// and inner exception.
		/// </summary>
		protected DataIsNotAnEnumerableException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
