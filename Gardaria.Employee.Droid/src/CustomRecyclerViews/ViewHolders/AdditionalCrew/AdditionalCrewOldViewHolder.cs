/*
 * Row holder for past additional-crew entries that adds an arrow image to the base holder's
 * fields. A tap on the row toggles that position's expanded flag in the shared adapter, then has
 * the adapter rebind that row.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew
{
    using System;
    using Android.Views;
    using Gardaria.Employee.Droid.Controls.Images;
    using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
    using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;

    public class AdditionalCrewOldViewHolder : AdditionalCrewBaseViewHolder
    {
        public readonly SvgImageView ArrowImage;

        public AdditionalCrewOldViewHolder(View itemView, AdditionalCrewAdapter adapter) : base(itemView, adapter)
        {
            ArrowImage = itemView.FindViewById<SvgImageView>(Resource.Id.ArrowImage);
            ItemView.Click -= ClickItem;
            ItemView.Click += ClickItem;
        }

        #region Event Handlers

        private void ClickItem(object sender, EventArgs e)
        {
            // Reading and writing by LayoutPosition ties the expanded state to the row's place in
            // the list, not to this holder instance.
            Adapter.ExpandedElements[LayoutPosition] = !Adapter.ExpandedElements[LayoutPosition];
            Adapter.NotifyItemChanged(LayoutPosition);
        }

        #endregion
    }
}
