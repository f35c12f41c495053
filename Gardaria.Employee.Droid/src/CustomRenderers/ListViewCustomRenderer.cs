/*
 * ListView renderer that can freeze scrolling: while the element's IsScrollable is false, move
 * gestures are swallowed before they reach the list. Down, up and other touch actions are still
 * dispatched, so taps keep working.
 */
using Android.Content;
using Android.Views;
using Gardaria.Employee.Staff.Forms.Controls;
using Xamarin.Forms.Platform.Android;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class ListViewCustomRenderer : ListViewRenderer
    {
        public ListViewCustomRenderer(Context context) : base(context)
        {
        }

        public static void Initialize()
        {
        }

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            var element = (ListViewCustom)Element;

            if (e.ActionMasked == MotionEventActions.Move)
            {
                if (!element.IsScrollable)
                {
                    // Returning true marks the event handled without passing it on, so the list
                    // never sees the drag.
                    return true;
                }

                return base.DispatchTouchEvent(e);
            }

            return base.DispatchTouchEvent(e);
        }
    }
}
