/*
 * Holds the views of an active row in the additional-crew management list and routes its two
 * buttons to the adapter. The status button and the seat button each look up the row's item by
 * layout position and run the matching adapter command. A check-mark SVG for the seat button's
 * icon is loaded asynchronously. The requested icon visibility is stored, so it applies correctly
 * whether it is requested before or after the image arrives.
 */
namespace Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew
{
    using System;
    using Android.Graphics.Drawables;
    using Android.Views;
    using Android.Widget;
    using FFImageLoading;
    using FFImageLoading.Svg.Platform;
    using FFImageLoading.Views;
    using Google.Android.Material.Button;
    using MvvmCross.Binding.Extensions;
    using Gardaria.Employee.Forms.Extensions;
    using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew;
    using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew.Base;
    using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;

    public class AdditionalCrewManagementActiveViewHolder : AdditionalCrewManagementViewHolder
    {
        #region Properties

        /// <summary>
        /// Typed reference to the adapter. The base class takes only the view, so the items source
        /// and both commands are reached through this field.
        /// </summary>
        private readonly AdditionalCrewManagementActiveAdapter _adapter;
        public LinearLayout AcceptedRequestView;
        public TextView AcceptedRequestStatusHeader;
        public TextView AcceptedRequestStatusText;
        public LinearLayout SeatView;
        public TextView SeatHeader;
        public TextView SeatText;

        public readonly MaterialButton ChangeStatusButton;
        public readonly MaterialButton SeatButton;

        /// <summary>
        /// Stays null until LoadImage completes. _iconVisible records the last requested visibility
        /// so that LoadImage can apply it afterwards.
        /// </summary>
        private Drawable _buttonIcon;
        private bool _iconVisible;

        #endregion

        public AdditionalCrewManagementActiveViewHolder(View itemView, AdditionalCrewManagementActiveAdapter adapter) : base(itemView)
        {
            _adapter = adapter;
            SeatButton = itemView.FindViewById<MaterialButton>(Resource.Id.SeatButton);
            AcceptedRequestView = itemView.FindViewById<LinearLayout>(Resource.Id.AcceptedRequestView);
            AcceptedRequestStatusHeader = itemView.FindViewById<TextView>(Resource.Id.AcceptedRequestStatusHeader);
            AcceptedRequestStatusText = itemView.FindViewById<TextView>(Resource.Id.AcceptedRequestStatusText);
            SeatView = itemView.FindViewById<LinearLayout>(Resource.Id.SeatView);
            SeatHeader = itemView.FindViewById<TextView>(Resource.Id.SeatHeader);
            SeatText = itemView.FindViewById<TextView>(Resource.Id.SeatText);
            ChangeStatusButton = itemView.FindViewById<MaterialButton>(Resource.Id.ChangeStatusButton);

            // Unsubscribing before subscribing keeps at most one subscription of each handler on
            // its button.
            SeatButton.Click -= AssignSeatButton;
            SeatButton.Click += AssignSeatButton;

            ChangeStatusButton.Click -= ChangeStatus;
            ChangeStatusButton.Click += ChangeStatus;

            // Not awaited: the constructor returns at once, and the icon is applied whenever
            // loading finishes.
            LoadImage();
        }

        #region Event Handlers

        private void ChangeStatus(object sender, EventArgs e)
        {
            AdditionalCrew item = (AdditionalCrew)_adapter.ItemsSource.ElementAt(LayoutPosition);
            _adapter.ChangeStatusCommand?.Execute(item);
        }

        private void AssignSeatButton(object sender, EventArgs e)
        {
            AdditionalCrew item = (AdditionalCrew)_adapter.ItemsSource.ElementAt(LayoutPosition);
            _adapter.AssingSeatCommand?.Execute(item);
        }

        #endregion

        #region Private methods

        private async void LoadImage()
        {
            // Renders the SVG resource at 16 by 16 and turns it into a drawable for the button
            // icon.
            _buttonIcon = await ImageService.Instance.LoadFileFromAssembly(Forms.Enums.ResourceAssembly.Notify, "green_check.svg")
                                         .WithCustomDataResolver(new SvgDataResolver(16, 16, true))
                                         .AsBitmapDrawableAsync();

            // Reapplies the visibility requested while the image was loading. For example, if
            // SetButtonIconVisibility(true) ran earlier, it set a null icon, and this call now
            // shows the check mark.
            SetButtonIconVisibility(_iconVisible);
        }

        #endregion

        /// <summary>
        /// Shows or hides the seat button's icon. Before the image has loaded, true still leaves
        /// the icon null, but the flag is kept so LoadImage can apply it.
        /// </summary>
        public void SetButtonIconVisibility(bool visible)
        {
            SeatButton.Icon = visible ? _buttonIcon : null;
            _iconVisible = visible;
        }
    }
}
