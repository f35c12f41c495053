using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A scroll view that also reports horizontal swipes over its content (the briefing pages
    /// turn on them), which a plain ScrollView would swallow.
    /// </summary>
    public class SwipeableScrollView : ScrollView
    {
        public event EventHandler SwipeLeft;

        public event EventHandler SwipeRight;

        public SwipeableScrollView()
        {
            var left = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            left.Swiped += (sender, e) => SwipeLeft?.Invoke(this, EventArgs.Empty);
            var right = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            right.Swiped += (sender, e) => SwipeRight?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(left);
            GestureRecognizers.Add(right);
        }
    }
}
