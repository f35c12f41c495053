/*
 * Flips between two layouts like the two faces of a card, turning them around the Y axis when a
 * swipe arrives. A subclass assigns FirstPage, SecondPage and TurnDuration, then calls
 * SetPageLogic. SetPageLogic shows the first page and routes left and right swipes from either
 * SwipeableScrollView into SwipeGestureRecognizer_Swiped. That handler works out which page is
 * showing, animates it out and the other in, and uses _isSwiping to drop swipes that arrive
 * mid-turn.
 */
using System;
using System.Timers;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions.CrewBriefing.Base
{
    public partial class BaseBriefingPage : MvxBasePage
    {
        private Layout _visiblePage;
        private Layout _hiddenPage;
        private readonly Easing _customEasing;
        private Boolean _isSwiping;
        protected Layout FirstPage;        
        protected Layout SecondPage;        
        /// <summary>
        /// Duration in milliseconds of each half of a turn, so a full flip takes twice this long.
        /// </summary>
        protected uint TurnDuration;

        public BaseBriefingPage()
        {
            InitializeComponent();

            _customEasing = Easing.Linear;
        }

        /// <summary>
        /// Must run only after FirstPage and SecondPage are assigned; pages that are not
        /// SwipeableScrollView get no swipe wiring here.
        /// </summary>
        protected void SetPageLogic()
        {
            FirstPage.IsVisible = true;
            SecondPage.IsVisible = false;
            _isSwiping = false;

            if (FirstPage is SwipeableScrollView)
            {
                ((SwipeableScrollView)FirstPage).SwipeLeft += (sender, e) => SwipeGestureRecognizer_Swiped(sender, new SwipedEventArgs(sender, SwipeDirection.Left));
                ((SwipeableScrollView)FirstPage).SwipeRight += (sender, e) => SwipeGestureRecognizer_Swiped(sender, new SwipedEventArgs(sender, SwipeDirection.Right));
            }

            if (SecondPage is SwipeableScrollView)
            {
                ((SwipeableScrollView)SecondPage).SwipeLeft += (sender, e) => SwipeGestureRecognizer_Swiped(sender, new SwipedEventArgs(sender, SwipeDirection.Left));
                ((SwipeableScrollView)SecondPage).SwipeRight += (sender, e) => SwipeGestureRecognizer_Swiped(sender, new SwipedEventArgs(sender, SwipeDirection.Right));
            }

            _visiblePage = FirstPage;
            _hiddenPage = SecondPage;
        }

        /// <summary>
        /// Turns On Y axis a control
        /// </summary>
        /// <param name="sender">Control</param>
        /// <param name="e">Swipe data with its direction</param>
        protected async void SwipeGestureRecognizer_Swiped(object sender, SwipedEventArgs e)
        {
            // A swipe that arrives during an ongoing turn is ignored rather than queued.
            if (_isSwiping) return;

            _isSwiping = true;

            // Roles are read from visibility on every call because each completed turn swaps which
            // page is shown.
            if (FirstPage.IsVisible)
            {
                _visiblePage = FirstPage;
                _hiddenPage = SecondPage;
            }
            else
            {
                _visiblePage = SecondPage;
                _hiddenPage = FirstPage;
            }

            switch (e.Direction)
            {
                case SwipeDirection.Left:

                    // The shown page turns from 0 to -90 degrees, where it is edge-on, then the
                    // hidden page starts at 90 and turns back to 0, so both move the same way.
                    await _visiblePage.RotateYTo(-90, TurnDuration, _customEasing);
                    _hiddenPage.RotationY = 90;
                    _hiddenPage.IsVisible = true;
                    _visiblePage.IsVisible = false;
                    await _hiddenPage.RotateYTo(0, TurnDuration, _customEasing);

                   
                    break;
                case SwipeDirection.Right:                    
                    // Mirrors the left case: the shown page goes from 0 to 90, then the hidden
                    // page goes from 270 to 360. Since 270 equals -90, the motion continues rather
                    // than reversing.
                    await _visiblePage.RotateYTo(90, TurnDuration, _customEasing);
                    _hiddenPage.RotationY = 270;
                    _hiddenPage.IsVisible = true;
                    _visiblePage.IsVisible = false;
                    await _hiddenPage.RotateYTo(360, TurnDuration, _customEasing);
                  
                    break;
                // These directions change nothing, but they still reach the reset below.
                case SwipeDirection.Left | SwipeDirection.Right:
                    break;
                case SwipeDirection.Up:
                    break;
                case SwipeDirection.Down:
                    break;
            }

            // Both angles are reset so the next turn starts from 0; after a right turn this maps
            // 360 back to 0 with no visible change.
            _visiblePage.RotationY = 0;
            _hiddenPage.RotationY = 0;
            _isSwiping = false;
        }
    }
}
