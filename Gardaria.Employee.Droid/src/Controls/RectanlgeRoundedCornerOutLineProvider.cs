/*
 * Gives a view a rounded-rectangle outline over its full width and height, using one fixed corner
 * radius in pixels, and clips the view's drawing to it.
 */
using Android.Graphics;
using Android.Views;

namespace Gardaria.Employee.Droid.Controls
{
    public class RectanlgeRoundedCornerOutLineProvider : ViewOutlineProvider
    {
        public int _raidusInPixels;
        public RectanlgeRoundedCornerOutLineProvider(int radiusInPixels)
        {
            _raidusInPixels = radiusInPixels;

        }
        public override void GetOutline(View view, Outline outline)
        {
            outline.SetRoundRect(0, 0, view.Width, view.Height, _raidusInPixels);
            view.ClipToOutline = true;
        }
    }
}
