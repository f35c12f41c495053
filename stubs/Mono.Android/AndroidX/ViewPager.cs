// Stand-in for the Android host (AndroidX.ViewPager): a pager shows one page of its adapter at a
// time; the pages within the offscreen limit of the current one are made and kept, each the
// pager's size, side by side in the order of their positions, scrolled so the current one is on
// screen; a finger's horizontal drag scrolls them and, past half a page, turns to the next page.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        private readonly List<EventHandler> _observers = new List<EventHandler>();

        public abstract int Count { get; }

        /// <summary>
        /// Makes the page at the position and adds it to the container.
        /// </summary>
        public abstract Java.Lang.Object InstantiateItem(ViewGroup container, int position);

        public abstract void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object);

        /// <summary>
        /// True when the view is the page of the object InstantiateItem returned.
        /// </summary>
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public void NotifyDataSetChanged()
        {
            foreach (var observer in _observers.ToArray())
            {
                observer(this, EventArgs.Empty);
            }
        }

        internal void RegisterObserver(EventHandler observer) => _observers.Add(observer);

        internal void UnregisterObserver(EventHandler observer) => _observers.Remove(observer);
    }

    public class ViewPager : ViewGroup
    {
        public const int ScrollStateIdle = 0;
        public const int ScrollStateDragging = 1;
        public const int ScrollStateSettling = 2;

        private readonly Dictionary<int, Java.Lang.Object> _pages = new Dictionary<int, Java.Lang.Object>();
        private PagerAdapter _adapter;
        private int _offscreenPageLimit = 1;
        private readonly Android.Widget.Drag _drag = new Android.Widget.Drag(false);

        public ViewPager(Context context) : base(context)
        {
        }

        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public event EventHandler<PageScrollStateChangedEventArgs> PageScrollStateChanged;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.UnregisterObserver(OnDataSetChanged);
                    foreach (var page in _pages.ToArray())
                    {
                        _adapter.DestroyItem(this, page.Key, page.Value);
                    }

                    _pages.Clear();
                }

                _adapter = value;
                CurrentItem = 0;
                if (_adapter != null)
                {
                    _adapter.RegisterObserver(OnDataSetChanged);
                    Populate();
                }
            }
        }

        public int CurrentItem { get; private set; }

        public int OffscreenPageLimit
        {
            get => _offscreenPageLimit;
            set
            {
                _offscreenPageLimit = Math.Max(1, value);
                Populate();
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (_adapter == null || _adapter.Count == 0)
            {
                return;
            }

            item = Math.Max(0, Math.Min(_adapter.Count - 1, item));
            if (item == CurrentItem && _pages.ContainsKey(item))
            {
                return;
            }

            if (smoothScroll)
            {
                PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateSettling));
            }

            CurrentItem = item;
            Populate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
            if (smoothScroll)
            {
                PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
            }
        }

        /// <summary>
        /// Makes the pages within the offscreen limit of the current one and destroys the others.
        /// </summary>
        private void Populate()
        {
            if (_adapter == null)
            {
                return;
            }

            var first = Math.Max(0, CurrentItem - _offscreenPageLimit);
            var last = Math.Min(_adapter.Count - 1, CurrentItem + _offscreenPageLimit);
            foreach (var page in _pages.Where(p => p.Key < first || p.Key > last).ToArray())
            {
                _pages.Remove(page.Key);
                _adapter.DestroyItem(this, page.Key, page.Value);
            }

            for (var position = first; position <= last; position++)
            {
                if (!_pages.ContainsKey(position))
                {
                    _pages[position] = _adapter.InstantiateItem(this, position);
                }
            }

            ScrollTo(CurrentItem * (Width - PaddingLeft - PaddingRight), 0);
        }

        private void OnDataSetChanged(object sender, EventArgs e)
        {
            if (CurrentItem >= _adapter.Count)
            {
                CurrentItem = Math.Max(0, _adapter.Count - 1);
            }

            Populate();
        }

        /// <summary>
        /// The pager takes the size its parent gives; each page is measured to exactly that size
        /// less the padding.
        /// </summary>
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(GetDefaultSize(0, widthMeasureSpec), GetDefaultSize(0, heightMeasureSpec));
            var pageWidth = MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredWidth - PaddingLeft - PaddingRight), MeasureSpecMode.Exactly);
            var pageHeight = MeasureSpec.MakeMeasureSpec(Math.Max(0, MeasuredHeight - PaddingTop - PaddingBottom), MeasureSpecMode.Exactly);
            for (var i = 0; i < ChildCount; i++)
            {
                GetChildAt(i).Measure(pageWidth, pageHeight);
            }
        }

        /// <summary>
        /// Places each page at its position's place in a row of pages the pager's width, and
        /// scrolls to the current one.
        /// </summary>
        protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
        {
            var width = right - left - PaddingLeft - PaddingRight;
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                var page = _pages.FirstOrDefault(p => _adapter.IsViewFromObject(child, p.Value));
                var childLeft = PaddingLeft + (page.Value == null ? CurrentItem : page.Key) * width;
                child.Layout(childLeft, PaddingTop, childLeft + child.MeasuredWidth, PaddingTop + child.MeasuredHeight);
            }

            ScrollTo(CurrentItem * width, 0);
        }

        /// <summary>
        /// A pager takes horizontal drags (past the touch slop) from its pages.
        /// </summary>
        public override bool OnInterceptTouchEvent(MotionEvent ev) => _drag.Intercept(this, ev);

        /// <summary>
        /// The drag scrolls the pages; its end (Up) settles on the next or the previous page when
        /// the drag went past half a page that way (raising PageSelected as SetCurrentItem does),
        /// else back on the current one.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            _drag.Scroll(this, e);
            if (e.Action == MotionEventActions.Move)
            {
                PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateDragging));
            }
            else if (e.Action == MotionEventActions.Up)
            {
                var width = Width - PaddingLeft - PaddingRight;
                var offset = ScrollX - CurrentItem * width;
                if (Math.Abs(offset) > width / 2)
                {
                    SetCurrentItem(CurrentItem + Math.Sign(offset), true);
                }
                else
                {
                    ScrollTo(CurrentItem * width, 0);
                    PageScrollStateChanged?.Invoke(this, new PageScrollStateChangedEventArgs(ScrollStateIdle));
                }
            }

            return true;
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }

        public class PageScrollStateChangedEventArgs : EventArgs
        {
            public PageScrollStateChangedEventArgs(int state)
            {
                State = state;
            }

            public int State { get; }
        }
    }
}
