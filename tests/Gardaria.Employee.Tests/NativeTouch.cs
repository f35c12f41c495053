using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// A finger's touches on the native screens, as the screen sends them: to the root view of the
    /// window, at a place on the laid-out screen, on the main thread.
    /// </summary>
    internal static class NativeTouch
    {
        /// <summary>
        /// Taps <paramref name="view"/> where it shows: a touch down and up at its centre on the
        /// screen (its parents' content as scrolled), sent to the root view of its window. The
        /// view it lands on, not <paramref name="view"/> itself, takes it.
        /// </summary>
        internal static Task TouchAsync(View view)
        {
            var touched = new TaskCompletionSource<bool>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    var root = view.RootView;
                    float x = view.Width / 2f, y = view.Height / 2f;
                    for (var shown = view; shown != root; shown = (View)shown.Parent)
                    {
                        x += shown.Left - ((View)shown.Parent).ScrollX;
                        y += shown.Top - ((View)shown.Parent).ScrollY;
                    }
                    root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
                    root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, x, y, 0));
                    touched.SetResult(true);
                }
                catch (Exception exception)
                {
                    touched.SetException(exception);
                }
            });
            return touched.Task;
        }
    }
}
