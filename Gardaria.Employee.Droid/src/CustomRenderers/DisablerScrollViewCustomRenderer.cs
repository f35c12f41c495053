/*
 * Lets a Forms scroll view turn scrolling off on Android by refusing touch input while its
 * IsScrollEnabled flag is false.
 */
using Gardaria.Employee.Forms.Controls.Collections;
using Gardaria.Employee.Forms.Controls.Material;
using Gardaria.Employee.Droid.CustomRenderers;
using Xamarin.Forms.Platform.Android;
using Android.Views;
using Android.Content;
using Xamarin.Forms;
using Gardaria.Employee.Forms.Controls;
using FFImageLoading.Extensions;
using Android.Text;
using Google.Android.Material.TextField;
using System.Timers;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;

namespace Gardaria.Employee.Droid.CustomRenderers
{
    public class DisablerScrollViewCustomRenderer : ScrollViewRenderer
    {
        public DisablerScrollView FormsControl
        {
            get { return Element as DisablerScrollView; }
        }
        public DisablerScrollViewCustomRenderer(Context context) : base(context)
        {

        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // When scrolling is off, this returns false before the base is called, so the scroll
            // view never intercepts the gesture and its children keep receiving it.
            return FormsControl.IsScrollEnabled && base.OnInterceptTouchEvent(ev);
        }

        public override bool OnTouchEvent(MotionEvent ev)
        {
            // Returning false while disabled leaves the touch unconsumed.
            return FormsControl.IsScrollEnabled && base.OnTouchEvent(ev);
        }
    }
}
