// Stand-in for the Android host (Mono.Android): Android.Views.Animations — view animations read from
// the app's anim resources. The host shows no frames: an animation starts, and ends when its
// duration has passed.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.Content;

namespace Android.Views.Animations
{
    public abstract class Animation : Java.Lang.Object
    {
        private CancellationTokenSource _running;

        /// <summary>
        /// Milliseconds from start to end.
        /// </summary>
        public long Duration { get; set; }

        public bool HasStarted { get; private set; }

        public bool HasEnded { get; private set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        /// <summary>
        /// Raises AnimationStart now and AnimationEnd, on a pool thread, once the duration has
        /// passed; a new start or Cancel stops the pending end.
        /// </summary>
        public void Start()
        {
            _running?.Cancel();
            var running = _running = new CancellationTokenSource();
            HasStarted = true;
            HasEnded = false;
            AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, Duration)), running.Token).ContinueWith(
                task =>
                {
                    HasEnded = true;
                    AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
                },
                running.Token,
                TaskContinuationOptions.OnlyOnRanToCompletion,
                TaskScheduler.Default);
        }

        public void Cancel()
        {
            _running?.Cancel();
            HasEnded = true;
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    /// <summary>
    /// Animations played together; it lasts as long as the longest one (offset included).
    /// </summary>
    public class AnimationSet : Animation
    {
        public AnimationSet(bool shareInterpolator)
        {
            ShareInterpolator = shareInterpolator;
        }

        public bool ShareInterpolator { get; }
    }

    public static class AnimationUtils
    {
        private static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";

        /// <summary>
        /// Reads an anim resource (a set, or one translate/alpha/scale/rotate element).
        /// </summary>
        public static Animation LoadAnimation(Context context, int id)
        {
            var root = context.Resources.GetXml(id).Root;
            return new AnimationSet(true) { Duration = TotalDuration(root) };
        }

        private static long TotalDuration(XElement element)
        {
            var own = Milliseconds(element, "duration") + Milliseconds(element, "startOffset");
            var children = element.Elements().Select(TotalDuration).DefaultIfEmpty(0).Max();
            return Math.Max(own, children + Milliseconds(element, "startOffset"));
        }

        private static long Milliseconds(XElement element, string name)
        {
            var value = (string)element.Attribute(Android + name);
            return value == null ? 0 : long.Parse(value, CultureInfo.InvariantCulture);
        }
    }
}
