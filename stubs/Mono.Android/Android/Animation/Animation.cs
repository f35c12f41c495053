// Stand-in for the Android host (Mono.Android): Android.Animation — value animators and layout
// transitions. The host has no frames: a value animator reports its start value, then its end
// value once its duration has passed.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public long Duration { get; protected set; } = 300;

        public abstract void Start();
    }

    public class AnimatorUpdateEventArgs : EventArgs
    {
        public AnimatorUpdateEventArgs(ValueAnimator animation)
        {
            Animation = animation;
        }

        public ValueAnimator Animation { get; }
    }

    /// <summary>
    /// Runs a value from its start to its end over the duration.
    /// </summary>
    public class ValueAnimator : Animator
    {
        private readonly object[] _values;

        protected ValueAnimator(object[] values)
        {
            _values = values;
            AnimatedValue = values.Length > 0 ? values[0] : null;
        }

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        /// <summary>
        /// The value at the current point (a boxed int for OfArgb and OfInt).
        /// </summary>
        public object AnimatedValue { get; private set; }

        public static ValueAnimator OfArgb(params int[] values) => new ValueAnimator(Array.ConvertAll(values, v => (object)v));

        public ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        /// <summary>
        /// Reports the start value at once and the end value after the duration, on a pool
        /// thread.
        /// </summary>
        public override void Start()
        {
            AnimatedValue = _values[0];
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, Duration))).ContinueWith(_ =>
            {
                AnimatedValue = _values[_values.Length - 1];
                Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
            }, TaskScheduler.Default);
        }
    }

    public sealed class TimeAnimator : ValueAnimator
    {
        private TimeAnimator() : base(new object[0])
        {
        }

        public class TimeEventArgs : EventArgs
        {
            public TimeEventArgs(TimeAnimator animation, long totalTime, long deltaTime)
            {
                Animation = animation;
                TotalTime = totalTime;
                DeltaTime = deltaTime;
            }

            public TimeAnimator Animation { get; }

            public long TotalTime { get; }

            public long DeltaTime { get; }
        }
    }

    /// <summary>
    /// The animators a view runs for its states; a new one holds none.
    /// </summary>
    public class StateListAnimator : Java.Lang.Object
    {
    }

    public enum LayoutTransitionType
    {
        ChangeAppearing = 0,
        ChangeDisappearing = 1,
        Appearing = 2,
        Disappearing = 3,
        Changing = 4,
    }

    /// <summary>
    /// Which layout changes of a view group are animated.
    /// </summary>
    public class LayoutTransition : Java.Lang.Object
    {
        private readonly HashSet<LayoutTransitionType> _enabled = new HashSet<LayoutTransitionType>
        {
            LayoutTransitionType.ChangeAppearing,
            LayoutTransitionType.ChangeDisappearing,
            LayoutTransitionType.Appearing,
            LayoutTransitionType.Disappearing,
        };

        public void EnableTransitionType(LayoutTransitionType transitionType) => _enabled.Add(transitionType);

        public bool IsTransitionTypeEnabled(LayoutTransitionType transitionType) => _enabled.Contains(transitionType);
    }
}
