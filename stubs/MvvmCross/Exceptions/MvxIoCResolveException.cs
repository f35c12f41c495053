// Stand-in for MvvmCross: the error the IoC container raises when it cannot resolve or build a type.
using System;

namespace MvvmCross.Exceptions
{
    /// <summary>
    /// Raised when a service has no registration or a type cannot be constructed.
    /// </summary>
    public class MvxIoCResolveException : Exception
    {
        public MvxIoCResolveException(string message)
            : base(message)
        {
        }
    }
}
