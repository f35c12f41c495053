/*
 * Animates a view when it is pressed and then runs a bound command. On attach it routes
 * Button.Clicked, Switch.Toggled or, for any other view, a new TapGestureRecognizer into
 * View_Tapped. That handler plays the animation chosen by AnimationType on the main thread. In a
 * finally block it then executes Command with CommandParameter if the command can execute, so the
 * command follows the animation even when a step throws. A flag ignores presses while an animation
 * is running, and the behavior copies the view's binding context so its own properties can be
 * bound.
 */
using MvvmCross.Commands;
using System;
using System.Linq;
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors.Animations
{
    public class ViewTappedButtonBehavior : Behavior<View>
    {
        #region Fields

        /// <summary>
        /// Milliseconds per animation step; most animations have two steps, so the default 200
        /// gives 400 ms. Shake ignores this value.
        /// </summary>
        public static readonly BindableProperty AnimationDurationProperty = BindableProperty.Create(nameof(AnimationDuration), typeof(int), typeof(ViewTappedButtonBehavior), 200, BindingMode.OneWay);
        /// <summary>
        /// The scale animation goes to ScaleIn and then back to ScaleOut, which is 1.2 then 1.0 by
        /// default; InverseAnimation swaps the order.
        /// </summary>
        public static readonly BindableProperty ScaleInProperty = BindableProperty.Create(nameof(ScaleIn), typeof(double), typeof(ViewTappedButtonBehavior), 1.2, BindingMode.OneWay);
        public static readonly BindableProperty ScaleOutProperty = BindableProperty.Create(nameof(ScaleOut), typeof(double), typeof(ViewTappedButtonBehavior), 1.0, BindingMode.OneWay);
        public static readonly BindableProperty InverseAnimationProperty = BindableProperty.Create(nameof(InverseAnimation), typeof(bool), typeof(ViewTappedButtonBehavior), false, BindingMode.OneWay);
        public static readonly BindableProperty AnimationTypeProperty = BindableProperty.Create(nameof(AnimationType), typeof(AnimationType), typeof(ViewTappedButtonBehavior), AnimationType.Fade, BindingMode.OneWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(IMvxCommand), typeof(ViewTappedButtonBehavior), default(IMvxCommand), BindingMode.TwoWay);
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(ViewTappedButtonBehavior));

        /// <summary>
        /// Set for the whole animation and command; presses in that time are ignored, command
        /// included.
        /// </summary>
        private bool _isAnimating;

        #endregion

        #region Properties

        public int AnimationDuration
        {
            get => (int)GetValue(AnimationDurationProperty);
            set => SetValue(AnimationDurationProperty, value);
        }

        public double ScaleIn
        {
            get => (double)GetValue(ScaleInProperty);
            set => SetValue(ScaleInProperty, value);
        }

        public double ScaleOut
        {
            get => (double)GetValue(ScaleOutProperty);
            set => SetValue(ScaleOutProperty, value);
        }

        public bool InverseAnimation
        {
            get => (bool)GetValue(InverseAnimationProperty);
            set => SetValue(InverseAnimationProperty, value);
        }

        public AnimationType AnimationType
        {
            get => (AnimationType)GetValue(AnimationTypeProperty);
            set => SetValue(AnimationTypeProperty, value);
        }

        public IMvxCommand Command
        {
            get => (IMvxCommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public View AssociatedObject { get; private set; }

        #endregion

        #region Overrides

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);

            AssociatedObject = bindable;

            bindable.BindingContextChanged += OnBindingContextChanged;

            // Every path sends the press to View_Tapped; only views other than Button and Switch
            // get a new TapGestureRecognizer.
            if (bindable is Button button)
            {
                button.Clicked += View_Tapped;
            }
            else if (bindable is Switch sw)
            {
                // Toggled is raised on any change of IsToggled, so setting it from code or from a
                // binding also animates and runs the command.
                sw.Toggled += View_Tapped;
            }
            else
            {
                TapGestureRecognizer tap = new TapGestureRecognizer();
                tap.Tapped += View_Tapped;
                bindable.GestureRecognizers.Add(tap);
            }
            base.OnAttachedTo(bindable);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            AssociatedObject = null;
            
            // Only the first gesture recognizer is checked, and only its Tapped handler is
            // removed; the recognizer stays in the collection, and Clicked or Toggled handlers
            // stay attached.
            if (bindable.GestureRecognizers.FirstOrDefault() is TapGestureRecognizer tap)
            {
                tap.Tapped -= View_Tapped;
            }
            base.OnDetachingFrom(bindable);
        }

        #endregion

        #region Methods

        private void View_Tapped(object sender, EventArgs e)
        {
            if (_isAnimating)
            {
                return;
            }

            _isAnimating = true;

            // Each hooked event passes the view itself as sender, so the cast holds for all three
            // paths.
            View clickedView = (View)sender;

            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (AnimationType == AnimationType.Fade)
                    {
                        // Fades to 30% opacity and back, in two steps of AnimationDuration each.
                        await clickedView.FadeTo(0.3, Convert.ToUInt32(AnimationDuration));
                        await clickedView.FadeTo(1, Convert.ToUInt32(AnimationDuration));
                    }
                    else if (AnimationType == AnimationType.Scale)
                    {
                        // The inverse order ends at ScaleIn, so with the defaults the view stays
                        // at 1.2 after the press.
                        if (InverseAnimation)
                        {
                            await clickedView.ScaleTo(ScaleOut, Convert.ToUInt32(AnimationDuration), Easing.Linear);
                            await clickedView.ScaleTo(ScaleIn, Convert.ToUInt32(AnimationDuration), Easing.Linear);
                        }
                        else
                        {
                            await clickedView.ScaleTo(ScaleIn, Convert.ToUInt32(AnimationDuration), Easing.Linear);
                            await clickedView.ScaleTo(ScaleOut, Convert.ToUInt32(AnimationDuration), Easing.Linear);
                        }
                    }
                    else if (AnimationType == AnimationType.Rotate)
                    {
                        await clickedView.RotateTo(360, Convert.ToUInt32(AnimationDuration), Easing.Linear);
                        // Reset so the next press again turns from 0 to 360; left at 360, a
                        // further RotateTo(360) would not move the view.
                        clickedView.Rotation = 0;
                    }
                    else if (AnimationType == AnimationType.FlipHorizontal)
                    {
                        // At 90 degrees the view is edge-on, and turning back to 0 makes the flip.
                        await clickedView.RotateYTo(90, Convert.ToUInt32(AnimationDuration));
                        await clickedView.RotateYTo(0, Convert.ToUInt32(AnimationDuration));
                    }
                    else if (AnimationType == AnimationType.FlipVertical)
                    {
                        await clickedView.RotateXTo(90, Convert.ToUInt32(AnimationDuration));
                        await clickedView.RotateXTo(0, Convert.ToUInt32(AnimationDuration));
                    }
                    else if (AnimationType == AnimationType.Shake)
                    {
                        // Fixed 50 ms steps regardless of AnimationDuration: six steps, 300 ms in
                        // total, amplitude 15, 10, 5.
                        await clickedView.TranslateTo(-15, 0, 50);
                        await clickedView.TranslateTo(15, 0, 50);
                        await clickedView.TranslateTo(-10, 0, 50);
                        await clickedView.TranslateTo(10, 0, 50);
                        await clickedView.TranslateTo(-5, 0, 50);
                        await clickedView.TranslateTo(5, 0, 50);
                        // The last step ends at +5, so the view is returned to rest.
                        clickedView.TranslationX = 0;
                    }
                }
                finally
                {
                    // Runs even if an animation step throws, for example the OverflowException
                    // that Convert.ToUInt32 raises for a negative AnimationDuration; a null
                    // Command yields false and is skipped.
                    if (Command?.CanExecute(CommandParameter) ?? false)
                    {
                        Command.Execute(CommandParameter);
                    }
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
            // Command and the other properties to bind.
            BindingContext = AssociatedObject.BindingContext;
        }

        #endregion
    }
}
