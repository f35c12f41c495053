/*
 * A ViewPager that declines all touch input, so pages change only when set from code.
 */
using System;
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;

namespace Gardaria.Employee.Droid.Controls.Views
{
    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(Context context) : base(context)
        {
        }

        public NonSwipeableViewPager(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected NonSwipeableViewPager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Never intercepting leaves touches to the page's child views.
            return false;
        }
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Declining the touch means no drag or swipe starts a page change.
            return false;
        }
    }
}
