/*
 * Expandable titled section that shows a StateView on its right and exposes that view's State as a
 * bindable property. Initialize creates the StateView after the base setup and adds it with a 16
 * dp right margin.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using FFImageLoading.Extensions;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Views;
using Gardaria.Employee.MVVM.Models.Enums;
using Resource = Gardaria.Employee.Droid.Resource;

namespace Gardaria.Employee.Droid.Controls.Containers
{
    public class TitleRightStateSectionContainer : TitleExpandableSectionContainer
    {
        #region Binded Properties

        /// <summary>
        /// Pure pass-through to _stateView, so reading or writing it before Initialize has created
        /// the view throws NullReferenceException.
        /// </summary>
        public State State
        {
            get { return _stateView.State; }
            set { _stateView.State = value; }
        }

        #endregion

        private StateView _stateView;

        public TitleRightStateSectionContainer(Context context) : base(context)
        {
        }

        public TitleRightStateSectionContainer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TitleRightStateSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TitleRightStateSectionContainer(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public TitleRightStateSectionContainer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void Initialize(Context context, IAttributeSet attrs = null)
        {
            base.Initialize(context, attrs);

            // Passes the container's own attrs, so the StateView reads its attributes from the
            // same XML element.
            _stateView = new StateView(Context, attrs);
            // Wrap-content sizing lets the StateView take its own measured size; the right margin
            // matches the 16 dp spacing of the image container.
            var layoutParams = new MarginLayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent) {RightMargin = 16.DpToPixels()};
            _stateView.LayoutParameters = layoutParams;
            
            AddRightView(_stateView);
        }
    }
}
