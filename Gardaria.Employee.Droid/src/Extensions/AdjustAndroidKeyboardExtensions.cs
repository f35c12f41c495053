using System;
using Android.App;
using Android.Graphics;
using Android.Views;
using Android.Widget;

namespace Gardaria.Employee.Droid.Extensions
{
    /// <summary>
    /// Keeps the activity's content above the soft keyboard where the window does not resize for
    /// it (full-screen windows, web views): whenever the visible part of the window changes, the
    /// content is given the visible height, and its full height back once the keyboard hides.
    /// </summary>
    public class AdjustAndroidKeyboardExtensions
    {
        private readonly View _content;
        private int _previousVisibleHeight;

        public AdjustAndroidKeyboardExtensions(Activity activity)
        {
            var contentFrame = activity.FindViewById<FrameLayout>(Android.Resource.Id.Content)
                ?? throw new InvalidOperationException("The activity has no content view.");
            _content = contentFrame.GetChildAt(0) ?? throw new InvalidOperationException("The activity has no content view.");
            _content.ViewTreeObserver.GlobalLayout += OnGlobalLayout;
        }

        private void OnGlobalLayout(object sender, EventArgs e)
        {
            var visibleFrame = new Rect();
            _content.GetWindowVisibleDisplayFrame(visibleFrame);
            var visibleHeight = visibleFrame.Bottom - visibleFrame.Top;
            if (visibleHeight == _previousVisibleHeight)
            {
                return;
            }

            var fullHeight = _content.RootView.Height;
            // More than a quarter of the window hidden means the keyboard is showing.
            var keyboardShown = fullHeight - visibleHeight > fullHeight / 4;
            _content.LayoutParameters.Height = keyboardShown ? visibleHeight : fullHeight;
            _content.RequestLayout();
            _previousVisibleHeight = visibleHeight;
        }
    }
}
