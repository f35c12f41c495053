/*
 * Shows a flight's crew list and lets the user switch into an inform-absence mode. The view
 * model's IsInformModeEnabled is bound to IsInformAbsenceEnabled, whose setter swaps the controls.
 * In that mode the absence button is hidden, and the absence message appears with the accept and
 * cancel buttons; otherwise the reverse. The buttons' commands and the accept label come from the
 * view model. The accept button's layout is hidden for users who are not the captain.
 */
using Android.Animation;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Flight;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
    [Register("gardaria.employee.droid.fragments.calendar.activities.flight.FlightActivityCrewsFragment")]
    public class FlightActivityCrewsFragment : BaseFragment
    {
        private bool _isInformAbsenceEnabled;

        public MaterialButton AbscenceButton { get; private set; }
        public MaterialButton AcceptButton { get; private set; }
        public MaterialButton CancelButton { get; private set; }
        public LinearLayout AcceptCancelLayout { get; private set; }
        public LinearLayout AbscenceInformationLayout { get; private set; }
        public TextView AbscenceMessageLiteral { get; private set; }
        /// <summary>
        /// Setting this always reruns the visibility logic, even when the value is unchanged. That
        /// logic dereferences the layouts found in CreateView, so it must not be set before they
        /// are assigned.
        /// </summary>
        public bool IsInformAbsenceEnabled
        {
            get => _isInformAbsenceEnabled;
            set
            {
                _isInformAbsenceEnabled = value;
                HandleButtonsVisibilities();
            }
        }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay();
            View view;
            view = inflater.Inflate(Resource.Layout.fragment_calendar_activity_flight_crews_copy, null);

            AbscenceInformationLayout = view?.FindViewById<LinearLayout>(Resource.Id.layoutAbscenceInformation);
            AbscenceMessageLiteral = view?.FindViewById<TextView>(Resource.Id.textViewAbscenceMessageLiteral);
            AbscenceMessageLiteral.Text = AppResources.Calendar_Activity_Flight_Crew_Absent_Message_Literal;
            AbscenceButton = view?.FindViewById<MaterialButton>(Resource.Id.materialButtonAbscence);
            // The format string gets an empty string for its first placeholder, so the button
            // shows the resource text with nothing inserted there.
            AbscenceButton.Text = string.Format(AppResources.Calendar_Activity_Flight_Crew_InformAbsent, string.Empty);
            AcceptCancelLayout = view?.FindViewById<LinearLayout>(Resource.Id.layoutInformAbsenceSendInfo);
            LinearLayout acceptButtonLayout = view?.FindViewById<LinearLayout>(Resource.Id.layoutAcceptButton);
            AcceptButton = view?.FindViewById<MaterialButton>(Resource.Id.materialButtonAccept);
            CancelButton = view?.FindViewById<MaterialButton>(Resource.Id.materialButtonCancel);
            CancelButton.Text = AppResources.Cancel;

            // The as-cast requires the view model to be a FlightActivityCrewsViewModel here. Only
            // a captain keeps the accept button's layout visible.
            if (!(ViewModel as FlightActivityCrewsViewModel).IsUserCaptain)
            {
                acceptButtonLayout.Visibility = ViewStates.Gone;
            }

            var recyclerViewAdapter = new FlightActivityCrewsAdapter();

            var mvxRecyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.activityFlightCrewsRecyclerView);
            mvxRecyclerView.Adapter = recyclerViewAdapter;
            mvxRecyclerView.NestedScrollingEnabled = false;
            var bindingSet = this.CreateBindingSet<FlightActivityCrewsFragment, FlightActivityCrewsViewModel>();
            bindingSet.Bind(recyclerViewAdapter).For(v => v.ItemsSource).To(vm => vm.Crews);
            bindingSet.Bind(recyclerViewAdapter).For(v => v.CrewSelectedCommand).To(vm => vm.CrewSelectedCommand);
            // This binding drives the setter, so it is applied only after all the views above are
            // looked up; applied earlier, it would reach HandleButtonsVisibilities with null
            // layouts.
            bindingSet.Bind(this).For(v => v.IsInformAbsenceEnabled).To(vm => vm.IsInformModeEnabled);

            bindingSet.Bind(AbscenceButton).For(v => v.Command).To(vm => vm.EnableInformModeCommand);
            bindingSet.Bind(AcceptButton).For(v => v.Command).To(vm => vm.SendInformAbsenceCommand);
            // The accept button's label follows SendButtonText rather than a fixed resource
            // string.
            bindingSet.Bind(AcceptButton).For(v => v.Text).To(vm => vm.SendButtonText);
            bindingSet.Bind(CancelButton).For(v => v.Command).To(vm => vm.CancelInformAbsenceCommand);

            bindingSet.Apply();

            return view;
        }

        /// <summary>
        /// Visibility flips at once while alpha animates over 150 ms, so a control set to Gone
        /// disappears immediately whatever its fade. The null-conditional chain only skips the fade
        /// for a missing button; the direct Visibility assignments still need every control to be
        /// present.
        /// </summary>
        private void HandleButtonsVisibilities()
        {
            if (IsInformAbsenceEnabled)
            {
                AcceptCancelLayout.Visibility = ViewStates.Visible;
                AbscenceButton?.Animate()?.SetDuration(150)?.Alpha(0f);
                AcceptButton?.Animate()?.SetDuration(150)?.Alpha(1f);
                CancelButton?.Animate()?.SetDuration(150)?.Alpha(1f);
                AbscenceButton.Visibility = ViewStates.Gone;
                AbscenceInformationLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                // Leaving the mode: the absence button returns and fades back to full opacity,
                // while the message panel and the accept/cancel row are hidden.
                AbscenceButton.Visibility = ViewStates.Visible;
                AbscenceInformationLayout.Visibility = ViewStates.Gone;
                AcceptButton?.Animate()?.SetDuration(150)?.Alpha(0f);
                CancelButton?.Animate()?.SetDuration(150)?.Alpha(0f);
                AbscenceButton?.Animate()?.SetDuration(150)?.Alpha(1f);
                AcceptCancelLayout.Visibility = ViewStates.Gone;
            }
        }
    }
}
