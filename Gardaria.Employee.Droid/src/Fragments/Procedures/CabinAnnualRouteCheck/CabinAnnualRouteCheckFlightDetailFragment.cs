/*
 * Builds the flight detail screen: it inflates the layout, finds each field, button and the crew
 * list, gives them their localized hints and labels, then ties them all to the flight detail view
 * model through a single MvvmCross binding set. Date, departure and flight number flow both ways
 * between view and model, and the departure field also receives its suggestion list from the
 * model. The crew list and its row selection pass through the adapter, while two commands drive
 * adding a crew member and starting the evaluation. None of the bindings act until Apply runs at
 * the end, so every Bind call has to come before it.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    /// <summary>
    /// Flight detail screen: date, departure airport and flight number of the flight, plus the crew
    /// members to evaluate before starting.
    /// </summary>
    public class CabinAnnualRouteCheckFlightDetailFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with no parent, so the view returned is the layout's own root, and it is
            // also what this method hands back to the fragment.
            View _ = inflater.Inflate(Resource.Layout.fragment_cabin_annual_route_check_flight_detail, null);

            // Lookups are not checked for null, so each one relies on its id being present in this
            // layout before a property is set on it.
            DatePickerMaterialField dayToEvaluateField = _.FindViewById<DatePickerMaterialField>(Resource.Id.CabinAnnualRouteCheckFlightDetailDateField);
            dayToEvaluateField.Hint = AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;

            AutoCompleteMaterialTextField departureField = _.FindViewById<AutoCompleteMaterialTextField>(Resource.Id.CabinAnnualRouteCheckFlightDetailDepartureField);
            departureField.Hint = AppResources.CabinAnnualRouteCheck_DepartureValue;
            // Suggestions are airport objects; this property name picks the IATA code shown in the
            // list.
            departureField.DisplayMemberPath = "IataCode";

            // This field's text is bound below as a single string to the model's flight number
            // value.
            var flightNumberField = _.FindViewById<TwoStepMaterialTextField>(Resource.Id.CabinAnnualRouteCheckFlightDetailFlightField);
            flightNumberField.Hint = AppResources.CabinAnnualRouteCheck_Flight_Number;

            var crewSelectionTextView = _.FindViewById<TextView>(Resource.Id.CabinAnnualRouteCheckFlightDetailCrewsLiteral);
            crewSelectionTextView.Text = AppResources.CabinAnnualRouteCheck_Select_Crew_Members;

            var crewsRecyclerView = _.FindViewById<MvvmCross.DroidX.RecyclerView.MvxRecyclerView>(Resource.Id.CabinAnnualRouteCheckFlightDetailCrewsRecViewID);
            // The adapter is created empty; its rows come only from the Crews binding further
            // down, so the list follows the view model.
            var crewsAdapter = new CabinAnnualRouteCheckCrewsAdapter();
            crewsRecyclerView.Adapter = crewsAdapter;

            var addCrewMemberButton = _.FindViewById<MaterialButtonWithLeftIcon>(Resource.Id.CabinAnnualRouteCheckFlightDetailAddCrewMemberButton);
            addCrewMemberButton.Text = AppResources.CabinAnnualRouteCheck_Add_Crew;

            // Only looked up here; both its command and its label are supplied by bindings rather
            // than set in code.
            var startEvaluationButton = _.FindViewById<MaterialButton>(Resource.Id.CabinAnnualRouteCheckFlightDetailStartEvaluationButton);

            var flightDetailBindingSet = this.CreateBindingSet<CabinAnnualRouteCheckFlightDetailFragment, CabinAnnualRouteCheckFlightDetailViewModel>();
            // Each field binds both the value, two-way, and its Errors, so validation messages
            // from the model show under the field.
            flightDetailBindingSet.Bind(dayToEvaluateField)
                .For(v => v.DateSelected)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.OperationDate.Value).TwoWay();
            flightDetailBindingSet.Bind(dayToEvaluateField)
                .For(v => v.Errors)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.OperationDate.Errors);

            flightDetailBindingSet.Bind(departureField)
                .For(v => v.Text)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.Departure.Value).TwoWay();
            flightDetailBindingSet.Bind(departureField)
                .For(v => v.Errors)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.Departure.Errors);
            // Bound one-way by default, so a new suggestion list from the view model refreshes the
            // dropdown, but the field never writes back to it.
            flightDetailBindingSet.Bind(departureField)
                .For(v => v.ItemsSource)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.AirportsSuggestions);

            flightDetailBindingSet.Bind(flightNumberField)
                .For(v => v.Text)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.FlightNumberWithLegCode.Value).TwoWay();
            flightDetailBindingSet.Bind(flightNumberField)
                .For(v => v.Errors)
                .To(vm => vm.CabinAnnualRouteCheckFlightModel.FlightNumberWithLegCode.Errors);

            // The crew prompt shows only when the view model reports crew data.
            flightDetailBindingSet.Bind(crewSelectionTextView)
                .For(v => v.BindVisible())
                .To(vm => vm.HasCrewData);

            // Binding ItemsSource, rather than passing items once, lets the list update whenever
            // the view model replaces or changes Crews.
            flightDetailBindingSet.Bind(crewsAdapter)
                .For(v => v.ItemsSource)
                .To(vm => vm.Crews);

            // The adapter raises this command when a crew row is tapped, so the view model tracks
            // the selection.
            flightDetailBindingSet.Bind(crewsAdapter)
                .For(v => v.SelectedCrewCommand)
                .To(vm => vm.SelectCrewMemberCommand);

            flightDetailBindingSet.Bind(addCrewMemberButton)
                .For(v => v.Command)
                .To(vm => vm.AddCrewMemberCommand);

            flightDetailBindingSet.Bind(startEvaluationButton)
                .For(v => v.Command)
                .To(vm => vm.StartEvaluationCommand);

            // The button text is bound rather than set here, so the view model can change the
            // label.
            flightDetailBindingSet.Bind(startEvaluationButton)
                .For(v => v.Text)
                .To(vm => vm.StartAppraisalText);

            // Registers every binding described above against the current view model; a binding
            // added to the set after this call would not be applied by it.
            flightDetailBindingSet.Apply();

            return _;
        }
    }
}
