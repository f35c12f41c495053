/*
 * Builds the calendar settings screen from its layout, captions its controls from localized
 * resources, and two-way binds each of three expandable sections (base, UTC, airport) to a
 * selection flag on CalendarSettingsViewModel, while the confirm button runs the view model's
 * confirm command. CreateView runs lookup, texts and bindings in that order, because the later
 * steps use the controls that FindViews assigns.
 */
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using FFImageLoading.Extensions;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Containers;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar
{
    public class CalendarSettingsFragment : BaseFragment
    {
        TextView InfoTextView { get; set; }
        TitleRightImageExpandStateSectionContainer BaseTimeSelector { get; set; }
        TitleRightImageExpandStateSectionContainer UniversalTimeSelector { get; set; }
        TitleRightImageExpandStateSectionContainer AirportTimeSelector { get; set; }
        MaterialButton ConfirmButton { get; set; }

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Passing null as the root returns the inflated tree without attaching it; attaching
            // is left to the fragment machinery.
            View view = inflater.Inflate(Resource.Layout.fragment_calendar_left_menu_settings, null);

            FindViews(view);
            SetTexts();
            CreateBindings();

            return view;
        }

        protected override void FindViews(View view)
        {
            // With ?. every control stays null when view is null, and SetTexts and CreateBindings
            // use them without checks, so a non-null view is a precondition.
            InfoTextView = view?.FindViewById<TextView>(Resource.Id.textviewMainMessage);
            BaseTimeSelector = view?.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.titleRightImageExpandContainer_base);
            UniversalTimeSelector = view?.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.titleRightImageExpandContainer_utc);
            AirportTimeSelector = view?.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.titleRightImageExpandContainer_airport);
            ConfirmButton = view?.FindViewById<MaterialButton>(Resource.Id.buttonConfirm);
        }

        protected override void SetTexts()
        {
            InfoTextView.Text = AppResources.CalendarSettings_Info;
            UniversalTimeSelector.Title = AppResources.CalendarSettings_Utc;
            BaseTimeSelector.Title = AppResources.CalendarSettings_Base;
            AirportTimeSelector.Title = AppResources.CalendarSettings_Airport;
            ConfirmButton.Text = AppResources.Confirm;
        }

        protected override void CreateBindings()
        {
            var set = this.CreateBindingSet<CalendarSettingsFragment, CalendarSettingsViewModel>();
            // TwoWay means that expanding or collapsing a section writes the flag back to the view
            // model, and a flag change in the view model expands or collapses the section.
            set.Bind(UniversalTimeSelector).For(v => v.IsExpanded).To(vm => vm.UtcSelected).TwoWay();
            set.Bind(BaseTimeSelector).For(v => v.IsExpanded).To(vm => vm.BaseSelected).TwoWay();
            set.Bind(AirportTimeSelector).For(v => v.IsExpanded).To(vm => vm.AirportSelected).TwoWay();
            // No For(...) is given, so the command goes to the button's default binding target.
            set.Bind(ConfirmButton).To(vm => vm.ConfirmCommand);

            // None of the bindings above take effect until Apply runs.
            set.Apply();
        }
    }
}
