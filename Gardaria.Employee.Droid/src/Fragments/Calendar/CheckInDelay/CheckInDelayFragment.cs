/*
 * Builds the form for reporting a late check-in or an absence: it inflates the layout, sets
 * titles, hints and button text from resources, and binds everything to the CheckInDelay model of
 * CheckInDelayViewModel. The two expandable sections bind two-way to IsDelaySelected and
 * IsAbsenceSelected, so opening or closing a section writes the choice back to the model. Each
 * input binds its value two-way and its Errors one-way, so the view model's validation messages
 * appear on the fields. The confirm button runs ConfirmCommand.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.Containers;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.Calendar.CheckInDelay;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Calendar.CheckInDelay
{
    using Calendar = Gardaria.Employee.Droid.Resource.Id;

    public class CheckInDelayFragment : BaseFragment
    {
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout._Module_Calendar_CheckInDelay, null);

            AddLoadingOverlay(true);                      

            var reportTimeDelaySection = view?.FindViewById<TitleRightImageExpandStateSectionContainer>(Calendar.ReportDelayTimeSectionContainer);
            var reportAbsenceSection = view?.FindViewById<TitleRightImageExpandStateSectionContainer>(Calendar.ReportAbsenceSectionContainer);

            var reasonDelayEditTextField = view?.FindViewById<MultiLineMaterialTextField>(Calendar.ReasonDelayEditTextField);
            var delayTimeField = view?.FindViewById<WheelMaterialPicker>(Calendar.DelayTimeTextField);
            var reasonAbsenceEditTextField = view?.FindViewById<MultiLineMaterialTextField>(Calendar.ReasonAbsenceEditTextField);

            var summaryLabel = view?.FindViewById<TextView>(Calendar.SummaryLabel);

            var confirmButton = view?.FindViewById<MaterialButton>(Calendar.ConfirmButton);
            // Titles, hints and button text are assigned once in code because none of them depends
            // on view model state.
            confirmButton.Text = AppResources.Confirm;

            summaryLabel.Text = AppResources.CheckIn_Delay_Summary_Info;

            reportTimeDelaySection.Title = AppResources.CheckIn_Delay_DelaySection_Title;

            delayTimeField.Hint = AppResources.CheckIn_Delay_DelaySection_DelayTime_Placeholder;
            reasonDelayEditTextField.Hint = AppResources.CheckIn_Delay_DelaySection_ReasonDelay_Placeholder;

            reportAbsenceSection.Title = AppResources.CheckIn_Delay_AbsenceSection_Title;

            reasonAbsenceEditTextField.Hint = AppResources.CheckIn_Delay_AbsenceSection_ReasonAbsence_Placeholder;

            var set = this.CreateBindingSet<CheckInDelayFragment, CheckInDelayViewModel>();

            // TwoWay: expanding a section sets its model flag, and a change to the flag in the
            // model expands or collapses the section. Whether the two flags exclude each other is
            // left to the model.
            set.Bind(reportTimeDelaySection)
                .For(v => v.IsExpanded)
                .To(vm => vm.CheckInDelay.IsDelaySelected)
                .TwoWay();

            set.Bind(reportAbsenceSection)
                .For(v => v.IsExpanded)
                .To(vm => vm.CheckInDelay.IsAbsenceSelected)
                .TwoWay();

            // Errors flow only from model to view, so the field shows validation messages but
            // never edits them.
            set.Bind(reasonDelayEditTextField)
                .For(v => v.Errors)
                .To(vm => vm.CheckInDelay.ReasonDelay.Errors);

            // The wheel's options come from TimeItemSource, and the chosen entry is written
            // two-way to EstimatedArrivalTime.Value.
            set.Bind(delayTimeField)
                .For(v => v.ItemsSource)
                .To(vm => vm.CheckInDelay.TimeItemSource);

            set.Bind(delayTimeField)
                .For(v => v.SelectedItem)
                .To(vm => vm.CheckInDelay.EstimatedArrivalTime.Value)
                .TwoWay();

            set.Bind(delayTimeField)
                .For(v => v.Errors)
                .To(vm => vm.CheckInDelay.EstimatedArrivalTime.Errors);

            set.Bind(reasonDelayEditTextField)
                .For(v => v.Text)
                .To(vm => vm.CheckInDelay.ReasonDelay.Value)
                .TwoWay();

            set.Bind(reasonAbsenceEditTextField)
                .For(v => v.Errors)
                .To(vm => vm.CheckInDelay.ReasonAbsence.Errors);

            set.Bind(reasonAbsenceEditTextField)
                .For(v => v.Text)
                .To(vm => vm.CheckInDelay.ReasonAbsence.Value)
                .TwoWay();

            // No For is given, so the binding uses the default target that MvvmCross has for
            // MaterialButton.
            set.Bind(confirmButton)
                .To(vm => vm.ConfirmCommand);

            set.Apply();

            return view;
        }
    }
}
