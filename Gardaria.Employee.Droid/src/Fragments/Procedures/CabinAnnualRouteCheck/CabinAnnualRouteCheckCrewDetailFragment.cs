/*
 * Builds the Android screen for adding one crew member to a cabin annual route check. CreateView
 * inflates the layout and has FindViews fill the view properties. SetStyles and SetTexts then read
 * those properties, so FindViews has to run first. Last, MvvmCross bindings connect the views to
 * the view model. The flight summary is shown read-only, while the crew id, check text and rank
 * stay in sync both ways with the crew model, along with their validation errors.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Controls.Selectors.RadioButton;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckCrewDetailFragment : BaseFragment
    {
        /// <summary>
        /// Each view property is set only in FindViews, so it stays null until CreateView has run.
        /// </summary>
        public ConstraintLayout FlightLayout { get; private set; }
        public TextView FlightDateText { get; private set; }
        public TextView FlightDateValueText { get; private set; }
        public TextView FlightNumberText { get; private set; }
        public TextView FlightNumberValueText { get; private set; }
        public TextView FlightDepartureText { get; private set; }
        public TextView FlightDepartureValueText { get; private set; }
        public NumberMaterialTextField CrewIdInput { get; private set; }
        public MaterialEditText CheckInput { get; private set; }
        public RadioButtonSelector RankSelector { get; private set; }
        public MaterialButton AddCrewButton { get; private set; }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // With a null parent, the layout params declared on the layout's root element are
            // ignored, and the view is not attached to the container here.
            View view = inflater.Inflate(Resource.Layout.cell_cabin_annual_route_check_cabin_crew_detail, null);
            FindViews(view);
            SetStyles();
            SetTexts();

            // The bindings added to this set take effect only once Apply is called at the end of
            // the method.
            var set = this.CreateBindingSet<CabinAnnualRouteCheckCrewDetailFragment, CabinAnnualRouteCheckCrewDetailViewModel>();
            // The converter gets the format string as its parameter and shows the operation date
            // as a two-digit day, month and year separated by slashes.
            set.Bind(FlightDateValueText).For(v => v.Text).To(vm => vm.CabinAnnualRouteCheckModel.OperationDate.Value).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yy");
            set.Bind(FlightNumberValueText).For(v => v.Text).To(vm => vm.CabinAnnualRouteCheckModel.FlightNumberWithLegCode.Value);
            set.Bind(FlightDepartureValueText).For(v => v.Text).To(vm => vm.CabinAnnualRouteCheckModel.Departure.Value);

            // Two-way binding writes the number typed into the field back to Id.Value, and it
            // redisplays the field when the model value changes.
            set.Bind(CrewIdInput).For(v => v.Number).To(vm => vm.CabinAnnualRouteCheckCrewModel.Id.Value).TwoWay();
            // Binding the error list both ways lets validation messages set on the model appear on
            // the field, and lets the field's error list flow back to the model.
            set.Bind(CrewIdInput).For(v => v.Errors).To(vm => vm.CabinAnnualRouteCheckCrewModel.Id.Errors).TwoWay();
            set.Bind(CheckInput).For(v => v.Text).To(vm => vm.CabinAnnualRouteCheckCrewModel.Check.Value).TwoWay();
            set.Bind(CheckInput).For(v => v.Errors).To(vm => vm.CabinAnnualRouteCheckCrewModel.Check.Errors).TwoWay();
            // One-way binding: the radio options come from RankCodeSuggestions, and the chosen
            // item is bound separately below to RankCode.Value.
            set.Bind(RankSelector).For(v => v.ItemsSource).To(vm => vm.RankCodeSuggestions);
            set.Bind(RankSelector).For(v => v.Errors).To(vm => vm.CabinAnnualRouteCheckCrewModel.RankCode.Errors).TwoWay();
            set.Bind(RankSelector).For(v => v.SelectedItem).To(vm => vm.CabinAnnualRouteCheckCrewModel.RankCode.Value).TwoWay();

            // Tapping the button runs the view model's InsertCrewMemberCommand, so the button
            // itself holds no insert logic.
            set.Bind(AddCrewButton).For(v => v.Command).To(vm => vm.InsertCrewMemberCommand);
            set.Apply();

            return view;
        }

        /// <summary>
        /// Each id must exist in the inflated layout. FindViewById returns null for a missing id,
        /// and SetStyles, SetTexts and the bindings use these properties directly.
        /// </summary>
        protected override void FindViews(View view)
        {
            FlightLayout = view.FindViewById<ConstraintLayout>(Resource.Id.cabin_annual_route_check_flight_layout);
            FlightDateText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_operation_date_text);
            FlightDateValueText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_operation_date_value_text);
            FlightNumberText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_flight_number_text);
            FlightNumberValueText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_flight_number_value_text);
            FlightDepartureText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_departure_text);
            FlightDepartureValueText = view.FindViewById<TextView>(Resource.Id.cabin_annual_route_check_departure_value_text);

            CrewIdInput = view.FindViewById<NumberMaterialTextField>(Resource.Id.cabin_annual_route_check_crew_id_input);
            CheckInput = view.FindViewById<MaterialEditText>(Resource.Id.cabin_annual_route_check_check_input);
            RankSelector = view.FindViewById<RadioButtonSelector>(Resource.Id.cabin_annual_route_check_rank_selector);

            AddCrewButton = view.FindViewById<MaterialButton>(Resource.Id.cabin_annual_route_check_add_crew_button);
        }

        protected override void SetStyles()
        {
            // The flight summary background is built in code as a light grey rectangle with
            // rounded corners.
            GradientDrawable flightLayoutDrawable = new GradientDrawable();
            flightLayoutDrawable.SetShape(ShapeType.Rectangle);
            flightLayoutDrawable.SetColor(Color.ParseColor("#F3F3F3"));
            // The radius is given in dp and converted for screen density, so on a screen with
            // density 2 it becomes 10 pixels.
            flightLayoutDrawable.SetCornerRadius(5.DpToPixels());

            FlightLayout.Background = flightLayoutDrawable;
        }

        /// <summary>
        /// Labels and hints come from AppResources, so the text follows the app's localized
        /// resources rather than the layout XML.
        /// </summary>
        protected override void SetTexts()
        {
            FlightDateText.Text = AppResources.CabinAnnualRouteCheck_Date;
            FlightNumberText.Text = AppResources.CabinAnnualRouteCheck_Flight_Number;
            FlightDepartureText.Text = AppResources.CabinAnnualRouteCheck_Departure;

            // The input fields and the rank selector get hints, not fixed text, because their
            // values come from the bindings.
            CrewIdInput.Hint = AppResources.CabinAnnualRouteCheck_CrewID;
            CheckInput.Hint = AppResources.CabinAnnualRouteCheck_Check;
            RankSelector.Hint = AppResources.CabinAnnualRouteCheck_Rank;

            AddCrewButton.Text = AppResources.CabinAnnualRouteCheck_Add_Crew;
        }
    }
}
