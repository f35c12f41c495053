/*
 * Exception that also copies its message into a settable Msg property.
 */
using System;

namespace Gardaria.Employee.Entities.Exceptions
{
    public class MissingStaffInfoException : Exception
    {
        public string Msg{get; set;}
        public MissingStaffInfoException(string msg) : base(msg)
        {
            this.Msg = msg;
        }
    }
}
