// Stand-in for Rg.Plugins.Popup: the scale-and-fade animation set from XAML on popup pages.
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Animations
{
    /// <summary>
    /// Grows the content from 80% to full size while the page fades in, and the reverse when the
    /// page is popped. The values are stepped on a timer, so it runs without a platform ticker.
    /// </summary>
    public class ScaleAnimation : IPopupAnimation
    {
        #region Fields

        private const double ScaleIn = 0.8;
        private const double ScaleOut = 0.8;
        private const uint DurationIn = 200;
        private const uint DurationOut = 150;
        private const int FrameDelay = 16;

        private double _defaultScale = 1;
        private double _defaultOpacity = 1;
        private int _runs;

        #endregion

        public void Preparing(View content, PopupPage page)
        {
            _defaultOpacity = page.Opacity;
            page.Opacity = 0;

            if (content != null)
            {
                _defaultScale = content.Scale;
                content.Scale = _defaultScale * ScaleIn;
            }
        }

        public void Disposing(View content, PopupPage page)
        {
            page.Opacity = _defaultOpacity;

            if (content != null)
            {
                content.Scale = _defaultScale;
            }
        }

        public Task Appearing(View content, PopupPage page)
        {
            return Run(DurationIn, Easing.SinOut, progress =>
            {
                page.Opacity = _defaultOpacity * progress;
                if (content != null)
                {
                    content.Scale = _defaultScale * (ScaleIn + (1 - ScaleIn) * progress);
                }
            });
        }

        public Task Disappearing(View content, PopupPage page)
        {
            _defaultOpacity = page.Opacity;
            if (content != null)
            {
                _defaultScale = content.Scale;
            }

            return Run(DurationOut, Easing.SinIn, progress =>
            {
                page.Opacity = _defaultOpacity * (1 - progress);
                if (content != null)
                {
                    content.Scale = _defaultScale * (1 - (1 - ScaleOut) * progress);
                }
            });
        }

        /// <summary>
        /// Calls <paramref name="step"/> with the eased progress, from 0 up to exactly 1, over
        /// <paramref name="length"/> milliseconds. A newer run (the close of a page still appearing)
        /// ends it, as a view's animation started again ends the one running.
        /// </summary>
        private async Task Run(uint length, Easing easing, Action<double> step)
        {
            var watch = Stopwatch.StartNew();
            for (var run = ++_runs; run == _runs;)
            {
                var time = Math.Min(1d, watch.ElapsedMilliseconds / (double)length);
                step(easing.Ease(time));
                if (time >= 1d)
                {
                    break;
                }

                await Task.Delay(FrameDelay);
            }
        }
    }
}
