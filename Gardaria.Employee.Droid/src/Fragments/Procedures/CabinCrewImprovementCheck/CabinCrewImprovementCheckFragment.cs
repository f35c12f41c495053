/*
 * Shows the entry screen of the cabin crew improvement check: a date picker, the list of flights
 * found for that date and a button to add a flight. CreateView calls AddLoadingOverlay(true),
 * inflates the layout, then runs FindViews, SetTexts, SetStyles and CreateBindings in that order,
 * since each later step uses the controls found first. The chosen date is written two-way to the
 * view model's DateSelected. The flights container follows HasData, and tapping a flight or the
 * add button runs the view model's NavigateToFlightDetailCommand or AddNewFlightCommand.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinCrewImprovementCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using FFImageLoading.Extensions;
using Android.Graphics.Drawables;
using MvvmCross.DroidX.RecyclerView;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckFragment : BaseFragment
    {
        #region Controls

        /// <summary>
        /// Datepicker layout
        /// </summary>
        private LinearLayout DatePickerLayout { get; set; }
        
        /// <summary>
        /// Flights layout
        /// </summary>
        private ConstraintLayout FlightsLayout { get; set; }

        /// <summary>
        /// Flight date
        /// </summary>
        private DatePickerMaterialField DatePicker { get; set; }

        /// <summary>
        /// Flights not found
        /// </summary>
        private TextView NoFlightsMessageText { get; set; }

        /// <summary>
        /// Add flight button
        /// </summary>
        private SvgImageButton AddFlightButton { get; set; }

        /// <summary>
        /// Select
        /// </summary>
        private TextView FlightSuggestionText { get; set; }

        /// <summary>
        /// Flights list
        /// </summary>
        private MvxRecyclerView FlightsList { get; set; }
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
            AddLoadingOverlay(true);

            var view = inflater.Inflate(Resource.Layout.CabinCrewImprovementCheckFragment, null);

            FindViews(view);

            SetTexts();

            // SetStyles relies on DatePickerLayout, so it must come after FindViews.
            SetStyles();

            CreateBindings();

            return view;
        }

        /// <summary>
        /// Find the controls on layout
        /// </summary>
        /// <param name="view"></param>
        protected override void FindViews(View view)
        {
            DatePickerLayout = view.FindViewById<LinearLayout>(Resource.Id.cabinEvaluationDatePickerLayout);
            FlightsLayout = view.FindViewById<ConstraintLayout>(Resource.Id.cacEvaluationFlightsLayout);
            DatePicker = view.FindViewById<DatePickerMaterialField>(Resource.Id.cabinEvaluationDatePicker);
            NoFlightsMessageText = view.FindViewById<TextView>(Resource.Id.cabinEvaluationNoFlightsFound);
            AddFlightButton = view.FindViewById<SvgImageButton>(Resource.Id.cabinEvaluationAddNewFlightButton);
            FlightSuggestionText = view.FindViewById<TextView>(Resource.Id.cacEvaluationFlightSuggestionsText);
            FlightsList = view.FindViewById<MvxRecyclerView>(Resource.Id.cacEvaluationFlightList);
        }

        /// <summary>
        /// Set the texts on layout
        /// </summary>
        protected override void SetTexts()
        {
            DatePicker.Hint = Notify.Resources.AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;
            NoFlightsMessageText.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_No_Flights;
            FlightSuggestionText.Text = Notify.Resources.AppResources.CabinAnnualRouteCheck_Flight_Suggestions;
        }

        /// <summary>
        /// Set the styles on layout
        /// </summary>
        protected override void SetStyles()
        {
            // Builds a white rectangle with rounded corners as the date picker's background.
            GradientDrawable shape = new GradientDrawable();
            shape.SetShape(ShapeType.Rectangle);
            shape.SetColor(Android.Graphics.Color.White);
            // The 5 is in dp and is converted to pixels so the corner keeps the same physical size
            // across screen densities; on a screen with density 3 it comes out as about 15 px.
            shape.SetCornerRadius(UnitsExtensions.DpToPixels(5));
            DatePickerLayout.Background = shape;
        }

        protected override void CreateBindings()
        {
            // The adapter is attached to the list before binding, so the bindings below reach the
            // instance the list displays.
            var adapter = new CabinCrewImprovementCheckAdapter();
            FlightsList.Adapter = adapter;

            var set = this.CreateBindingSet<CabinCrewImprovementCheckFragment, CabinCrewImprovementCheckViewModel>();
            // Flight rows come from Flights, and selecting one runs NavigateToFlightDetailCommand.
            set.Bind(adapter).For(v => v.ItemsSource).To(vm => vm.Flights);
            set.Bind(adapter).For(v => v.SelectedFlightCommand).To(vm => vm.NavigateToFlightDetailCommand);
            // Two-way, so a date picked by the user is written to the view model and a date set by
            // the view model is shown in the picker.
            set.Bind(DatePicker).For(v => v.DateSelected).To(vm => vm.DateSelected).TwoWay();
            // The whole flights container is shown only while HasData is true.
            // NoFlightsMessageText has no binding here, so this class never changes its
            // visibility.
            set.Bind(FlightsLayout).For(v => v.BindVisible()).To(vm => vm.HasData);
            // Bound by the event name "Click" rather than a command property, so each tap on
            // AddFlightButton executes AddNewFlightCommand.
            set.Bind(AddFlightButton).For("Click").To(vm => vm.AddNewFlightCommand);
            set.Apply();
        }
        #endregion

    }

}
