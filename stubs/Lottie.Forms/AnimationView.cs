// Stand-in for Lottie.Forms: the view that plays a Lottie animation file.
using Xamarin.Forms;

namespace Lottie.Forms
{
    /// <summary>
    /// Holds the animation file name and whether it is playing; it draws nothing of its own.
    /// With <see cref="AutoPlay"/> set, giving it an animation starts playing.
    /// </summary>
    public class AnimationView : View
    {
        #region BindableProperties

        public static readonly BindableProperty AnimationProperty = BindableProperty.Create(
            nameof(Animation),
            typeof(string),
            typeof(AnimationView),
            propertyChanged: OnAnimationChanged);

        public static readonly BindableProperty AutoPlayProperty = BindableProperty.Create(
            nameof(AutoPlay),
            typeof(bool),
            typeof(AnimationView),
            false,
            propertyChanged: OnAutoPlayChanged);

        public static readonly BindableProperty RepeatModeProperty = BindableProperty.Create(
            nameof(RepeatMode),
            typeof(RepeatMode),
            typeof(AnimationView),
            RepeatMode.Restart);

        private static readonly BindablePropertyKey IsAnimatingPropertyKey = BindableProperty.CreateReadOnly(
            nameof(IsAnimating),
            typeof(bool),
            typeof(AnimationView),
            false);

        public static readonly BindableProperty IsAnimatingProperty = IsAnimatingPropertyKey.BindableProperty;

        #endregion

        #region Public Properties

        /// <summary>
        /// File name of the animation, e.g. "loading-animation.json".
        /// </summary>
        public string Animation
        {
            get { return (string)GetValue(AnimationProperty); }
            set { SetValue(AnimationProperty, value); }
        }

        public bool AutoPlay
        {
            get { return (bool)GetValue(AutoPlayProperty); }
            set { SetValue(AutoPlayProperty, value); }
        }

        public RepeatMode RepeatMode
        {
            get { return (RepeatMode)GetValue(RepeatModeProperty); }
            set { SetValue(RepeatModeProperty, value); }
        }

        public bool IsAnimating
        {
            get { return (bool)GetValue(IsAnimatingProperty); }
            private set { SetValue(IsAnimatingPropertyKey, value); }
        }

        #endregion

        /// <summary>
        /// Starts or resumes the animation; without an animation file there is nothing to play.
        /// </summary>
        public void PlayAnimation()
        {
            IsAnimating = !string.IsNullOrEmpty(Animation);
        }

        public void PauseAnimation()
        {
            IsAnimating = false;
        }

        private static void OnAnimationChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (AnimationView)bindable;
            if (string.IsNullOrEmpty((string)newValue))
            {
                view.IsAnimating = false;
            }
            else if (view.AutoPlay)
            {
                view.PlayAnimation();
            }
        }

        private static void OnAutoPlayChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = (AnimationView)bindable;
            if ((bool)newValue)
            {
                view.PlayAnimation();
            }
        }
    }
}
