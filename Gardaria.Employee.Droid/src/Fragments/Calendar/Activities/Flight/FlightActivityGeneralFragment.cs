/*
 * General tab of a flight activity. It reuses ActivityDetailBaseFragment's detail setup (begin and
 * end times, planning list, service-type views) and adds flight hour figures and a call-me-please
 * button. CreateDetailView calls the base overload with this tab's layout first, because that call
 * creates PlanningAdapter and the service-type views used afterwards. It then looks up its own
 * views, sets fixed texts, and binds the hour views to the activity's preformatted strings. Last,
 * it binds the planning adapter and the button's visibility and command.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
  public class FlightActivityGeneralFragment : ActivityDetailBaseFragment<FlightActivityViewModel>
  {
    private ConstraintLayout HoursLayout { get; set; }

    private TextView BlockTimeValue { get; set; }

    private TextView MarginValue { get; set; }

    private TextView DutyPeriodValue { get; set; }

    private TextView FlightDutyPeriodValue { get; set; }

    private TextView FlightDutyPeriodMaxValue { get; set; }

    private MaterialButton CallMePleaseButton { get; set; }

    protected override View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      // Must run first: it assigns ServiceTypeLiteralTextView, ServiceTypeValueTextView and
      // PlanningAdapter, which SetTexts and the bindings below dereference.
      View view = CreateView(inflater, container, savedInstanceState, Resource.Layout.fragment_activity_flight_general);

      FindViews(view);
      // Runs after FindViews because it sets CallMePleaseButton's text.
      SetTexts();
      // A binding set separate from the one the base overload applied, typed to
      // FlightActivityViewModel so flight-only members can be reached.
      MvxFluentBindingDescriptionSet<FlightActivityGeneralFragment, FlightActivityViewModel> set = this.CreateBindingSet<FlightActivityGeneralFragment, FlightActivityViewModel>();

      // The value view shows the activity title, which SetTexts captions with the route label.
      set.Bind(ServiceTypeValueTextView).For(v => v.Text).To(vm => vm.Activity.Title);
      // The Formatted* properties are shown as they are, with no converter.
      set.Bind(BlockTimeValue).For(v => v.Text).To(vm => vm.Activity.FormattedBlockTime);
      set.Bind(MarginValue).For(v => v.Text).To(vm => vm.Activity.FormattedMargin);
      set.Bind(DutyPeriodValue).For(v => v.Text).To(vm => vm.Activity.FormattedDutyPeriod);
      set.Bind(FlightDutyPeriodValue).For(v => v.Text).To(vm => vm.Activity.FormattedFlightDutyPeriod);
      set.Bind(FlightDutyPeriodMaxValue).For(v => v.Text).To(vm => vm.Activity.FormattedFlightDutyPeriodMaximum);
      // The adapter receives both the planning entries and the activity they belong to.
      set.Bind(PlanningAdapter).For(v => v.OriginalSource).To(vm => vm.Planifications);
      set.Bind(PlanningAdapter).For(v => v.Activity).To(vm => vm.Activity);
      // The button is shown or hidden according to ShowCallMePlease.
      set.Bind(CallMePleaseButton).For(v => v.BindVisible()).To(vm => vm.ShowCallMePlease);
      set.Bind(CallMePleaseButton).For(v => v.Command).To(vm => vm.CallMePleaseCommand);

      set.Apply();

      return view;
    }

    /// <summary>
    /// Called from CreateDetailView after the base layout has been inflated, so every id is looked
    /// up in this tab's layout.
    /// </summary>
    protected override void FindViews(View view)
    {
      BlockTimeValue = view.FindViewById<TextView>(Resource.Id.value_fragment_activity_flight_general_block_time);
      MarginValue = view.FindViewById<TextView>(Resource.Id.value_fragment_activity_flight_general_margin);
      DutyPeriodValue = view.FindViewById<TextView>(Resource.Id.value_fragment_activity_flight_general_duty_period);
      FlightDutyPeriodValue = view.FindViewById<TextView>(Resource.Id.value_fragment_activity_flight_general_flight_duty_period);
      FlightDutyPeriodMaxValue = view.FindViewById<TextView>(Resource.Id.value_fragment_activity_flight_general_flight_duty_period_max);
      HoursLayout = view.FindViewById<ConstraintLayout>(Resource.Id.fragment_activity_flight_general_hours_layout);
      CallMePleaseButton = view.FindViewById<MaterialButton>(Resource.Id.button_fragment_activity_flight_general_call_me_please);
    }

    protected override void SetTexts()
    {
      // The service-type caption is replaced with the route label on this tab.
      ServiceTypeLiteralTextView.Text = AppResources.Calendar_Activity_Flight_Page_RouteLabel;
      CallMePleaseButton.Text = AppResources.Calendar_Activity_Flight_Page_CallMePlease;
    }
  }
}
