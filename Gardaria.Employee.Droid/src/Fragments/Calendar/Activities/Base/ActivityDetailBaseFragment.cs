/*
 * Abstract base fragment for activity detail screens. The sealed CreateView forwards to
 * CreateDetailView, and subclasses call the protected overload with their layout id. That overload
 * inflates the layout, works out a timezone label, fills the begin and end captions, and sets up
 * the planning list with a date-keyed section decorator. It then binds the begin and end values to
 * the view model's Begin and End. The service-type text views and PlanningAdapter are left in
 * protected fields so the subclass can fill and bind them.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using System;
using WelsaLin.CrossCutting.Extensions;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Settings;

using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities.Base;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Base
{
  public abstract class ActivityDetailBaseFragment<TViewModel> : BaseFragment where TViewModel : CalendarActivityViewModel
  {
    protected TextView ServiceTypeLiteralTextView;
    protected TextView ServiceTypeValueTextView;
    protected PlanningAdapter PlanningAdapter;
    /// <summary>
    /// Timezone text appended after every shown time. It is computed once per view creation and
    /// baked into the binding format strings, so a later change to CalendarSettings.TimeZone only
    /// shows after the view is recreated.
    /// </summary>
    private string _timezone;

    protected abstract View CreateDetailView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState);

    public sealed override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
      return CreateDetailView(inflater, container, savedInstanceState);
    }

    protected View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState, int viewId)
    {
      View view = inflater.Inflate(viewId, null);
      // Non-flight activities never show local time: if settings ask for local time, they are
      // labelled with UTC's description. Flight activities, and every other setting, use the
      // configured zone's description. For example, a non-flight activity with LocalTime gets the
      // Utc description, while a FlightActivity with LocalTime keeps the LocalTime description.
      if (!((ViewModel as CalendarActivityViewModel).Activity is FlightActivity) && CalendarSettings.TimeZone == CalendarTimeZone.LocalTime)
      {
        _timezone = CalendarTimeZone.Utc.GetDescription();
      }
      else
      {
        _timezone = CalendarSettings.TimeZone.GetDescription();
      }

      // These two views are only looked up here; the subclass sets the caption and binds the value
      // (FlightActivityGeneralFragment uses the route label and the activity title).
      ServiceTypeLiteralTextView = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_service_type);
      ServiceTypeValueTextView = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_service_type_value);

      TextView TextViewBeginningLabel = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_beginning_label);
      TextViewBeginningLabel.Text = AppResources.Calendar_Activity_Common_Page_BeginLabel;

      TextView TextViewEndLabel = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_end_label);
      TextViewEndLabel.Text = AppResources.Calendar_Activity_Common_Page_EndLabel;

      TextView beginTextView = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_beginning_value);
      TextView endTextView = view.FindViewById<TextView>(Resource.Id.textview_fragment_activity_detail_end_value);

      // The DateTime-keyed callback is shared by the decorator and the adapter, and the adapter
      // also receives the decorator.
      SectionCallback<DateTime> sectionCallback = new SectionCallback<DateTime>();
      ActivityPlanningKeySectionItemDecorator itemDecoration = new ActivityPlanningKeySectionItemDecorator(sectionCallback);

      PlanningAdapter = new PlanningAdapter(sectionCallback, itemDecoration);
      MvxRecyclerView RecyclerViewTable = view.FindViewById<MvxRecyclerView>(Resource.Id.recyclerview_fragment_activity_detail_planning);

      // Turns off nested scrolling for the planning list, so it does not dispatch nested scroll
      // events to an enclosing scrolling parent.
      RecyclerViewTable.NestedScrollingEnabled = false;
      RecyclerViewTable.Adapter = PlanningAdapter;

      MvxFluentBindingDescriptionSet<ActivityDetailBaseFragment<TViewModel>, CalendarActivityViewModel> set = this.CreateBindingSet<ActivityDetailBaseFragment<TViewModel>, CalendarActivityViewModel>();

      // The converter parameter is a .NET custom date pattern with a literal 'h' and the timezone
      // text appended, so 14:30 on 5 March 2024 appears as "05/03/2024 14:30 h" followed by the
      // timezone description.
      _ = set.Bind(endTextView).For(v => v.Text)
          .To(vm => vm.End)
          .WithConversion(new DateTimeToStringFormatConverter(), $"dd/MM/yyyy HH:mm 'h' {_timezone}");

      _ = set.Bind(beginTextView).For(v => v.Text)
        .To(vm => vm.Begin)
        .WithConversion(new DateTimeToStringFormatConverter(), $"dd/MM/yyyy HH:mm 'h' {_timezone}");

      // Both bindings are added before Apply, which activates them together.
      set.Apply();

      return view;
    }

  }
}
