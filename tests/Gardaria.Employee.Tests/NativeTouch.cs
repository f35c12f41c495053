using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;

namespace Gardaria.Employee.Tests
{
    /// <summary>
    /// Touches on the Android head's native views, sent as a finger's are: to the window's root
    /// view, at the place on screen where the view is laid out.
    /// </summary>
    internal static class NativeTouch
    {
        /// <summary>
        /// Once <paramref name="view"/> is laid out with a size, sends a touch down and up at its
        /// centre on screen (or <paramref name="x"/> from its left) to its window's root view, on
        /// the main thread.
        /// </summary>
        internal static async Task TouchAsync(View view, int? x = null)
        {
            await RunningProgramFixture.Until(() => view.Width > 0 && view.Height > 0 ? view : null);
            var touched = new TaskCompletionSource<bool>();
            new Handler(Looper.MainLooper).Post(() =>
            {
                try
                {
                    var (left, y) = PlaceOnScreen(view);
                    var root = view.RootView;
                    root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, left + (x ?? view.Width / 2), y + view.Height / 2, 0));
                    root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, left + (x ?? view.Width / 2), y + view.Height / 2, 0));
                    touched.SetResult(true);
                }
                catch (System.Exception exception)
                {
                    touched.SetException(exception);
                }
            });
            await touched.Task;
        }

        /// <summary>
        /// Swipes a finger up over <paramref name="scrollable"/>, as often as it takes, until
        /// <paramref name="target"/> in its content shows whole above its bottom edge.
        /// </summary>
        internal static Task SwipeToAsync(View scrollable, View target) => RunningProgramFixture.Until(() =>
        {
            var hidden = PlaceOnScreen(target).Y + target.Height - PlaceOnScreen(scrollable).Y - scrollable.Height;
            if (hidden > 0)
            {
                Swipe(scrollable, 0, -Math.Min(hidden + (int)(16 * scrollable.Resources.DisplayMetrics.Density), scrollable.Height / 2 - 1));
            }

            return hidden > 0 ? null : target;
        });

        /// <summary>
        /// On the main thread, sends a finger's swipe by (<paramref name="dx"/>, <paramref name="dy"/>)
        /// across the view's centre on screen to the view's window's root view: down half the swipe
        /// before the centre, ten moves of a tenth of it each, up.
        /// </summary>
        internal static void Swipe(View view, int dx, int dy)
        {
            var (x, y) = PlaceOnScreen(view);
            x += view.Width / 2 - dx / 2;
            y += view.Height / 2 - dy / 2;
            var root = view.RootView;
            root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, x, y, 0));
            for (var step = 1; step <= 10; step++)
            {
                root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Move, x + dx * step / 10, y + dy * step / 10, 0));
            }

            root.DispatchTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, x + dx, y + dy, 0));
        }

        /// <summary>
        /// Where the view is shown in its window's root view, its parents' content as scrolled.
        /// </summary>
        internal static (int X, int Y) PlaceOnScreen(View view)
        {
            int x = 0, y = 0;
            for (; view.Parent is View parent; view = parent)
            {
                x += view.Left - parent.ScrollX;
                y += view.Top - parent.ScrollY;
            }

            return (x, y);
        }
    }
}
