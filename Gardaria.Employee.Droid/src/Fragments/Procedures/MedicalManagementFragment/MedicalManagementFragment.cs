/*
 * Builds the medical-management screen and wires it to MedicalManagementViewModel through
 * MvvmCross bindings. CreateView inflates the layout, finds every view, fills in localized text,
 * and then applies one binding set. Values flow from the view model into the Configuration, Days
 * and JobStartDay setters. Those setters format labels and decide which sections and buttons are
 * shown. Buttons, images and the information layout send taps back as commands, and the three
 * expandable sections sync their expanded state both ways. The views must be looked up before the
 * set is applied, because applying it runs the setters, and the setters write straight into those
 * views.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.Images;
using Gardaria.Employee.Droid.Extensions;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using WelsaLin.Domain.MedicalManagement.ValueObject;
using Context = Android.Content.Context;
using Object = Java.Lang.Object;
using Gardaria.Employee.Droid.Controls.Containers;
using Android.Views.InputMethods;
using Xamarin.Essentials;
using Color = Android.Graphics.Color;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting;

namespace Gardaria.Employee.Droid.Fragments.Procedures.MedicalManagementFragment
{
    /// <summary>
    /// The view properties are filled in CreateView and then serve as binding targets. The setters
    /// below depend on them being assigned first.
    /// </summary>
    public class MedicalManagementFragment : BaseFragment
    {
        #region Properties

        /// <summary>
        /// Not a button, so a tap only reaches the view model through the BindClick binding to
        /// ShowCommonDiseaseImageCommand.
        /// </summary>
        public LinearLayout InformationSection { get; set; }
        public TextView InformationText { get; set; }

        //Modify medical leave
        public TitleRightImageExpandStateSectionContainer ActiveMedicalLeaveSection { get; set; }
        public TextView BeginMedicalLeaveLabel { get; set; }
        public TextView BeginMedicalLeaveValue { get; set; }
        public TextView EndMedicalLeaveLabel { get; set; }
        public TextView EndMedicalLeaveValue { get; set; }
        public TextView DaysMedicalLeave { get; set; }
        public TextView JobStartMedicalLeave { get; set; }
        public MaterialButton DischargeMedicalLeaveButton { get; set; }
        public MaterialButton ExtendMedicalLeaveButton { get; set; }
        /// <summary>
        /// Stays null until the binding supplies MedicalLeave.StartJobDateTime.
        /// </summary>
        DateTime? _jobStartDay = null;
        /// <summary>
        /// Bound one-way from the view model. The label is rewritten only when a date is present,
        /// so setting null keeps whatever text was shown before. The date is formatted as a
        /// two-digit day and month and a four-digit year, separated by slashes.
        /// </summary>
        public DateTime? JobStartDay
        {
            get => _jobStartDay;
            set
            {
                _jobStartDay = value;
                if (_jobStartDay.HasValue)
                {
                    JobStartMedicalLeave.Text = string.Format(AppResources.MedicalLeave_SecondLabel, _jobStartDay.Value.ToString("dd/MM/yyyy"));
                }
            }
        }
        int _days;
        /// <summary>
        /// The singular resource is used only when the value is exactly 1. Any other count,
        /// including 0 or a negative number, goes to the plural resource. For example, 1 gives the
        /// singular text and 0 or 3 give the plural text.
        /// </summary>
        public int Days
        {
            get => _days;
            set
            {
                _days = value;
                if (_days == 1)
                {
                    DaysMedicalLeave.Text = string.Format(AppResources.MedicalLeave_FirstLabel_Singular, _days);
                }
                else
                {
                    DaysMedicalLeave.Text = string.Format(AppResources.MedicalLeave_FirstLabel_Plural, _days);
                }
            }
        }
        MedicalConfiguration _configuration = null;
        /// <summary>
        /// The value is stored before anything else so the helper methods can read it through the
        /// property. A null value returns early, leaving the end-date label and all visibilities as
        /// they were.
        /// </summary>
        public MedicalConfiguration Configuration
        {
            get => _configuration;
            set
            {
                _configuration = value;

                if (_configuration is null) return;
                // The null-conditional gives a null bool? when there is no active leave, and
                // AsNotNullValue turns that result into the bool that chooses between the final
                // and provisional end-date wording.
                EndMedicalLeaveLabel.Text = (_configuration.MedicalLeave?.IsDischarged).AsNotNullValue()
                    ? AppResources.MedicalLeave_EndDate
                    : AppResources.MedicalLeave_EndDate_Provisional;

                // Section visibility is set first. The button rules then apply only inside the
                // active-leave section.
                SectionsVisibilities();
                SetActiveMedicalLeaveVisibilities();
            }
        }

        /// <summary>
        /// Only runs when a leave exists. Without one, the buttons keep their previous state, but
        /// their section is already hidden by SectionsVisibilities.
        /// </summary>
        void SetActiveMedicalLeaveVisibilities()
        {
            if (Configuration.MedicalLeave is not null)
            {
                //Visibilities
                DischargeMedicalLeaveButton.Visibility = Configuration.MedicalLeave.IsDischarged ? ViewStates.Gone : ViewStates.Visible;

                // Extend is hidden only when the leave is discharged and the country has no
                // auto-discharge. For example, discharged with AutoDischarge true stays visible,
                // while discharged with AutoDischarge false is hidden.
                ExtendMedicalLeaveButton.Visibility = !Configuration.CountryConfiguration.AutoDischarge && Configuration.MedicalLeave.IsDischarged
                                                            ? ViewStates.Gone : ViewStates.Visible;
            }
        }

        /// <summary>
        /// Whether a leave exists decides which section shows: the notify section when there is
        /// none, the modify section when there is one, never both. The work-accident section uses
        /// Invisible rather than Gone, so it still takes up its layout space when hidden.
        /// </summary>
        void SectionsVisibilities()
        {
            MedicalLeaveSection.Visibility = Configuration.MedicalLeave is not null ? ViewStates.Gone : ViewStates.Visible;
            ActiveMedicalLeaveSection.Visibility = Configuration.MedicalLeave is not null ? ViewStates.Visible : ViewStates.Gone;
            WorkAccidentSection.Visibility = !Configuration.CountryConfiguration.ReportWorkAccident ? ViewStates.Invisible : ViewStates.Visible;
        }

        //Notify medical leave
        public TitleRightImageExpandStateSectionContainer MedicalLeaveSection { get; set; }
        public MaterialButton CrewControlSpainButton { get; set; }
        public MaterialButton CrewControlFranceButton { get; set; }
        public MaterialButton CrewControlItalyButton { get; set; }
        public MaterialButton MedicalLeaveButton { get; set; }

        //Work accident
        public TitleRightImageExpandStateSectionContainer WorkAccidentSection { get; set; }
        public TextView PRLLabel { get; set; }
        /// <summary>
        /// The help images have no text. Their taps go to the Show…ImageCommand bindings.
        /// </summary>
        public SvgImageView LaboralHelpImage { get; set; }
        public MaterialButton PRLButton { get; set; }
        public TextView MutuaLabel { get; set; }
        public SvgImageView OutsideWorkingHoursImage { get; set; }
        public MaterialButton MutuaButton { get; set; }
        public TextView RequestAssistanceLabel { get; set; }
        public MaterialButton SpainButton { get; set; }
        public MaterialButton FranceButton { get; set; }
        public MaterialButton ItalyButton { get; set; }
        #endregion

        #region CreateView

        /// <summary>
        /// Every view is found and labelled before the binding set is created, so the setters
        /// triggered by Apply never see unassigned views.
        /// </summary>
        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inflating without a parent means the root element's layout_ attributes are not
            // applied against the container.
            var root = inflater.Inflate(Resource.Layout.fragment_medical_management, null);
            AddLoadingOverlay(false);

            InformationSection = root.FindViewById<LinearLayout>(Resource.Id.information_section);
            InformationText = root.FindViewById<TextView>(Resource.Id.information_text);
            InformationText.Text = AppResources.MedicalManagement_InfoText;

            ActiveMedicalLeaveSection = root.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.active_section_container);
            ActiveMedicalLeaveSection.Title = AppResources.MedicalManagement_ModifyMedicalLeave;
            BeginMedicalLeaveLabel = root.FindViewById<TextView>(Resource.Id.begin_medical_leave_label);
            BeginMedicalLeaveLabel.Text = AppResources.MedicalLeave_BeginDate;
            BeginMedicalLeaveValue = root.FindViewById<TextView>(Resource.Id.begin_medical_leave_value);
            EndMedicalLeaveLabel = root.FindViewById<TextView>(Resource.Id.end_medical_leave_label);
            EndMedicalLeaveValue = root.FindViewById<TextView>(Resource.Id.end_medical_leave_value);
            DaysMedicalLeave = root.FindViewById<TextView>(Resource.Id.days_medical_leave);
            JobStartMedicalLeave = root.FindViewById<TextView>(Resource.Id.job_start_medical_leave);
            DischargeMedicalLeaveButton = root.FindViewById<MaterialButton>(Resource.Id.modify_active_cell_leave_discharge_button);
            DischargeMedicalLeaveButton.Text = AppResources.MedicalManagement_NotifyDischarge;
            ExtendMedicalLeaveButton = root.FindViewById<MaterialButton>(Resource.Id.modify_active_cell_leave_extend_button);
            ExtendMedicalLeaveButton.Text = AppResources.MedicalManagement_NotifyUpdate;

            MedicalLeaveSection = root.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.medical_leave_section_container);
            MedicalLeaveSection.Title = AppResources.MedicalManagement_MedicalLeave_Title;
            MedicalLeaveButton = root.FindViewById<MaterialButton>(Resource.Id.medical_leave_button);
            MedicalLeaveButton.Text = AppResources.MedicalManagement_NotifyMedicalLeave;

            WorkAccidentSection = root.FindViewById<TitleRightImageExpandStateSectionContainer>(Resource.Id.work_accident_section_container);
            WorkAccidentSection.Title = AppResources.MedicalManagement_WorckAccident_Title;
            PRLLabel = root.FindViewById<TextView>(Resource.Id.prl_label);
            PRLLabel.SetMixedRegularAndBoldText(AppResources.MedicalManagement_WorckAccident_LaboralTime, AppResources.MedicalManagement_WorckAccident_LaboralTime_Bold);
            LaboralHelpImage = root.FindViewById<SvgImageView>(Resource.Id.prl_help_image);
            PRLButton = root.FindViewById<MaterialButton>(Resource.Id.worker_accident_prl_button);
            PRLButton.Text = AppResources.MedicalManagement_CallPRL;
            MutuaLabel = root.FindViewById<TextView>(Resource.Id.mutua_label);
            MutuaLabel.SetMixedRegularAndBoldText(AppResources.MedicalManagement_WorckAccident_NoLaboralTime, AppResources.MedicalManagement_WorckAccident_NoLaboralTime_Bold);
            OutsideWorkingHoursImage = root.FindViewById<SvgImageView>(Resource.Id.cw_help_image);
            MutuaButton = root.FindViewById<MaterialButton>(Resource.Id.worker_accident_cw_button);
            MutuaButton.Text = AppResources.MedicalManagement_CallMutua;
            RequestAssistanceLabel = root.FindViewById<TextView>(Resource.Id.request_assistance_label);
            RequestAssistanceLabel.Text = AppResources.MedicalManagement_WorckAccident_CrewControlAssistence;
            SpainButton = root.FindViewById<MaterialButton>(Resource.Id.crew_control_spain_button);
            SpainButton.Text = AppResources.MedicalManagement_CallFromSpain;
            FranceButton = root.FindViewById<MaterialButton>(Resource.Id.crew_control_france_button);
            FranceButton.Text = AppResources.MedicalManagement_CallFromFrance;
            ItalyButton = root.FindViewById<MaterialButton>(Resource.Id.crew_control_italy_button);
            ItalyButton.Text = AppResources.MedicalManagement_CallFromItaly;

            // The generic arguments tie the expressions below to this fragment's properties and to
            // the view model's members.
            var set = this.CreateBindingSet<MedicalManagementFragment, MedicalManagementViewModel>();
            // TwoWay lets the user's expand and collapse actions write back to
            // ModifyMedicalLeaveExpanded, and lets the view model open or close the section.
            set.Bind(ActiveMedicalLeaveSection).For(v => v.IsExpanded).To(vm => vm.ModifyMedicalLeaveExpanded).TwoWay();
            // One-way into the Configuration setter, which drives labels and visibility whenever
            // the view model raises a change.
            set.Bind(this).For(v => v.Configuration).To(vm => vm.Configuration);
            set.Bind(MedicalLeaveSection).For(v => v.IsExpanded).To(vm => vm.MedicalLeaveExpanded).TwoWay();
            set.Bind(WorkAccidentSection).For(v => v.IsExpanded).To(vm => vm.WorkAccidentExpanded).TwoWay();
            set.Bind(CrewControlSpainButton).To(vm => vm.CallCrewControlFromSpainCommand);
            set.Bind(CrewControlFranceButton).To(vm => vm.CallCrewControlFromFranceCommand);
            set.Bind(CrewControlItalyButton).To(vm => vm.CallCrewControlFromItalyCommand);
            set.Bind(MedicalLeaveButton).To(vm => vm.NotifyMedicalLeaveCommand);
            set.Bind(ExtendMedicalLeaveButton).To(vm => vm.ExtendMedicalLeaveCommand);
            set.Bind(DischargeMedicalLeaveButton).To(vm => vm.DischargeMedicalLeaveCommand);
            // BindClick exposes the layout's click as a bindable target, so an ordinary
            // LinearLayout can run a command.
            set.Bind(InformationSection).For(v => v.BindClick()).To(vm => vm.ShowCommonDiseaseImageCommand);
            set.Bind(LaboralHelpImage).For(v => v.BindClick()).To(vm => vm.ShowLaboralAccidentImageCommand);
            set.Bind(OutsideWorkingHoursImage).For(v => v.BindClick()).To(vm => vm.ShowLaboralOutAccidentImageCommand);
            set.Bind(PRLButton).To(vm => vm.CallPRLCommand);
            set.Bind(MutuaButton).To(vm => vm.CallMutuaCommand);
            set.Bind(SpainButton).To(vm => vm.CallFromSpainCommand);
            set.Bind(FranceButton).To(vm => vm.CallFromFranceCommand);
            set.Bind(ItalyButton).To(vm => vm.CallFromItalyCommand);
            // These paths go through MedicalLeave, so they update when either MedicalLeave or the
            // nested property changes.
            set.Bind(this).For(v => v.Days).To(vm => vm.MedicalLeave.MedicalLeaveDays);
            // The converter parameter is the format string, so begin and end dates use the same
            // day/month/year layout as JobStartDay.
            set.Bind(BeginMedicalLeaveValue).To(vm => vm.MedicalLeave.BeginDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy");
            set.Bind(EndMedicalLeaveValue).To(vm => vm.MedicalLeave.EndDate).WithConversion<DateTimeToStringFormatConverter>("dd/MM/yyyy");
            set.Bind(this).For(v => v.JobStartDay).To(vm => vm.MedicalLeave.StartJobDateTime);
            // No binding is active until this call, and it pushes the current view-model values
            // into the targets right away.
            set.Apply();

            // The inflated root becomes the fragment's content view.
            return root;
        }

        #endregion
    }
}
