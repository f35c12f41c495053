/*
 * Builds the screen for adding a crew member to a cabin crew improvement check. CreateView
 * inflates the layout, and FindViews stores each control in a property. SetStyles then gives the
 * flight summary box a rounded background, and SetTexts fills in the labels and hints. The flight
 * date, number and departure are then bound one-way from the view model's flight check model. The
 * crew id and check inputs are bound two-way to the crew model, and the add button runs the view
 * model's insert command.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using MvvmCross.Platforms.Android.Views;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts.Base;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.CabinCrewImprovementCheck
{
    public class CabinCrewImprovementCheckCrewDetailFragment : BaseFragment
    {
        #region Programmatic components

        /// <summary>
        /// Container for the flight summary rows; its only treatment in this code is the background
        /// that SetStyles replaces.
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
        public MaterialButton AddCrewButton { get; private set; }

        #endregion

        #region Lifecycle Methods 

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflated with no parent, so the view is not attached here; it is handed back to the
            // caller at the end of the method.
            var view = inflater.Inflate(Resource.Layout.fragment_newcheck_addcrew, null);
            // FindViews must run first, because SetStyles and SetTexts read the properties it
            // assigns and would throw a NullReferenceException on any still null.
            FindViews(view); SetStyles(); SetTexts();

            #region Bindings 

            var set = this.CreateBindingSet<CabinCrewImprovementCheckCrewDetailFragment, CabinCrewImprovementCheckCrewDetailViewModel>();
            
            #region Flight 

            // Binds through OperationDate.Value, and the converter renders it as two-digit day,
            // month and year separated by slashes.
            set.Bind(FlightDateValueText).For(v => v.Text).To(vm => vm.CabinCrewImprovementFlightCheckModel.OperationDate.Value)
                .WithConversion<DateTimeToStringFormatConverter>("dd/MM/yy");
            set.Bind(FlightNumberValueText).For(v => v.Text).To(vm => vm.CabinCrewImprovementFlightCheckModel.FlightNumberWithLegCode.Value);
            set.Bind(FlightDepartureValueText).For(v => v.Text).To(vm => vm.CabinCrewImprovementFlightCheckModel.Departure.Value);

            #endregion

            #region Crew

            // Two-way, so digits typed in the field flow back into the model's Id value that the
            // insert command works with.
            set.Bind(CrewIdInput).For(v=>v.Number).To(vm=>vm.CabinCrewImprovementCheckCrewModel.Id.Value).TwoWay();
            // Errors is bound two-way as well, so validation messages from the model show on the
            // field and changes made by the view go back to the model.
            set.Bind(CrewIdInput).For(v => v.Errors).To(vm => vm.CabinCrewImprovementCheckCrewModel.Id.Errors).TwoWay();
            set.Bind(CheckInput).For(v=>v.Text).To(vm=>vm.CabinCrewImprovementCheckCrewModel.Check.Value).TwoWay();
            set.Bind(CheckInput).For(v=>v.Errors).To(vm=>vm.CabinCrewImprovementCheckCrewModel.Check.Errors).TwoWay();
            set.Bind(AddCrewButton).For(v=>v.Command).To(vm=>vm.InsertCrewMemberCommand);

            #endregion

            // None of the bindings declared above take effect until Apply is called.
            set.Apply();

            #endregion

            return view;
        }

        protected override void FindViews(View view)
        {
            // Each lookup relies on the fragment_newcheck_addcrew layout containing a view with
            // this id and of this type.
            FlightLayout = view.FindViewById<ConstraintLayout>(Resource.Id.fragment_add_crew_flight_layout);
            FlightDateText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_date_text);
            FlightDateValueText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_date_text_value);
            FlightNumberText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_number_text);
            FlightNumberValueText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_number_text_value);
            FlightDepartureText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_departure_text);
            FlightDepartureValueText = view.FindViewById<TextView>(Resource.Id.fragment_add_crew_flight_departure_text_value);
            CrewIdInput = view.FindViewById<NumberMaterialTextField>(Resource.Id.fragment_add_crew_crew_id_input);
            CheckInput = view.FindViewById<MaterialEditText>(Resource.Id.fragment_add_crew_check_input);
            AddCrewButton = view.FindViewById<MaterialButton>(Resource.Id.fragment_add_crew_button_add_crew);
        }

        protected override void SetStyles()
        {
            // Builds a rectangle with a light grey fill and rounded corners.
            var drawable = new GradientDrawable();
            drawable.SetShape(ShapeType.Rectangle);
            drawable.SetColor(Color.ParseColor("#F3F3F3"));
            // The 5 dp radius is converted to pixels, so the corner looks the same size on screens
            // of different density.
            drawable.SetCornerRadius(5.DpToPixels());
            FlightLayout.Background = drawable;
        }

        protected override void SetTexts()
        {
            // Labels, hints and the button caption are set once from resources and are not bound
            // to the view model.
            FlightDateText.Text = AppResources.CabinAnnualRouteCheck_Date;
            FlightNumberText.Text = AppResources.CabinAnnualRouteCheck_Flight_Number;
            FlightDepartureText.Text = AppResources.CabinAnnualRouteCheck_Departure;
            CrewIdInput.Hint = AppResources.CabinAnnualRouteCheck_CrewID;
            CheckInput.Hint = AppResources.CabinAnnualRouteCheck_Check;
            AddCrewButton.Text = AppResources.CabinAnnualRouteCheck_Add_Crew;
        }

        #endregion
    }
}
