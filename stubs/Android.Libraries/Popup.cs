// Stand-in for the Android host (Rg.Plugins.Popup for Android): the Android entry points — Init, the back key, and the
// renderer type of popup pages.
using System;
using System.Linq;
using Android.Content;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms.Platform.Android;

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        /// <summary>
        /// The context Init was called with.
        /// </summary>
        public static Context Context { get; private set; }

        public static void Init(Context context)
        {
            Context = context ?? throw new ArgumentNullException(nameof(context));
        }

        /// <summary>
        /// Gives the back key to the topmost popup and returns true when there is one; the popup is
        /// closed unless it handles the key itself. With no popup shown the handler runs and false
        /// is returned.
        /// </summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var top = PopupNavigation.Instance.PopupStack.LastOrDefault();
            if (top != null)
            {
                if (!top.SendBackButtonPressed())
                {
                    PopupNavigation.Instance.PopAsync();
                }

                return true;
            }

            backPressedHandler?.Invoke();
            return false;
        }
    }
}

namespace Rg.Plugins.Popup.Droid.Renderers
{
    /// <summary>
    /// The view of a popup page over the activity's window.
    /// </summary>
    public class PopupPageRenderer : PageRenderer
    {
        public PopupPageRenderer(Context context) : base(context)
        {
        }
    }
}
