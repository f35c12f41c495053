/*
 * Paints sticky section headers on top of a RecyclerView's visible rows. For each child it asks
 * the section callback for the header that covers the child's adapter position. When a section
 * starts or the header changes, it fills one lazily inflated header view, measures and lays it out
 * by hand, and draws it onto the canvas. Subclasses supply only the header layout and its binding.
 */
using System;
using AndroidX.RecyclerView.Widget;
using Android.Graphics;
using Android.Views;
using static Android.Views.View;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base
{
    public abstract class RecyclerSectionItemDecoration<T> : RecyclerView.ItemDecoration
    {
        private readonly ISectionCallback<T> _sectionCallback;
        private View _headerView;

        public override void OnDrawOver(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDrawOver(c, parent, state);
            if (_headerView == null)
            {
                _headerView = InflateHeaderView(parent);
            }

            var previousHeader = default(T);
            for (var i = 0; i < parent.ChildCount; i++)
            {
                var child = parent.GetChildAt(i);
                var position = parent.GetChildAdapterPosition(child);
                var header = _sectionCallback.SectionHeader(position);

                // When T is a reference type, previousHeader starts null, so the first visible
                // child always gets a header. After that, a header is drawn wherever the value
                // changes or the row is itself a section entry.
                if (previousHeader == null || !previousHeader.Equals(header) || _sectionCallback.IsSection(position))
                {
                    // Bind must come before measure so the size fits the new content, and both
                    // must come before the draw, because one view serves every header.
                    BindHeader(header, _headerView);
                    FixLayoutSize(_headerView, parent);
                    DrawHeader(c, child, _headerView, parent, position);
                    previousHeader = header;
                }
            }
        }

        private static void DrawHeader(Canvas c, View child, View headerView, RecyclerView parent, int position)
        {
            // With a 48 px header: a child at top -20 pins the header at 0, a child at top 30
            // pushes it down to 30, and a child at top 60 draws nothing.
            if (child.Top > headerView.Height)
            {
                return;
            }

            c.Save();
            c.Translate(0, Math.Max(0, child.Top));
            headerView.Draw(c);
            c.Restore();
        }

        private static void FixLayoutSize(View view, ViewGroup parent)
        {
            var widthSpec = View.MeasureSpec.MakeMeasureSpec(parent.Width, MeasureSpecMode.Exactly);
            var heightSpec = MeasureSpec.MakeMeasureSpec(parent.Height, MeasureSpecMode.Unspecified);

            // The header is never attached to the list, so it has no size until it is measured
            // here. Its LayoutParameters must not be null.
            var childWidthSpec = ViewGroup.GetChildMeasureSpec(widthSpec, parent.PaddingLeft + parent.PaddingRight, view.LayoutParameters.Width);
            var childHeightSpec = ViewGroup.GetChildMeasureSpec(heightSpec, parent.Top + parent.Bottom, view.LayoutParameters.Height);

            view.Measure(childWidthSpec, childHeightSpec);
            view.Layout(0, 0, view.MeasuredWidth, view.MeasuredHeight);
            view.RequestLayout();
        }

        public abstract void BindHeader(T itemHeader, View view);

        public abstract View InflateHeaderView(ViewGroup parent);

        protected RecyclerSectionItemDecoration(ISectionCallback<T> sectionCallback)
        {
            _sectionCallback = sectionCallback;
        }
    }
}
