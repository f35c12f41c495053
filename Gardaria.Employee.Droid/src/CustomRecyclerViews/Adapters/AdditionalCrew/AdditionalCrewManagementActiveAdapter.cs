/*
 * Binds the management view of active additional crew requests, adding approve/reject and seat
 * controls to the shared fields that the base management adapter fills. BindItem calls the base
 * first. It then sets the status button's look from the request status, and shows either a seat
 * button or read-only seat text depending on whether the request can still be changed. Last, it
 * sets the visibility of each part from the request's flags. Every row uses one layout and one
 * holder type.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Binding.Extensions;
using MvvmCross.Commands;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Exceptions;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.ViewHolders.AdditionalCrew;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew;
using Gardaria.Employee.Notify.Entities.DataModel.AdditionalCrew.Enum;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.AdditionalCrew;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.AdditionalCrew
{
    public class AdditionalCrewManagementActiveAdapter : AdditionalCrewManagementAdapter
    {
        public AdditionalCrewManagementActiveAdapter(
            SectionCallback<KeyFlightAdditionalCrew> itemDecoration,
            RecyclerSectionItemDecoration<KeyFlightAdditionalCrew> headerDecoration) : base(itemDecoration,
            headerDecoration) { }

        public IMvxCommand<Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew> ChangeStatusCommand { get; set; }

        public IMvxCommand<Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew> AssingSeatCommand { get; set; }

        public override void BindItem(RecyclerView.ViewHolder holder, Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew item, int position)
        {
            // The base fills the photo, status, check-in, request time, rank and separator, so
            // only the active-specific views are set below.
            base.BindItem(holder, item, position);


            var element = (Notify.Entities.DataModel.AdditionalCrew.AdditionalCrew)ItemsSource.ElementAt(position);
            var viewHolder = (AdditionalCrewManagementActiveViewHolder)holder;

            // A confirmed request shows the reject action on a dark grey button with white text,
            // and any other status shows the approve action on a yellow button with dark text;
            // both branches set tint, text color and label because recycled holders keep the
            // previous row's look.
            if (element.Status.Code == AdditionalCrewStatusEnum.Confirmed)
            {
                viewHolder.ChangeStatusButton.BackgroundTintList =
                    Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Rgb(69, 69, 69));
                viewHolder.ChangeStatusButton.SetTextColor(Android.Graphics.Color.Rgb(255, 255, 255));
                viewHolder.ChangeStatusButton.Text = AppResources.AdditionalCrewManagement_RejectButton;
            }
            else
            {
                viewHolder.ChangeStatusButton.BackgroundTintList =
                    Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.Rgb(255, 204, 0));
                viewHolder.ChangeStatusButton.SetTextColor(Android.Graphics.Color.Rgb(51, 51, 51));
                viewHolder.ChangeStatusButton.Text = AppResources.AdditionalCrewManagement_ApproveButton;
            }

            if (element.CanChangeRequest)
            {
                // A null seat and an empty seat are treated alike: the button offers to assign a
                // seat and hides its icon.
                if (element.Seat == null || element.Seat.IsEmptySeat)
                {
                    viewHolder.SeatButton.Text = AppResources.AdditionalCrewManagement_AssingSeat;
                    viewHolder.SetButtonIconVisibility(false);
                }
                else
                {
                    // A transport seat shows the jump seat label; otherwise the seat label and the
                    // formatted seat are joined by a space, so label L and seat 12A give "L 12A".
                    viewHolder.SeatButton.Text = element.Seat.Transportin
                        ? AppResources.AdditionalCrewManagement_JumpSeat
                        : AppResources.AdditionalCrewList_Seat + " " + element.Seat.FormatedSeat;
                    viewHolder.SetButtonIconVisibility(true);
                }
            }
            else
            {
                // Requests that can no longer be changed show a read-only submitted status and the
                // seat as text, with '-' for a missing or empty seat.
                viewHolder.AcceptedRequestStatusHeader.Text = AppResources.AdditionalCrewManagement_Request;
                viewHolder.AcceptedRequestStatusText.Text = AppResources.AdditionalCrewManagement_Request_Submitted;

                viewHolder.SeatHeader.Text = AppResources.AdditionalCrewList_Seat;
                if (element.Seat == null || element.Seat.IsEmptySeat)
                {
                    viewHolder.SeatText.Text = "-";
                }
                else
                {
                    viewHolder.SeatText.Text = element.Seat.FormatedSeat;
                }
            }

            // The seat and accepted-request sections are visible only when RequestSentToAims is
            // true; Invisible keeps their space.
            viewHolder.SeatView.Visibility = element.RequestSentToAims ? ViewStates.Visible : ViewStates.Invisible;

            viewHolder.AcceptedRequestView.Visibility =
                element.RequestSentToAims ? ViewStates.Visible : ViewStates.Invisible;

            // The status button follows CanChangeRequest, while the seat button follows
            // CanAssingSeat on its own.
            viewHolder.ChangeStatusButton.Visibility = element.CanChangeRequest ? ViewStates.Visible : ViewStates.Invisible;
            viewHolder.SeatButton.Visibility = element.CanAssingSeat ? ViewStates.Visible : ViewStates.Invisible;
        }

        public override RecyclerView.ViewHolder OnCreateItemViewHolder(LayoutInflater inflater, ViewGroup parent, int viewType)
        {
            // viewType is not used: every row inflates the same layout, and the cast in BindItem
            // relies on that.
            var cell = inflater.Inflate(Resource.Layout.item_additionalcrewmanagement_active, parent, false);

            return new AdditionalCrewManagementActiveViewHolder(cell, this);
        }
    }
}
