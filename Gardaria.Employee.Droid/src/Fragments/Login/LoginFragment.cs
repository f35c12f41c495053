/*
 * Builds the login screen: it inflates the layout, adds an opaque loading overlay, and binds the
 * button to CmdTryLogin and the email field's text and errors to the view model's Email. It
 * detects the soft keyboard on every global layout pass by comparing the screen height with the
 * bottom of the window's visible frame. When keyboard visibility flips, it fades and slides the
 * logo away and moves the email field and button to sit just above the keyboard. When the keyboard
 * goes away, it returns them to the positions recorded on the first layout pass.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using Com.Airbnb.Lottie;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Resources;
using View = Android.Views.View;
using ProgressBar = Android.Widget.ProgressBar;

namespace Gardaria.Employee.Droid.Fragments.Login
{
    public class LoginFragment : BaseFragment
    {
        private LottieAnimationView _logoAnimation;

        private MaterialButton _button;
        private EmailMaterialTextField _text;
        private ConstraintLayout _mainLayout;

        /// <summary>
        /// Cleared after the first layout pass, so the original positions are captured only once.
        /// </summary>
        private bool _isFirstGlobalRecord = true;

        private float _originalTextY;
        private float _originalButtonY;
        private float _logoY;

        /// <summary>
        /// Remembers the last detected keyboard state so that animations run only when the state
        /// changes, not on every layout pass.
        /// </summary>
        private bool _isKeyboardVisible;

        private int _keyboardHeight;

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing false gives the overlay a solid white background; the root exists here, so
            // the overlay can be added.
            AddLoadingOverlay(false);
            LoadingOverlay.BusyText = Gardaria.Employee.Notify.Resources.AppResources.Loading_Wait_Moment;
            
            // Inflated with no parent; the base class replaces its layout parameters before adding
            // it to the root.
            View layout = inflater.Inflate(Resource.Layout.fragment_login, null);

            _button = layout.FindViewById<MaterialButton>(Resource.Id.loginButton);
            _mainLayout = layout.FindViewById<ConstraintLayout>(Resource.Id.mainLayout);
            _logoAnimation = layout.FindViewById<LottieAnimationView>(Resource.Id.logoAnimation);
            _text = layout.FindViewById<EmailMaterialTextField>(Resource.Id.typeUser);
            _button.Text = AppResources.Login_Button;
            _text.Hint = AppResources.Login_Email_Hint;
            
            // GlobalLayout fires on every layout pass of the tree, including those caused by the
            // keyboard resizing the window.
            _mainLayout.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
            var set = this.CreateBindingSet<LoginFragment, LoginViewModel>();
            set.Bind(_button).To(vm => vm.CmdTryLogin);
            set.Bind(_text).For(v => v.Text).To(vm => vm.Email.Value);
            set.Bind(_text).For(v => v.Errors).To(vm => vm.Email.Errors);
            set.Apply();
            
            return layout;
        }

        private void OnGlobalLayout(object sender, EventArgs e)
        {
            // Positions are read before any keyboard animation has moved the views; a later read
            // would return the animated Y instead.
            if (_isFirstGlobalRecord)
            {
                _originalTextY = _text.GetY();
                _originalButtonY = _button.GetY();
                _logoY = _logoAnimation.GetY();
                _isFirstGlobalRecord = false;
            }

            int screenHeight = GetScreenHeight();
            // Get the bounding rectangle of the root view of the activity
            Rect r = new Rect();
            View view = Xamarin.Essentials.Platform.CurrentActivity.Window.DecorView;
            view.GetWindowVisibleDisplayFrame(r);
 
            // Compute the height difference between the bottom of the activity's root
            // view and the bottom of the activity's window (visible) rectangle
            int keyboardHeight = screenHeight - r.Bottom;
            // A zero difference means no keyboard. For example, a screen height of 2400 with a
            // visible bottom of 1500 gives a keyboard height of 900.
            if (keyboardHeight == 0)
            {
                if (_isKeyboardVisible)
                {
                    _isKeyboardVisible = false;
                    // The flag is changed before the call because the animation method reads
                    // _isKeyboardVisible to pick its direction; it handles hiding as well as
                    // showing.
                    HandleAnimationsOnKeyboarAppear(screenHeight);
                }
                return;
            }

            // The height is updated on every pass while the keyboard is up, but the views are
            // re-positioned only when visibility flips.
            _keyboardHeight = keyboardHeight;
            if (!_isKeyboardVisible)
            {
                _isKeyboardVisible = true;
                HandleAnimationsOnKeyboarAppear(screenHeight);
            }
        }

        /// <summary>
        /// On Android 11 (API 30) and later this returns the full height of the current window
        /// bounds; on older versions it returns the display metrics height plus the stable bottom
        /// inset of the decor view.
        /// </summary>
        public int GetScreenHeight()
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.R)
            {
                var windowMetrics = Xamarin.Essentials.Platform.CurrentActivity.WindowManager.CurrentWindowMetrics;
                var insets = windowMetrics.WindowInsets.GetInsetsIgnoringVisibility(
                    WindowInsets.Type.SystemBars());
                return windowMetrics.Bounds.Height();
            }

            int height = 0;
            int statusBarHeight = 0;
            int resourceId = Xamarin.Essentials.Platform.CurrentActivity.Resources.GetIdentifier("status_bar_height", "dimen",
                "android");
            if (resourceId > 0)
                statusBarHeight = Xamarin.Essentials.Platform.CurrentActivity.Resources.GetDimensionPixelSize(resourceId);
            var displayMetrics = new DisplayMetrics();

            Xamarin.Essentials.Platform.CurrentActivity.WindowManager.DefaultDisplay.GetMetrics(displayMetrics);
            return displayMetrics.HeightPixels +
                   Xamarin.Essentials.Platform.CurrentActivity.Window.DecorView.RootWindowInsets
                       .StableInsetBottom;
        }

        private void HandleAnimationsOnKeyboarAppear(int screenHeight)
        {
            // The casts require both views to use margin-bearing layout parameters, which the
            // ConstraintLayout children provide.
            var buttonMargin = ((ViewGroup.MarginLayoutParams)_button.LayoutParameters).BottomMargin;
            var textMargin = ((ViewGroup.MarginLayoutParams)_text.LayoutParameters).BottomMargin;
            _logoAnimation.Animate().Alpha(_isKeyboardVisible ? 0 : 1);
            // The logo slides down by its own original Y plus 200 px while it fades out, and both
            // animations reverse when the keyboard hides.
            _logoAnimation.Animate().TranslationY(_isKeyboardVisible ? _logoY + 200f : 0);
            // Example: with a screen of 2400, a keyboard of 900, a button margin of 40, a button
            // height of 120 and a text margin of 30, the field goes to 2400-900-40-120-30-20 =
            // 1290 and the button goes to 2400-900-40-120 = 1340.
            _text.Animate().Y(_isKeyboardVisible ? screenHeight - _keyboardHeight - buttonMargin - _button.Height - textMargin - 20 : _originalTextY);
            _button.Animate().Y(_isKeyboardVisible ? screenHeight -_keyboardHeight - buttonMargin - _button.Height : _originalButtonY);
        }
    }
}
