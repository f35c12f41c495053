/*
 * Binds an active additional-crew list row. Besides the shared fields found by the base holder, it
 * finds a delete button and an info label. A tap on the delete button fetches the row's item from
 * the adapter's items source and hands it to the adapter's command.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew
{
    using System;
    using Android.Views;
    using Android.Widget;
    using Google.Android.Material.Button;
    using MvvmCross.Binding.Extensions;
    using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
    using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;
    using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

    public class AdditionalCrewActiveViewHolder : AdditionalCrewBaseViewHolder
    {
        #region Properties

        public MaterialButton DeleteButton;
        public TextView InfoText;

        #endregion

        public AdditionalCrewActiveViewHolder(View itemView, AdditionalCrewAdapter adapter) : base(itemView, adapter)
        {
            DeleteButton = itemView.FindViewById<MaterialButton>(Resource.Id.DeleteButton);
            InfoText = itemView.FindViewById<TextView>(Resource.Id.InfoText);
            // Removing the handler before adding it keeps at most one subscription of it on the
            // button.
            DeleteButton.Click -= ClickItem;
            DeleteButton.Click += ClickItem;
        }

        #region Event Handler

        private void ClickItem(object sender, EventArgs e)
        {
            // LayoutPosition is the row's position in the current layout, and the element found
            // there is cast to AdditionalCrew. A null command makes the tap do nothing.
            AdditionalCrew item = (AdditionalCrew)Adapter.ItemsSource.ElementAt(LayoutPosition);
            Adapter.Command?.Execute(item);
        }

        #endregion
    }
}
