/*
 * Shows a flight's deferred items as a sectioned list, or an information panel in their place.
 * Both frames are bound to the view model's ShowInformationPanel with opposite meanings, so one
 * hides as the other shows. The adapter and the top decorator share one SectionCallback. The
 * adapter also receives the decorator and a navigation command from the view model.
 */
using System;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.Platforms.Android.Binding;
using Gardaria.Employee.Droid.CustomRecyclerViews.Adapters.Calendar.Activities;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Base;
using Gardaria.Employee.Droid.CustomRecyclerViews.Decorators.Calendar.Activities.Deferred;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.Activities;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.Helpers;

namespace Gardaria.Employee.Droid.Fragments.Calendar.Activities.Flight
{
    [Register("gardaria.employee.droid.fragments.calendar.activities.flight.FlightActivityDeferredsFragment")]
    public class FlightActivityDeferredsFragment : BaseFragment
    {
        public ConstraintLayout AvailableInformationFrame { get; private set; }
        public ConstraintLayout FlightsContainerFrame { get; private set; }
        public TextView InfoTextView { get; private set; }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay();
            View view;
            view = inflater.Inflate(Resource.Layout.fragment_calendar_activity_flight_deferreds, null);

            AvailableInformationFrame = view?.FindViewById<ConstraintLayout>(Resource.Id.deferredsAvailableInformationFrame);
            FlightsContainerFrame = view.FindViewById<ConstraintLayout>(Resource.Id.deferredsFlightsContainerFrame);
            InfoTextView = view.FindViewById<TextView>(Resource.Id.infoTextView);
            // Fills the panel text with today's UTC date and the next UTC day. Each is written in
            // the short date pattern ("d") of the current culture or its default. The text is set
            // once at creation and is not refreshed by any binding.
            InfoTextView.Text = string.Format(AppResources.Calendar_Activity_Deferreds_Information_Panel_Text, DateTime.UtcNow.ToString("d", CultureHelper.GetCurrentCultureOrDefault().DateTimeFormat), DateTime.UtcNow.Date.AddDays(1).ToString("d", CultureHelper.GetCurrentCultureOrDefault().DateTimeFormat));
            var sectionCallback = new SectionCallback<string>();
            var topItemDecorator = new DeferredFlightKeySectionItemDecorator(sectionCallback);
            var recyclerViewAdapter = new DeferredsAdapter(sectionCallback, topItemDecorator);

            var mvxRecyclerView = view?.FindViewById<MvxRecyclerView>(Resource.Id.deferrFlightsRecyclerView);
            mvxRecyclerView?.AddItemDecoration(topItemDecorator);
            mvxRecyclerView.Adapter = recyclerViewAdapter;
            mvxRecyclerView.NestedScrollingEnabled = false;
            // Binds against FlightActivityViewModel rather than a deferreds-specific view model.
            var bindingSet = this.CreateBindingSet<FlightActivityDeferredsFragment, FlightActivityViewModel>();
            // As with the Hil1 list, the items go through OriginalSource rather than ItemsSource.
            bindingSet.Bind(recyclerViewAdapter).For(v => v.OriginalSource).To(vm => vm.Deferreds);
            bindingSet.Bind(recyclerViewAdapter).For(v => v.NavigateToDeferredCommand).To(vm => vm.NavigateToDeferredCommand);
            // True shows the information frame and hides the flights frame; false shows the list
            // instead.
            bindingSet.Bind(AvailableInformationFrame).For(v => v.BindVisible()).To(vm => vm.ShowInformationPanel);
            bindingSet.Bind(FlightsContainerFrame).For(v => v.BindHidden()).To(vm => vm.ShowInformationPanel);
            bindingSet.Apply();

            return view;
        }
    }
}
