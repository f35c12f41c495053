/*
 * Row holder for past entries in the additional-crew management list, adding seat labels and an
 * arrow image to the base fields. Tapping anywhere on the row flips that row's expanded flag in
 * the adapter and asks the adapter to rebind only that row.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew
{
    using System;
    using Android.Views;
    using Android.Widget;
    using Gardaria.Employee.Droid.Controls.Images;
    using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
    using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;

    public class AdditionalCrewManagementOldViewHolder : AdditionalCrewManagementViewHolder
    {
        private readonly AdditionalCrewManagementOldAdapter _adapter;

        public readonly SvgImageView ArrowImage;
        public readonly TextView SeatHeader;
        public readonly TextView SeatText;

        public AdditionalCrewManagementOldViewHolder(View itemView, AdditionalCrewManagementOldAdapter adapter) : base(
            itemView)
        {
            SeatHeader = itemView.FindViewById<TextView>(Resource.Id.SeatHeader);
            SeatText = itemView.FindViewById<TextView>(Resource.Id.SeatText);
            ArrowImage = itemView.FindViewById<SvgImageView>(Resource.Id.ArrowImage);

            _adapter = adapter;

            ItemView.Click -= ClickItem;
            ItemView.Click += ClickItem;
        }

        #region Event Handlers

        private void ClickItem(object sender, EventArgs e)
        {
            // The flag lives in the adapter, indexed by layout position, so a recycled holder does
            // not carry one row's expanded state to another. NotifyItemChanged makes the adapter
            // bind the row again with the new value.
            _adapter.ExpandedElements[LayoutPosition] = !_adapter.ExpandedElements[LayoutPosition];
            _adapter.NotifyItemChanged(LayoutPosition);
        }

        #endregion
    }
}
