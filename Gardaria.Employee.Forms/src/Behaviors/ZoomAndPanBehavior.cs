/*
 * Scales a view with a pinch anchored at its top-left corner, and moves it with a one-finger pan
 * only while it is zoomed in; a double tap restores scale 1 and zero translation. The pinch and
 * pan handlers share _xOffset and _yOffset, the translation committed when the last gesture ended,
 * so a new pan starts where the view was left. Every translation goes through Move, which clamps
 * it so the scaled view keeps covering its own bounds.
 */
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Behaviors
{
    /// <summary>
    /// Lets the user zoom a view with two fingers (between 1x and <see cref="MaxScale"/>x) and,
    /// while zoomed, move it with one; a double tap puts it back. The view never moves past its
    /// own edges.
    /// </summary>
    public class ZoomAndPanBehavior : Behavior<View>
    {
        public const double MinScale = 1d;
        public const double MaxScale = 4d;

        /// <summary>
        /// Set in OnAttachedTo and cleared in OnDetachingFrom, which also unsubscribes the handlers
        /// that read it.
        /// </summary>
        private View _view;
        private PinchGestureRecognizer _pinch;
        private PanGestureRecognizer _pan;
        private TapGestureRecognizer _doubleTap;
        /// <summary>
        /// Scale when the current pinch started; it weights each pinch step.
        /// </summary>
        private double _startScale = 1d;
        /// <summary>
        /// Translation committed when the last pinch or pan ended; a running pan adds its total
        /// movement to these.
        /// </summary>
        private double _xOffset;
        private double _yOffset;

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            _view = bindable;

            _pinch = new PinchGestureRecognizer();
            _pinch.PinchUpdated += OnPinchUpdated;
            _pan = new PanGestureRecognizer();
            _pan.PanUpdated += OnPanUpdated;
            _doubleTap = new TapGestureRecognizer { NumberOfTapsRequired = 2 };
            _doubleTap.Tapped += OnDoubleTapped;

            bindable.GestureRecognizers.Add(_pinch);
            bindable.GestureRecognizers.Add(_pan);
            bindable.GestureRecognizers.Add(_doubleTap);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.GestureRecognizers.Remove(_pinch);
            bindable.GestureRecognizers.Remove(_pan);
            bindable.GestureRecognizers.Remove(_doubleTap);
            _pinch.PinchUpdated -= OnPinchUpdated;
            _pan.PanUpdated -= OnPanUpdated;
            _doubleTap.Tapped -= OnDoubleTapped;
            _view = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    _startScale = _view.Scale;
                    // The top-left anchor makes scaling grow the view right and down, which is
                    // what Move's range of -Width*(Scale-1) to 0 assumes.
                    _view.AnchorX = 0;
                    _view.AnchorY = 0;
                    break;
                case GestureStatus.Running:
                    // e.Scale is the change since the previous update, so each step adds (e.Scale
                    // - 1) times the start scale. Starting at 2 with e.Scale 1.1, the view goes to
                    // 2 + 0.1*2 = 2.2, then is clamped to 1..4.
                    var scale = Clamp(_view.Scale + (e.Scale - 1) * _startScale, MinScale, MaxScale);
                    _view.Scale = scale;
                    // Re-clamps the current translation for the new scale. Zooming out narrows the
                    // allowed range, so the offset shrinks with it.
                    Move(_view.TranslationX, _view.TranslationY);
                    break;
                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    // Commits the translation that Move may have changed during the pinch, so the
                    // next pan starts from it.
                    _xOffset = _view.TranslationX;
                    _yOffset = _view.TranslationY;
                    break;
            }
        }

        private void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            // At scale 1 the allowed range is only 0, so a pan would change nothing.
            if (_view.Scale <= MinScale)
            {
                return;
            }

            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // TotalX and TotalY are measured from the start of the gesture, so they are
                    // added to the committed offset, not to the current translation.
                    Move(_xOffset + e.TotalX, _yOffset + e.TotalY);
                    break;
                case GestureStatus.Completed:
                case GestureStatus.Canceled:
                    _xOffset = _view.TranslationX;
                    _yOffset = _view.TranslationY;
                    break;
            }
        }

        private void OnDoubleTapped(object sender, EventArgs e)
        {
            _view.Scale = MinScale;
            _view.TranslationX = 0;
            _view.TranslationY = 0;
            // The committed offsets are reset too; otherwise the next pan would jump back to the
            // old position.
            _xOffset = 0;
            _yOffset = 0;
        }

        /// <summary>
        /// Moves the zoomed view, keeping its edges beyond the visible area.
        /// </summary>
        private void Move(double x, double y)
        {
            // With anchor 0 the scaled view reaches Width*Scale, so it can move left by at most
            // Width*(Scale-1). Width 300 at scale 2 gives -300..0, and at scale 1 the range is
            // 0..0.
            _view.TranslationX = Clamp(x, -_view.Width * (_view.Scale - 1), 0);
            _view.TranslationY = Clamp(y, -_view.Height * (_view.Scale - 1), 0);
        }

        private static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(max, value));
        }
    }
}
