/*
 * Holds the views of one shared schedule cell, found once by id, plus the adapter and the schedule
 * item currently bound to it. Row holders toggle the item's expansion on a tap anywhere in the
 * cell and ask the adapter to rebind that position. Header holders skip the click handler because
 * the adapter handles header taps itself.
 */
using System;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Views;

namespace Gardaria.Employee.Droid.RecyclerViews.SharedSchedule
{
    public class SharedScheduleViewHolder : RecyclerView.ViewHolder
    {
        public ImageViewAsync Photo;
        public ImageView Arrow;
        public TextView Name;
        public TextView Monday;
        public TextView Tuesday;
        public TextView Wednesday;
        public TextView Thursday;
        public TextView Friday;
        public TextView Saturday;
        public TextView Sunday;

        public bool ArrowPressed;
        public SharedScheduleAdapter Adapter;
        /// <summary>
        /// Assigned by the adapter when binding a row; the click handler relies on it being set.
        /// </summary>
        public Notify.Entities.DataModel.SharedSchedule Item;
        public bool IsHeader;

        public SharedScheduleViewHolder(View itemView, SharedScheduleAdapter adapter, bool isHeader = false) : base(itemView)
        {
            Adapter = adapter;
            IsHeader = isHeader;

            Photo = itemView.FindViewById<ImageViewAsync>(Resource.Id.shared_schedule_cell_iv_photo);
            Arrow = itemView.FindViewById<ImageView>(Resource.Id.shared_schedule_cell_iv_arrow);
            Name = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_nameShare);
            Monday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_monday);
            Tuesday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_tuesday);
            Wednesday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_wednesday);
            Thursday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_thursday);
            Friday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_friday);
            Saturday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_saturday);
            Sunday = itemView.FindViewById<TextView>(Resource.Id.shared_schedule_cell_tv_sunday);

            if (!IsHeader)
            {
                itemView.Click += ArrowClick;
            }
        }

        void ArrowClick(object sender, EventArgs e)
        {
            // Only the model flag changes here. NotifyItemChanged makes the adapter rebind this
            // position, which applies the matching line limits and arrow angle.
            Item.IsExpanded = !Item.IsExpanded;
            Adapter.NotifyItemChanged(AdapterPosition);
        }
    }
}
