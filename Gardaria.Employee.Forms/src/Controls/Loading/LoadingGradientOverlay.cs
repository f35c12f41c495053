/*
 * Draws a gradient strip over the end of a list during paging, with a centred Lottie animation on
 * top. The two colour properties both rebuild the background brush through UpdateGradient. The
 * constructor also calls it once, so the defaults (white fading to transparent) show before any
 * change. IsLoading drives the animation through OnIsLoadingChanged, which plays it when true and
 * pauses it when false.
 */
using Gardaria.Employee.Forms.Controls.Loading.Interfaces;
using Lottie.Forms;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Loading
{
    /// <summary>
    /// The overlay at the foot of a list while its next page loads: a vertical gradient from
    /// <see cref="FromColor"/> (top) to <see cref="ToColor"/> (bottom) with the paging animation,
    /// which plays while <see cref="IsLoading"/> is set.
    /// </summary>
    public class LoadingGradientOverlay : ContentView, ILoadingView
    {
        /// <summary>
        /// The name of the animation asset handed to AnimationView. It is public and const, so
        /// other code can refer to the same file name.
        /// </summary>
        public const string AnimationFile = "Loading_paginator.json";

        public static readonly BindableProperty FromColorProperty = BindableProperty.Create(nameof(FromColor),
                                                                                            typeof(Color),
                                                                                            typeof(LoadingGradientOverlay),
                                                                                            Color.White,
                                                                                            propertyChanged: (bindable, oldValue, newValue) => ((LoadingGradientOverlay)bindable).UpdateGradient());

        public static readonly BindableProperty ToColorProperty = BindableProperty.Create(nameof(ToColor),
                                                                                          typeof(Color),
                                                                                          typeof(LoadingGradientOverlay),
                                                                                          Color.Transparent,
                                                                                          propertyChanged: (bindable, oldValue, newValue) => ((LoadingGradientOverlay)bindable).UpdateGradient());

        /// <summary>
        /// Uses a named static handler. Like the colour callbacks, it fires only when the value
        /// changes, so setting true twice in a row does not call PlayAnimation a second time.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindableProperty.Create(nameof(IsLoading),
                                                                                            typeof(bool),
                                                                                            typeof(LoadingGradientOverlay),
                                                                                            false,
                                                                                            propertyChanged: OnIsLoadingChanged);

        private readonly AnimationView _animation;

        public LoadingGradientOverlay()
        {
            // The animation has a fixed 170 by 50 size request and is centred in the overlay.
            // RepeatMode.Reverse makes each repeat run in the opposite direction to the one
            // before.
            _animation = new AnimationView
            {
                Animation = AnimationFile,
                RepeatMode = RepeatMode.Reverse,
                HeightRequest = 50,
                WidthRequest = 170,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Content = _animation;
            // Lets taps and scrolls pass through the overlay to the list beneath it.
            InputTransparent = true;
            // Needed because default values never fire the colour callbacks; without this call the
            // overlay would have no gradient until a colour was set.
            UpdateGradient();
        }

        public Color FromColor
        {
            get => (Color)GetValue(FromColorProperty);
            set => SetValue(FromColorProperty, value);
        }

        public Color ToColor
        {
            get => (Color)GetValue(ToColorProperty);
            set => SetValue(ToColorProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        private void UpdateGradient()
        {
            // A new brush is built on each call rather than edited in place, with stops at offsets
            // 0 and 1. The points (0,0) and (0,1) are relative to the element's bounds, so the
            // gradient always runs the full height from top to bottom, whatever the overlay's
            // size.
            Background = new LinearGradientBrush(
                new GradientStopCollection
                {
                    new GradientStop(FromColor, 0f),
                    new GradientStop(ToColor, 1f)
                },
                new Point(0, 0),
                new Point(0, 1));
        }

        private static void OnIsLoadingChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var overlay = (LoadingGradientOverlay)bindable;
            if ((bool)newValue)
            {
                overlay._animation.PlayAnimation();
            }
            else
            {
                // A false value only pauses the animation; the overlay itself and its gradient
                // stay visible whatever IsLoading is.
                overlay._animation.PauseAnimation();
            }
        }
    }
}
