/*
 * Exception that also copies its message into a settable Msg property.
 */
using System;

namespace Gardaria.Employee.Entities.Exceptions
{
    public class MissingCrewInfoException : Exception
    {
        public string Msg{get; set;}
        public MissingCrewInfoException(string msg) : base(msg)
        {
            this.Msg = msg;
        }
    }
}
