/*
 * Gives a view a circular outline, a width-by-width oval from its top-left corner, and clips the
 * view's drawing to that circle.
 */
using Android.Graphics;
using Android.Views;

namespace Gardaria.Employee.Droid.Controls
{
    public class CircleShadowOutLineProvider : ViewOutlineProvider
    {
        public override void GetOutline(View view, Outline outline)
        {
            var width = view.Width;
            outline.SetOval(0, 0, width, width);
            view.ClipToOutline = true;
        }
    }
}
