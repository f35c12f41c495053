/*
 * Shows shared schedules, one row per person with a round photo, a name and one text line per
 * weekday, and supplies a separately bound sticky header through IStickyHeader. Expansion state is
 * stored on each schedule item's IsExpanded, so it survives view recycling. Rows toggle it in
 * their view holder and rebind through NotifyItemChanged. The header is bound by FillHeader to its
 * own view holder, toggles the flag in HeaderClick and updates its views directly. Expanded views
 * show every line per day with the arrow at 90 degrees; collapsed views show two lines with the
 * arrow at 270.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Droid.RecyclerViews.Base;
using AndroidX.RecyclerView.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using Android.Graphics;
using Android.Animation;
using Android.OS;

namespace Gardaria.Employee.Droid.RecyclerViews.SharedSchedule
{
    public class SharedScheduleAdapter : CustomAdapter, IStickyHeader
    {
        public List<Notify.Entities.DataModel.SharedSchedule> Source { get; set; }
        /// <summary>
        /// Set by FillHeader; HeaderClick casts it back, so it must be a SharedSchedule.
        /// </summary>
        public object HeaderItem { get; set; }
        public View HeaderView { get; set; }
        /// <summary>
        /// Holder wrapped around the header view, rebuilt on every FillHeader call and updated in
        /// place by HeaderClick.
        /// </summary>
        private SharedScheduleViewHolder _headerViewHolder;

        public override int ItemCount => Source.Count;

        public SharedScheduleAdapter(List<Notify.Entities.DataModel.SharedSchedule> source)
        {
            Source = source;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var item = Source[position];

            var viewHolder = holder as SharedScheduleViewHolder;
            viewHolder.Item = item;

            // Rows without a photo skip loading and clear the image, so a recycled view does not
            // keep the previous row's image.
            if (item.Photo != null)
            {
                // The photo is base64 text decoded on every bind; text that is not valid base64
                // makes this throw a FormatException.
                var image = Convert.FromBase64String(item.Photo);

                // The loader gets a new MemoryStream over the decoded bytes each time it asks, and
                // the circle transformation crops the image before it reaches the row's image
                // view.
                ImageService.Instance.LoadStream(async (arg) =>
                {
                    return new MemoryStream(image);
                })
                .Transform(new CircleTransformation()).Into(viewHolder.Photo);
            }
            else
            {
                viewHolder.Photo.SetImageDrawable(null);
            }
            viewHolder.Name.Text = item.FullName;
            // Both branches set every day's line limit and the arrow angle, so a recycled holder
            // never shows another row's state.
            if (viewHolder.Item.IsExpanded)
            {
                viewHolder.Monday.SetMaxLines(int.MaxValue);
                viewHolder.Tuesday.SetMaxLines(int.MaxValue);
                viewHolder.Wednesday.SetMaxLines(int.MaxValue);
                viewHolder.Thursday.SetMaxLines(int.MaxValue);
                viewHolder.Friday.SetMaxLines(int.MaxValue);
                viewHolder.Saturday.SetMaxLines(int.MaxValue);
                viewHolder.Sunday.SetMaxLines(int.MaxValue);

                viewHolder.Arrow.Rotation = 90;
            }
            else
            {
                viewHolder.Monday.SetMaxLines(2);
                viewHolder.Tuesday.SetMaxLines(2);
                viewHolder.Wednesday.SetMaxLines(2);
                viewHolder.Thursday.SetMaxLines(2);
                viewHolder.Friday.SetMaxLines(2);
                viewHolder.Saturday.SetMaxLines(2);
                viewHolder.Sunday.SetMaxLines(2);

                viewHolder.Arrow.Rotation = 270;
            }
            viewHolder.Monday.Text = item.GetFormatedEventsByDay(DayOfWeek.Monday);
            viewHolder.Tuesday.Text = item.GetFormatedEventsByDay(DayOfWeek.Tuesday);
            viewHolder.Wednesday.Text = item.GetFormatedEventsByDay(DayOfWeek.Wednesday);
            viewHolder.Thursday.Text = item.GetFormatedEventsByDay(DayOfWeek.Thursday);
            viewHolder.Friday.Text = item.GetFormatedEventsByDay(DayOfWeek.Friday);
            viewHolder.Saturday.Text = item.GetFormatedEventsByDay(DayOfWeek.Saturday);
            viewHolder.Sunday.Text = item.GetFormatedEventsByDay(DayOfWeek.Sunday);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);
            View itemView = inflater.Inflate(Resource.Layout.view_shared_schedule_cell, parent, false);
            return new SharedScheduleViewHolder(itemView, this);
        }

        /// <summary>
        /// Binds the sticky header from scratch on each call: it stores the item and view, wraps
        /// the view in a fresh holder and repeats the row binding against it. The view must be a
        /// LinearLayout because of the cast that receives the layout transition. The item must be a
        /// SharedSchedule, or the reads below fail.
        /// </summary>
        public void FillHeader(object headerItem, View headerView)
        {
            HeaderItem = headerItem;
            HeaderView = headerView;
            // A Changing transition animates the header's resize when its line limits switch
            // between two and unlimited.
            var transitioner = new LayoutTransition();
            transitioner.EnableTransitionType(LayoutTransitionType.Changing);
            (HeaderView as LinearLayout).LayoutTransition = transitioner;
            HeaderView.SetBackgroundColor(Color.ParseColor("#ffdd00"));

            // isHeader keeps the holder from subscribing the row click handler; header taps are
            // wired at the end of this method instead.
            _headerViewHolder = new SharedScheduleViewHolder(HeaderView, this, isHeader: true);

            Notify.Entities.DataModel.SharedSchedule item = HeaderItem as Notify.Entities.DataModel.SharedSchedule;
            if(item.Photo != null)
            {
                var image = Convert.FromBase64String(item.Photo);

                ImageService.Instance.LoadStream(async (arg) =>
                {
                    return new MemoryStream(image);
                })
                .Transform(new CircleTransformation()).Into(_headerViewHolder.Photo);
            }
            else
            {
                _headerViewHolder.Photo.SetImageDrawable(null);
            }
            
            _headerViewHolder.Name.Text = item.FullName;
            if (item.IsExpanded)
            {
                _headerViewHolder.Monday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Tuesday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Wednesday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Thursday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Friday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Saturday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Sunday.SetMaxLines(int.MaxValue);

                _headerViewHolder.Arrow.Rotation = 90;
            }
            else
            {
                _headerViewHolder.Monday.SetMaxLines(2);
                _headerViewHolder.Tuesday.SetMaxLines(2);
                _headerViewHolder.Wednesday.SetMaxLines(2);
                _headerViewHolder.Thursday.SetMaxLines(2);
                _headerViewHolder.Friday.SetMaxLines(2);
                _headerViewHolder.Saturday.SetMaxLines(2);
                _headerViewHolder.Sunday.SetMaxLines(2);

                _headerViewHolder.Arrow.Rotation = 270;
            }
            _headerViewHolder.Monday.Text = item.GetFormatedEventsByDay(DayOfWeek.Monday);
            _headerViewHolder.Tuesday.Text = item.GetFormatedEventsByDay(DayOfWeek.Tuesday);
            _headerViewHolder.Wednesday.Text = item.GetFormatedEventsByDay(DayOfWeek.Wednesday);
            _headerViewHolder.Thursday.Text = item.GetFormatedEventsByDay(DayOfWeek.Thursday);
            _headerViewHolder.Friday.Text = item.GetFormatedEventsByDay(DayOfWeek.Friday);
            _headerViewHolder.Saturday.Text = item.GetFormatedEventsByDay(DayOfWeek.Saturday);
            _headerViewHolder.Sunday.Text = item.GetFormatedEventsByDay(DayOfWeek.Sunday);

            // Removing first keeps a single handler when FillHeader runs again on the same view.
            // Two subscriptions would flip IsExpanded twice per tap and leave it unchanged.
            HeaderView.Click -= HeaderClick;
            HeaderView.Click += HeaderClick;
        }

        public override void SetSource(IEnumerable<object> source)
        {
            // The cast throws if an element is not a SharedSchedule; expansion stays with whatever
            // item objects are passed in.
            Source = source.Cast<Notify.Entities.DataModel.SharedSchedule>().ToList();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Returns the view from the last FillHeader call, or null before any call.
        /// </summary>
        public View GetHeader()
        {
            return HeaderView;
        }

        /// <summary>
        /// The header holder was not created by the RecyclerView, so instead of NotifyItemChanged
        /// this sets the line limits and arrow in place. Day texts are left as bound, and the
        /// Changing transition animates the resize.
        /// </summary>
        void HeaderClick(object sender, EventArgs e)
        {
            Notify.Entities.DataModel.SharedSchedule item = HeaderItem as Notify.Entities.DataModel.SharedSchedule;
            item.IsExpanded = !item.IsExpanded;

            if (item.IsExpanded)
            {
                _headerViewHolder.Monday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Tuesday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Wednesday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Thursday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Friday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Saturday.SetMaxLines(int.MaxValue);
                _headerViewHolder.Sunday.SetMaxLines(int.MaxValue);

                _headerViewHolder.Arrow.Rotation = 90;
            }
            else
            {
                _headerViewHolder.Monday.SetMaxLines(2);
                _headerViewHolder.Tuesday.SetMaxLines(2);
                _headerViewHolder.Wednesday.SetMaxLines(2);
                _headerViewHolder.Thursday.SetMaxLines(2);
                _headerViewHolder.Friday.SetMaxLines(2);
                _headerViewHolder.Saturday.SetMaxLines(2);
                _headerViewHolder.Sunday.SetMaxLines(2);

                _headerViewHolder.Arrow.Rotation = 270;
            }
        }
    }
}
