// Stand-in for Microsoft.Identity.Client (MSAL): the errors a sign-in raises.
using System;

namespace Microsoft.Identity.Client
{
    public class MsalException : Exception
    {
        public MsalException(string errorCode, string errorMessage)
            : base(errorMessage)
        {
            ErrorCode = errorCode;
        }

        /// <summary>
        /// A short code, e.g. "user_null" or "authentication_canceled".
        /// </summary>
        public string ErrorCode { get; }
    }

    /// <summary>
    /// A silent sign-in cannot go on without the user: no account, or a removed one.
    /// </summary>
    public class MsalUiRequiredException : MsalException
    {
        public MsalUiRequiredException(string errorCode, string errorMessage)
            : base(errorCode, errorMessage)
        {
        }
    }
}
