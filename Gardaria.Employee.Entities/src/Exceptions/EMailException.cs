/*
 * Plain exception type that only passes its message to the base class.
 */
using System;

namespace Gardaria.Employee.Entities.Exceptions
{
    public class EMailException : Exception
    {
        public EMailException(string msg) : base(msg)
        {
        }
    }
}
