/*
 * Shows the cabin annual route check start screen, with a date field for the day to evaluate, a
 * list of suggested flights, and a button for adding a flight. All behaviour comes from MvvmCross
 * bindings to CabinAnnualRouteCheckViewModel. Picking a date updates DateSelected in both
 * directions, tapping a flight runs NavigateToFlightDetailCommand, and the add button runs
 * AddNewFlightCommand. The main frame is only visible while HasData is true. After the bindings
 * are applied, the date layout gets a rounded white background.
 */
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.AutoComplete;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Procedures.CabinAnnualRouteCheck;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Essentials;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckFragment : BaseFragment
    {
        /// <summary>
        /// Kept as a field because ApplyCustomStyles reads it after CreateView has looked it up. It
        /// must be assigned before that method runs.
        /// </summary>
        private LinearLayout _datePickerLayout;
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay();
            View _ = inflater.Inflate(Resource.Layout.fragment_cabin_annual_route_check, null);

            _datePickerLayout = _.FindViewById<LinearLayout>(Resource.Id.CabinAnnualRouteCheckDateLayout);
            ConstraintLayout main_container = _.FindViewById<ConstraintLayout>(Resource.Id.CabinAnnualRouteCheckMainFrame);

            DatePickerMaterialField dayToEvaluateField = _.FindViewById<DatePickerMaterialField>(Resource.Id.CabinAnnualRouteCheckFragmentDate);
            dayToEvaluateField.Hint = AppResources.CabinAnnualRouteCheck_Day_To_Evaluate;

            TextView noFlightsLiteral = _.FindViewById<TextView>(Resource.Id.CabinAnnualRouteCheckNoFlights);
            noFlightsLiteral.Text = AppResources.CabinAnnualRouteCheck_No_Flights;

            var newFlightButton = _.FindViewById<SvgImageButton>(Resource.Id.CabinAnnualRouteCheckAddFlightButton);

            TextView flightSuggestionsLiteral = _.FindViewById<TextView>(Resource.Id.CabinAnnualRouteCheck_ListLiteral);
            flightSuggestionsLiteral.Text = AppResources.CabinAnnualRouteCheck_Flight_Suggestions;

            MvxRecyclerView flightsRecyclerView = _.FindViewById<MvxRecyclerView>(Resource.Id.CabinAnnualRouteCheckRecView);
            // The adapter is created here, not in the layout, so the binding set can bind its
            // ItemsSource and its SelectedFlightCommand.
            CabinAnnualRouteCheckAdapter cabinAnnualRouteCheckAdapter = new CabinAnnualRouteCheckAdapter();
            flightsRecyclerView.Adapter = cabinAnnualRouteCheckAdapter;

            var bindingSet = this.CreateBindingSet<CabinAnnualRouteCheckFragment, CabinAnnualRouteCheckViewModel>();

            bindingSet.Bind(cabinAnnualRouteCheckAdapter)
                .For(v => v.ItemsSource)
                .To(vm => vm.Flights);

            bindingSet.Bind(cabinAnnualRouteCheckAdapter)
                .For(v => v.SelectedFlightCommand)
                .To(vm => vm.NavigateToFlightDetailCommand);
            
            // The binding is two-way, so a date chosen in the field reaches the view model, and a
            // date set by the view model appears in the field.
            bindingSet.Bind(dayToEvaluateField)
                .For(v => v.DateSelected)
                .To(vm => vm.DateSelected).TwoWay();

            // The whole main frame is hidden while HasData is false. Its children, such as the
            // date field and the flight list, are hidden with it.
            bindingSet.Bind(main_container)
                .For(v => v.BindVisible())
                .To(vm => vm.HasData);

            // The click event is bound by name, so each tap on the add button runs
            // AddNewFlightCommand.
            bindingSet.Bind(newFlightButton)
                .For(nameof(SvgImageButton.Click))
                .To(vm => vm.AddNewFlightCommand);

            bindingSet.Apply();

            // Styling runs after the bindings are applied, and it only changes the date layout's
            // background.
            ApplyCustomStyles();
            
            return _;
        }

        private void ApplyCustomStyles()
        {
            var customStyles = new GradientDrawable();
            customStyles.SetShape(ShapeType.Rectangle);
            customStyles.SetColor(Color.White);
            // The radius is given as 5 dp and converted to pixels, so the corners look the same
            // size on screens of different density.
            customStyles.SetCornerRadius(5.DpToPixels());

            _datePickerLayout.Background = customStyles;
        }
    }
}
