/*
 * Base for bottom sheet dialogs that show in immersive full-screen mode. Show marks the window not
 * focusable while it appears and sets decor view flags that hide the status and navigation bars.
 * Only then does it make the window focusable again so it can take touches and keys.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Google.Android.Material.BottomSheet;

namespace Gardaria.Employee.Droid.Dialogs.Base
{
    public class BaseBottomSheetDialog : BottomSheetDialog
    {
        /// <summary>
        /// Used by the Xamarin.Android runtime to wrap an existing Java instance.
        /// </summary>
        protected BaseBottomSheetDialog(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public BaseBottomSheetDialog(Context context) : base(context)
        {
        }

        protected BaseBottomSheetDialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) : base(context, cancelable, cancelListener)
        {
        }

        public BaseBottomSheetDialog(Context context, int theme) : base(context, theme)
        {
        }

        public override void Show()
        {
            // Set before base.Show so the dialog window appears without taking focus while the bar
            // flags below are applied.
            Window.SetFlags(WindowManagerFlags.NotFocusable, WindowManagerFlags.NotFocusable);

            base.Show();

            Window.DecorView.SystemUiVisibility
                            = (StatusBarVisibility)(SystemUiFlags.ImmersiveSticky
                                                    | SystemUiFlags.LayoutHideNavigation
                                                    | SystemUiFlags.LayoutStable
                                                    | SystemUiFlags.Fullscreen
                                                    | SystemUiFlags.HideNavigation
                                                    | SystemUiFlags.LowProfile);

            Window.ClearFlags(WindowManagerFlags.NotFocusable);
        }
    }
}
