// Stand-in for Microsoft.Identity.Client (MSAL): the Android hook that hands a finished browser
// activity back to a waiting interactive sign-in. The Android types (Result, Intent) are taken as
// object, so this assembly needs no Android host.
namespace Microsoft.Identity.Client
{
    public static class AuthenticationContinuationHelper
    {
        /// <summary>
        /// Returns whether the activity result belonged to a sign-in. This stand-in's interactive
        /// sign-in completes without opening any activity, so no result is ever one of its own.
        /// </summary>
        public static bool SetAuthenticationContinuationEventArgs(int requestCode, object resultCode, object data)
        {
            return false;
        }
    }
}
