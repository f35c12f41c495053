/*
 * Draws a coloured dot for a State value. A single oval GradientDrawable serves as the view's
 * background, and setting State recolours it and asks for a redraw. Any state other than Completed
 * or Error, unset ones included, shows the pending grey.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using FFImageLoading.Extensions;
using Gardaria.Employee.MVVM.Models.Enums;

namespace Gardaria.Employee.Droid.Views
{
    /// <summary>
    /// A 12dp dot whose colour shows a section's state: grey while pending, teal
    /// once completed and red on error.
    /// </summary>
    public class StateView : View
    {
        private const string PendingColor = "#BDBDBD";
        private const string CompletedColor = "#0DA398";
        private const string ErrorColor = "#F43A38";
        /// <summary>
        /// In dp. It is turned into pixels with DpToPixels, so the dot has the same physical size
        /// on every screen density.
        /// </summary>
        private const int DotSize = 12;

        private readonly GradientDrawable _dot = new GradientDrawable();
        private State _state;

        public State State
        {
            get => _state;
            set
            {
                _state = value;
                UpdateDot();
            }
        }

        public StateView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            _dot.SetShape(ShapeType.Oval);
            // These are only minimums. If a layout makes the view larger, the oval stretches to
            // fill it.
            SetMinimumWidth(DotSize.DpToPixels());
            SetMinimumHeight(DotSize.DpToPixels());
            Background = _dot;
            // Colours the dot for the initial value of _state before any State is assigned.
            UpdateDot();
        }

        /// <summary>
        /// Used when the Android runtime hands back an existing Java instance of the view. None of
        /// the dot setup runs here.
        /// </summary>
        protected StateView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        private void UpdateDot()
        {
            switch (_state)
            {
                case State.Completed:
                    _dot.SetColor(Color.ParseColor(CompletedColor));
                    break;
                case State.Error:
                    _dot.SetColor(Color.ParseColor(ErrorColor));
                    break;
                default:
                    _dot.SetColor(Color.ParseColor(PendingColor));
                    break;
            }

            // Asks for a redraw so that the new colour shows at once.
            Invalidate();
        }
    }
}
