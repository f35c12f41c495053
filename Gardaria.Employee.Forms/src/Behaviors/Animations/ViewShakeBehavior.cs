/*
 * Shakes the attached view side to side when a view model invokes the Shake command or when
 * AutoShake becomes true. On each binding-context change it copies the view's context onto itself
 * and publishes a fresh command through the two-way Shake property. ShakeIt plays six translations
 * on the main thread, and a flag drops requests made while a shake is running.
 */
using MvvmCross.Commands;
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors.Animations
{
    public class ViewShakeBehavior : Behavior<View>
    {
        #region Fields

        public static readonly BindableProperty ShakeProperty = BindableProperty.Create(nameof(Shake), typeof(IMvxCommand), typeof(ViewTappedButtonBehavior), default(IMvxCommand), BindingMode.TwoWay);
        /// <summary>
        /// Length of each of the six translation steps in milliseconds; the default 100 gives a 600
        /// ms shake.
        /// </summary>
        public static readonly BindableProperty DurationShakeProperty = BindableProperty.Create(nameof(DurationShake), typeof(int), typeof(ViewTappedButtonBehavior), 100, BindingMode.TwoWay);
        public static readonly BindableProperty AutoShakeProperty = BindableProperty.Create(nameof(AutoShake), typeof(bool), typeof(ViewTappedButtonBehavior), null, BindingMode.TwoWay, null, AutoShakePropertyChanged);

        private bool _isAnimating;

        #endregion

        #region Properties

        public IMvxCommand Shake
        {
            get => (IMvxCommand)GetValue(ShakeProperty);
            set => SetValue(ShakeProperty, value);
        }

        public int DurationShake
        {
            get => (int)GetValue(DurationShakeProperty);
            set => SetValue(DurationShakeProperty, value);
        }

        /// <summary>
        /// Shakes once each time the property is set to true; setting it to false does nothing.
        /// </summary>
        private static void AutoShakePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            ViewShakeBehavior viewShakeBehavior = (ViewShakeBehavior)bindable;
            viewShakeBehavior.AutoShake = (bool)newValue;
            if (viewShakeBehavior.AutoShake)
                viewShakeBehavior.ShakeIt();
        }

        public bool AutoShake
        {
            get => (bool)GetValue(AutoShakeProperty);
            set => SetValue(AutoShakeProperty, value);
        }

        public View AssociatedObject { get; private set; }

        #endregion

        #region Overrides

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            AssociatedObject = bindable;
            bindable.BindingContextChanged += OnBindingContextChanged;
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            base.OnDetachingFrom(bindable);
        }

        #endregion

        #region Methods

        public void ShakeIt()
        {
            if (_isAnimating)
            {
                return;
            }

            _isAnimating = true;

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    // Amplitude falls 15, 10, 5 units on alternating sides, and each step is
                    // awaited so they play in order.
                    await AssociatedObject.TranslateTo(-15, 0, (uint)DurationShake);
                    await AssociatedObject.TranslateTo(15, 0, (uint)DurationShake);
                    await AssociatedObject.TranslateTo(-10, 0, (uint)DurationShake);
                    await AssociatedObject.TranslateTo(10, 0, (uint)DurationShake);
                    await AssociatedObject.TranslateTo(-5, 0, (uint)DurationShake);
                    await AssociatedObject.TranslateTo(5, 0, (uint)DurationShake);
                    // The last step ends at +5, so the view is put back at rest.
                    AssociatedObject.TranslationX = 0;
                }
                finally
                {
                    // Cleared even when a step throws, for example with no attached view, so later
                    // shakes can still run.
                    _isAnimating = false;
                }
            });
        }

        #endregion

        #region Private Methods

        private void OnBindingContextChanged(object sender, EventArgs e)
        {
            OnBindingContextChanged();
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Behaviors do not inherit the view's binding context, so it is copied here for
            // bindings such as Shake to resolve.
            BindingContext = AssociatedObject.BindingContext;

            if (BindingContext != null)
            {
                // A new command is created on every non-null context change, and the TwoWay
                // binding pushes it back to the bound source.
                Shake = new MvxCommand(() =>
                {
                    ShakeIt();

                });
            }
        }
        #endregion
    }
}
