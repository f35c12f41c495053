/*
 * Shows a custom-styled Material Snackbar on the current activity. The arguments set an optional
 * action button, the size, margins, bottom offset, color, typeface and entrance animation. When
 * the topmost child of the window's decor view is a popup page renderer, the snackbar is attached
 * to the decor view instead, and its entrance, delay and exit are driven here. In that case
 * _isSnackbarShowingInDialog refuses new snacks until the exit animation ends. _snackbar and
 * _buttonAction are replaced on every call and read later by ExecuteAction when the button is
 * clicked.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Gardaria.Employee.MVVM.Helpers;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Xamarin.Essentials;
using Xamarin.Forms.Platform.Android;
using SnackbarLayout = Google.Android.Material.Snackbar.Snackbar.SnackbarLayout;
using Color = Xamarin.Forms.Color;

namespace Gardaria.Employee.Droid.Services
{
    public class SnackBarService : ISnackBarService
    {
        private const int DefaultDuration = 5000;
        private Action _buttonAction;
        private DisplayMetrics _displayMetrics;
        private bool _isSnackbarShowingInDialog;
        private Google.Android.Material.Snackbar.Snackbar _snackbar;

        public void ShowSnack(string message, int? duration = null, Action action = null, string textButton = null,
            Color? snackColor = null, int fontSize = 12, float height = 51f,
            float left = 20f, float right = 20f, float bottom = 20f,
            TypeFaceStyleEnum typeFaceStyle = TypeFaceStyleEnum.NoBoldNoItalic, AnimationsEnum animationType = AnimationsEnum.SlideVerticalLeftToRight)
        {
            // Durations are in milliseconds for both Snackbar.Make and Task.Delay, so the default
            // is five seconds.
            duration ??= DefaultDuration;
            // While a snackbar is running over a popup, further calls are dropped rather than
            // queued.
            if (_isSnackbarShowingInDialog) return;

            var activity = Xamarin.Essentials.Platform.CurrentActivity;
            if (activity == null) return;

            var view = activity.FindViewById(Android.Resource.Id.Content);
            var parentView = (FrameLayout) activity.Window?.DecorView;
            if (parentView == null) return;
            // The last child of the decor view is the topmost one; a popup page renderer there
            // means a popup is open.
            var currentPage = parentView.GetChildAt(parentView.ChildCount - 1);
            var hasPopUp = currentPage is Rg.Plugins.Popup.Droid.Renderers.PopupPageRenderer;

            // Over a popup the snackbar is made on the decor view, where it draws above the popup,
            // and the large constant is its own timeout. It is actually closed by the exit
            // animation scheduled below.
            _snackbar = hasPopUp
                ? Google.Android.Material.Snackbar.Snackbar.Make(activity.Window.DecorView,
                    string.Empty, 5000000)
                : Google.Android.Material.Snackbar.Snackbar.Make(view, string.Empty, (int) duration);

            _buttonAction = action;

            var snackbarLayout = (SnackbarLayout) _snackbar.View;
            snackbarLayout.SetBackground(activity.GetDrawable(Resource.Drawable.toast_frame));

            var customView = activity.LayoutInflater.Inflate(Resource.Layout.toastlayout, null);
            if (customView == null) return;

            customView.FindViewById<TextView>(Resource.Id.tv_custom_bar).Text = message;
            var tvCustombar = customView.FindViewById<TextView>(Resource.Id.tv_custom_bar);
            SetTypeFaceStyle(typeFaceStyle, tvCustombar);

            var button = customView.FindViewById<Button>(Resource.Id.btn_custom_bar);
            if (button == null) return;
            // The layout is inflated fresh on every call, so this handler is attached once per
            // button.
            button.Click += ExecuteAction;

            if (string.IsNullOrEmpty(textButton))
            {
                button.Visibility = ViewStates.Gone;
            }
            else
            {
                button.Visibility = ViewStates.Visible;
                button.Text = textButton;
                // fontSize applies only to the button text; the message keeps the size set in the
                // layout.
                button.SetTextSize(ComplexUnitType.Sp, fontSize);
                button.FindViewById<Button>(Resource.Id.btn_custom_bar)?.Text?.ToUpperInvariant();
            }

            snackbarLayout.AddView(customView);

            _displayMetrics = activity.Resources?.DisplayMetrics;

            // Converts dp to pixels. With the defaults at density 2.0, the height of 51 becomes
            // 102 px and each side margin becomes 40 px.
            var snackbarHeight = TypedValue.ApplyDimension(ComplexUnitType.Dip, height, _displayMetrics);
            var snackbarMarginLeft = TypedValue.ApplyDimension(ComplexUnitType.Dip, left, _displayMetrics);
            var snackbarMarginRight = TypedValue.ApplyDimension(ComplexUnitType.Dip, right, _displayMetrics);

            var snackbarParams = snackbarLayout.LayoutParameters;

            // Side margins are set only on the content-view path.
            if (!hasPopUp)
            {
                (snackbarParams as FrameLayout.LayoutParams).SetMargins(
                    (int) snackbarMarginLeft,
                    0,
                    (int) snackbarMarginRight,
                    0);
            }

            snackbarParams.Height = (int) snackbarHeight;
            snackbarLayout.LayoutParameters = snackbarParams;

            // bottom is applied as pixels without dp conversion, and a negative translation lifts
            // the snackbar. For example, the default 20 on a tabbed page with a 112 px navigation
            // bar gives a shift of 132 px upward.
            bottom = CalculateBottom(bottom, activity);
            _snackbar.View.TranslationY = -bottom;

            // When no color is given, the snackbar is black.
            var color = snackColor != null ? snackColor.Value.ToAndroid() : Android.Graphics.Color.Rgb(0, 0, 0);
            snackbarLayout.SetBackgroundColor(color);

            // The chosen entrance is used only on the non-popup path; the popup path always uses
            // snackbar_in.
            var animationIn = SetAnimationsInAndOut(animationType);

            _snackbar.Show();
            if (hasPopUp)
            {
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    // The flag is set on the main thread before the animations start. It is
                    // cleared only in the exit animation's end handler, after the view is hidden
                    // and the snackbar dismissed.
                    _isSnackbarShowingInDialog = true;
                    _snackbar.View.StartAnimation(AnimationUtils.LoadAnimation(Xamarin.Essentials.Platform.AppContext,
                        Resource.Animation.snackbar_in));
                    var animationOut = AnimationUtils.LoadAnimation(Xamarin.Essentials.Platform.AppContext,
                        Resource.Animation.snackbar_out);
                    animationOut.AnimationEnd += (sender, e) =>
                    {
                        _snackbar.View.Visibility = ViewStates.Invisible;
                        _snackbar.Dismiss();
                        _isSnackbarShowingInDialog = false;
                    };
                    await Task.Delay(duration.Value);
                    _snackbar.View.StartAnimation(animationOut);
                });
            }
            else
            {
                // On this path the Snackbar's own duration ends it.
                _snackbar.View.StartAnimation(AnimationUtils.LoadAnimation(Xamarin.Essentials.Platform.AppContext,
                    animationIn));
                Task.Delay(duration.Value);
            }
        }

        /// <summary>
        /// Adds the bottom navigation bar height when the current page has tabs. GetIdentifier
        /// returns 0 when the dimension is not found, which leaves the offset unchanged.
        /// </summary>
        private float CalculateBottom(float bottom, Context activity)
        {
            if (!NavigationHelper.CurrentPageHasTabs()) return bottom;

            var resourceId = activity.Resources.GetIdentifier("design_bottom_navigation_height",
                "dimen", activity.PackageName);
            float heightBottomTabs = 0;
            if (resourceId > 0) heightBottomTabs = activity.Resources.GetDimensionPixelSize(resourceId);

            bottom = bottom + heightBottomTabs;
            return bottom;
        }

        /// <summary>
        /// Maps the enum to an entrance animation resource. Any value without a case, including the
        /// default SlideVerticalLeftToRight, gets snackbar_down.
        /// </summary>
        private static int SetAnimationsInAndOut(AnimationsEnum animationType)
        {
            int animationIn;
            switch (animationType)
            {
                case AnimationsEnum.SlideHorizontalRightToLeft:
                    animationIn = Resource.Animation.snackbar_horizontal_right_to_left;
                    break;
                case AnimationsEnum.SlideHorizontalLeftToRight:
                    animationIn = Resource.Animation.snackbar_horizontal_left_to_right;
                    break;
                case AnimationsEnum.SlideVerticalRightToLeft:
                    animationIn = Resource.Animation.snackbar_up;
                    break;
                case AnimationsEnum.ApparitionLeftToRight:
                    animationIn = Resource.Animation.snackbar_left_to_right;
                    break;
                case AnimationsEnum.ApparitionVertical:
                    animationIn = Resource.Animation.snackbar_vertical;
                    break;
                case AnimationsEnum.RotationLeftToRight:
                    animationIn = Resource.Animation.snackbar_horizontal_rotation_left_to_right;
                    break;
                default:
                    animationIn = Resource.Animation.snackbar_down;
                    break;
            }

            return animationIn;
        }

        /// <summary>
        /// NoBoldNoItalic keeps the layout's typeface as it is, while values without a case set the
        /// typeface explicitly to normal.
        /// </summary>
        private static void SetTypeFaceStyle(TypeFaceStyleEnum typeFaceStyle, TextView tvCustombar)
        {
            switch (typeFaceStyle)
            {
                case TypeFaceStyleEnum.RegularBold:
                    tvCustombar.SetTypeface(tvCustombar.Typeface, TypefaceStyle.Bold);
                    break;
                case TypeFaceStyleEnum.RegularItalic:
                    tvCustombar.SetTypeface(tvCustombar.Typeface, TypefaceStyle.Italic);
                    break;
                case TypeFaceStyleEnum.NoBoldNoItalic:
                    break;
                default:
                    tvCustombar.SetTypeface(tvCustombar.Typeface, TypefaceStyle.Normal);
                    break;
            }
        }

        /// <summary>
        /// Runs the action stored by the latest ShowSnack call, then dismisses the latest snackbar.
        /// </summary>
        private void ExecuteAction(object sender, EventArgs e)
        {
            _buttonAction?.Invoke();
            _snackbar.Dismiss();
        }
    }
}
