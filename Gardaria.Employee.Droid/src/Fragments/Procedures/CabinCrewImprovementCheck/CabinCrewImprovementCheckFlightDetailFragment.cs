/*
 * Shows the flight detail form of a cabin crew improvement check. It holds an evaluation date, a
 * departure airport with suggestions, a flight number, a crew list and buttons to add crew and
 * start the evaluation. CreateView inflates the layout, then FindViews stores each control,
 * SetTexts fills hints and labels from AppResources, and CreateBindings ties the controls to
 * CabinCrewImprovementCheckFlightDetailViewModel. The order matters because the later steps
 * dereference the controls found in the first. Each of the three input fields binds its value
 * two-way and its validation errors one-way, so edits reach the view model's flight model and its
 * messages come back to the field.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using MvvmCross.DroidX.RecyclerView;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Work;
using FFImageLoading.Extensions;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckFlightDetailFragment : BaseFragment
    {
        #region Controls

        /// <summary>
        /// Date
        /// </summary>
        private DatePickerMaterialField EvaluationDatePicker { get; set; }

        /// <summary>
        /// Start Evaluation button
        /// </summary>
        private MaterialButton StartEvaluationButton { get; set; }

        /// <summary>
        /// Addcrew button
        /// </summary>
        private MaterialButtonWithLeftIcon AddCrewButton { get; set; }

        /// <summary>
        /// Crew members list
        /// </summary>
        private MvxRecyclerView CrewsList { get; set; }

        /// <summary>
        /// Select crew title
        /// </summary>
        private TextView CrewsSuggestionText { get; set; }

        /// <summary>
        /// Flight number
        /// </summary>
        private MaterialEditText FlightNumberInput { get; set; }

        /// <summary>
        /// Departure base
        /// </summary>
        private AutoCompleteMaterialTextField DepartureBaseInput { get; set; }

        #endregion


        #region Inherited methods

        /// <summary>
        /// Create the view and set the UI
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.CabinCrewImprovementCheckFlightDetailFragment, null);

            // Must run before SetTexts and CreateBindings, which both use the properties it
            // assigns; calling them first would dereference null controls.
            FindViews(view);

            SetTexts();

            CreateBindings();

            return view;
        }

        /// <summary>
        /// Find the controls on layout
        /// </summary>
        /// <param name="view"></param>
        protected override void FindViews(View view)
        {
            EvaluationDatePicker = view.FindViewById<DatePickerMaterialField>(Resource.Id.cabinEvaluationDateInput);
            DepartureBaseInput = view.FindViewById<AutoCompleteMaterialTextField>(Resource.Id.evaluationDepartureBaseInput);
            FlightNumberInput = view.FindViewById<MaterialEditText>(Resource.Id.cabinEvaluationFlightNumberInput);
            CrewsSuggestionText = view.FindViewById<TextView>(Resource.Id.cabinEvaluationCompleteFlightDataSuggestionText);
            CrewsList = view.FindViewById<MvxRecyclerView>(Resource.Id.cacEvaluationTripMembersList);
            AddCrewButton = view.FindViewById<MaterialButtonWithLeftIcon>(Resource.Id.cabinEvaluationAddCrewFlightButton);
            StartEvaluationButton = view.FindViewById<MaterialButton>(Resource.Id.cabinEvaluationStartEvaluationButton);
        }

        /// <summary>
        /// Set the texts on layout
        /// </summary>
        protected override void SetTexts()
        {
            EvaluationDatePicker.Hint = Notify.Resources.AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;
            DepartureBaseInput.Hint = Notify.Resources.AppResources.CabinAnnualRouteCheck_DepartureValue;
            FlightNumberInput.Hint = Notify.Resources.AppResources.CabinAnnualRouteCheck_Flight_Number;
            CrewsSuggestionText.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_Select_Crew_Members;
            AddCrewButton.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_Add_Crew;
        }

        protected override void CreateBindings()
        {
            // nameof yields only the last identifier, the string "IataCode", so the suggestion
            // list shows each airport by that property name and a rename of the property is caught
            // at compile time.
            DepartureBaseInput.DisplayMemberPath = nameof(WelsaLin.Domain.Common.ValueObject.Airport.IataCode);

            // The adapter is created and attached before the binding set is built, so the
            // ItemsSource and command bindings below target the same instance the list actually
            // uses.
            var adapter = new CabinCrewImprovementCheckCrewsAdapter();
            CrewsList.Adapter = adapter;

            var set = this.CreateBindingSet<CabinCrewImprovementCheckFlightDetailFragment, CabinCrewImprovementCheckFlightDetailViewModel>();
            // The date is bound through OperationDate.Value two-way, while OperationDate.Errors on
            // the next line flows only from view model to control; the departure and flight number
            // fields repeat this Value/Errors pairing.
            set.Bind(EvaluationDatePicker).For(v => v.DateSelected).To(vm => vm.CabinCrewImprovementCheckFlightModel.OperationDate.Value).TwoWay();
            set.Bind(EvaluationDatePicker).For(v => v.Errors).To(vm => vm.CabinCrewImprovementCheckFlightModel.OperationDate.Errors);
            set.Bind(DepartureBaseInput).For(v => v.Text).To(vm => vm.CabinCrewImprovementCheckFlightModel.Departure.Value).TwoWay();
            set.Bind(DepartureBaseInput).For(v => v.Errors).To(vm => vm.CabinCrewImprovementCheckFlightModel.Departure.Errors);
            // The suggestions shown while typing come from AirportsSuggestions on the flight
            // model, and are displayed by the member path set above.
            set.Bind(DepartureBaseInput).For(v => v.ItemsSource).To(vm => vm.CabinCrewImprovementCheckFlightModel.AirportsSuggestions);
            set.Bind(FlightNumberInput).For(v => v.Text).To(vm => vm.CabinCrewImprovementCheckFlightModel.FlightNumberWithLegCode.Value).TwoWay();
            set.Bind(FlightNumberInput).For(v => v.Errors).To(vm => vm.CabinCrewImprovementCheckFlightModel.FlightNumberWithLegCode.Errors);
            // The crew selection hint is visible only while HasCrewData is true.
            set.Bind(CrewsSuggestionText).For(v => v.BindVisible()).To(vm => vm.HasCrewData);
            // Crew rows come from Crews, and picking a row runs SelectCrewMemberCommand through
            // the adapter's command property.
            set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Crews);
            set.Bind(adapter).For(v => v.SelectedCrewCommand).To(vm => vm.SelectCrewMemberCommand);
            set.Bind(AddCrewButton).For(v => v.Command).To(vm => vm.AddCrewMemberCommand);
            set.Bind(StartEvaluationButton).For(v => v.Command).To(vm => vm.StartEvaluationCommand);
            // The start button's label is bound here rather than set in SetTexts, so it follows
            // StartAppraisalText whenever the view model changes it.
            set.Bind(StartEvaluationButton).For(v => v.Text).To(vm => vm.StartAppraisalText);
            // None of the bindings declared above take effect until Apply is called.
            set.Apply();
        }
        #endregion
    }

}
