/*
 * Defines an exception whose only constructor takes a message and the exception that caused it.
 */
using System;
namespace Gardaria.Employee.Services.Helpers
{
    public class PlatformException : Exception
    {
        public PlatformException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
