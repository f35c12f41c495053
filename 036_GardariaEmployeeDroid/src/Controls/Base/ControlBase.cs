using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Gardaria.Employee.Droid.Controls.Base
{
    /// <summary>
    /// Base of the composite widgets: a vertical layout holding a full-width horizontal row,
    /// <see cref="CustomHorizontalWidgetContainer"/>, into which the derived control inflates its
    /// own views from <see cref="InitControl"/>, called once when the control is created.
    /// </summary>
    public abstract class ControlBase : LinearLayout
    {
        protected LinearLayout CustomHorizontalWidgetContainer { get; private set; }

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

            CustomHorizontalWidgetContainer = new LinearLayout(Context)
            {
                Orientation = Orientation.Horizontal,
                LayoutParameters = new LayoutParams(LayoutParams.MatchParent, LayoutParams.WrapContent)
            };
            AddView(CustomHorizontalWidgetContainer);

            InitControl(attrs);
        }
    }
}
