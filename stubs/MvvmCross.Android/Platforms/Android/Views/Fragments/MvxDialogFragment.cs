// Stand-in for MvvmCross (Android): a dialog fragment that says when it is destroyed.
using System;
using AndroidX.AppCompat.App;

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    public class MvxDialogFragment : AppCompatDialogFragment
    {
        public MvxDialogFragment()
        {
        }

        /// <summary>Raised when the fragment is destroyed (its dialog dismissed and the fragment removed).</summary>
        public event EventHandler DestroyCalled;

        public override void OnDestroy()
        {
            DestroyCalled?.Invoke(this, EventArgs.Empty);
            base.OnDestroy();
        }
    }
}
