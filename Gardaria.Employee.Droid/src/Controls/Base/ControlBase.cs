using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Gardaria.Employee.Droid.Controls.Base
{
    /// <summary>
    /// Base of the composite widgets: a vertical layout with the <see cref="Hint"/> line, a
    /// full-width horizontal row, <see cref="CustomHorizontalWidgetContainer"/>, into which the
    /// derived control inflates its own views from <see cref="InitControl"/> (called once when
    /// the control is created), and an error line showing the first of <see cref="Errors"/>.
    /// </summary>
    public abstract class ControlBase : LinearLayout
    {
        private const string ErrorColor = "#F43A38";

        private IList<string> _errors;

        protected LinearLayout CustomHorizontalWidgetContainer { get; private set; }

        protected TextView HintTextView { get; private set; }

        protected TextView ErrorTextView { get; private set; }

        public string Hint
        {
            get => HintTextView.Text;
            set
            {
                HintTextView.Text = value;
                HintTextView.Visibility = string.IsNullOrEmpty(value) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// The validation errors; the first is shown under the widget, none hides the error line.
        /// </summary>
        public IList<string> Errors
        {
            get => _errors;
            set
            {
                _errors = value;
                var error = _errors?.FirstOrDefault();
                ErrorTextView.Text = error;
                ErrorTextView.Visibility = string.IsNullOrEmpty(error) ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        protected ControlBase(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        protected ControlBase(Context context)
            : base(context)
        {
            Initialize(null);
        }

        protected ControlBase(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize(attrs);
        }

        protected ControlBase(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            Initialize(attrs);
        }

        protected ControlBase(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize(attrs);
        }

        /// <summary>
        /// Builds the control's own views; <paramref name="attrs"/> is null when the control is
        /// created from code.
        /// </summary>
        protected abstract void InitControl(IAttributeSet attrs);

        private void Initialize(IAttributeSet attrs)
        {
            Orientation = Orientation.Vertical;

            HintTextView = new TextView(Context)
            {
                Visibility = ViewStates.Gone,
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };
            AddView(HintTextView);

            CustomHorizontalWidgetContainer = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };
            AddView(CustomHorizontalWidgetContainer);

            ErrorTextView = new TextView(Context)
            {
                Visibility = ViewStates.Gone,
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };
            ErrorTextView.SetTextColor(Color.ParseColor(ErrorColor));
            AddView(ErrorTextView);

            InitControl(attrs);
        }
    }
}
