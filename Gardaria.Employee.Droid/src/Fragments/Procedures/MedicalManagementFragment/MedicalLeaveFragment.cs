/*
 * Shows the form for reporting medical leave, with begin and end date pickers, a file picker, two
 * informational labels and a send button. CreateView shows a loading overlay, inflates the layout,
 * finds each control and sets its hint or caption. It then limits the begin date, links the end
 * date's minimum to the chosen begin date and binds everything to MedicalLeaveViewModel. The Days
 * and JobStartDay properties are themselves binding targets: when the view model's values change,
 * their setters rewrite the two labels. This only works because the labels are found before the
 * binding set is applied.
 */
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding;
using Plugin.SharedTransitions;
using System;
using Gardaria.Employee.Droid.Controls;
using Gardaria.Employee.Droid.Controls.Buttons;
using Gardaria.Employee.Droid.Controls.MaterialEditTexts;
using Gardaria.Employee.Droid.Controls.Media.Files;
using Gardaria.Employee.Droid.Fragments.Base;
using Gardaria.Employee.Forms.Converters;
using Gardaria.Employee.Notify.MVVM.Models.MedicalLeave;
using Gardaria.Employee.Notify.MVVM.ViewModels.MedicalManagement;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Droid.Fragments.Procedures.MedicalManagementFragment
{
    public class MedicalLeaveFragment : BaseFragment
    {
        #region Programmatic components

        public TextView FirstLabel { get; set; }
        public TextView SecondLabel { get; set; }
        public MaterialButton SendButton { get; set; }
        public DatePickerMaterialField BeginDateField { get; set; }
        public DatePickerMaterialField EndDateField { get; set; }
        public FilePicker FilePicker { get; set; }

        #endregion

        #region  Fields 

        private int _days;

        /// <summary>
        /// Chooses the singular format only when the value is exactly 1; zero, negative and larger
        /// values use the plural. For example, 3 formats the plural text with 3. FirstLabel must
        /// already be found.
        /// </summary>
        public int Days
        {
            get => _days;
            set
            {
                _days = value;
                if(_days == 1)
                    FirstLabel.Text = string.Format(AppResources.MedicalLeave_FirstLabel_Singular, _days);
                else
                    FirstLabel.Text = string.Format(AppResources.MedicalLeave_FirstLabel_Plural, _days);
            }
        }

        DateTime? _jobStartDay;
        /// <summary>
        /// A null value leaves SecondLabel showing whatever text it had before. A value is shown as
        /// a full date with a four-digit year.
        /// </summary>
        public DateTime? JobStartDay
        {
            get => _jobStartDay;
            set
            {
                _jobStartDay = value;
                if(_jobStartDay.HasValue)
                {
                    SecondLabel.Text = string.Format(AppResources.MedicalLeave_SecondLabel, _jobStartDay.Value.ToString("dd/MM/yyyy"));
                }
            }
        } 


        #endregion


        #region Lifecycle Methods 

        public override View CreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            AddLoadingOverlay(true);
            var view = inflater.Inflate(Resource.Layout.fragment_medical_leave, null);

            #region Find views

            BeginDateField = view.FindViewById<DatePickerMaterialField>(Resource.Id.fragment_medical_leave_begindate_texfield);
            BeginDateField.Hint = AppResources.MedicalLeave_BeginDate;
            FilePicker = view.FindViewById<FilePicker>(Resource.Id.fragment_medical_leave_Files);
            FilePicker.PlaceholderText = AppResources.MedicalLeave_Files;
            EndDateField = view.FindViewById<DatePickerMaterialField>(Resource.Id.fragment_medical_leave_enddate_texfield);
            // Casting ViewModel requires it to be a MedicalLeaveViewModel that is already set, or
            // this line throws. Automatic discharge or a RequestNeedFiles action gets the
            // definitive end-date hint; any other case gets the provisional one.
            EndDateField.Hint = ((MedicalLeaveViewModel)ViewModel).AutoDischarge || ((MedicalLeaveViewModel)ViewModel).Action == MadicalLeaveAction.RequestNeedFiles ? AppResources.MedicalLeave_EndDate : AppResources.MedicalLeave_EndDate_Provisional;
           FirstLabel = view.FindViewById<TextView>(Resource.Id.fragment_medical_leave_first_label);
            SecondLabel = view.FindViewById<TextView>(Resource.Id.fragment_medical_leave_second_label);
            SendButton = view.FindViewById<MaterialButton>(Resource.Id.fragment_medical_leave_btn);
            SendButton.Text = AppResources.MedicalLeave_Notify;

            #endregion

            // Removing the handler before adding it keeps at most one subscription on the same
            // field instance, even if this line runs again.
            BeginDateField.OnDatePropertyChanged -= OnBeginDateChanged;
            BeginDateField.OnDatePropertyChanged += OnBeginDateChanged;
            // Limits the begin date to 30 days after today's date in UTC, which can differ from
            // the local date near midnight.
            BeginDateField.MaxDateTime = DateTime.UtcNow.Date.AddDays(30);

            #region Bindins

            var set = this.CreateBindingSet<MedicalLeaveFragment, MedicalLeaveViewModel>();
            set.Bind(BeginDateField).For(v => v.DateSelected).To(vm => vm.Model.BeginDate.Value).TwoWay();
            // Both date fields report text changes to the same model command, so it runs whichever
            // date is edited.
            set.Bind(BeginDateField).For(v => v.OnTextChangedCommand).To(vm => vm.Model.OnDateSelectedChangedCommand);
            set.Bind(BeginDateField).For(v => v.Errors).To(vm => vm.Model.BeginDate.Errors);
            set.Bind(BeginDateField).For(v => v.Enabled).To(vm => vm.CanEditBegin);
            set.Bind(EndDateField).For(v => v.DateSelected).To(vm => vm.Model.EndDate.Value).TwoWay();
            set.Bind(EndDateField).For(v => v.Errors).To(vm => vm.Model.EndDate.Errors);
            set.Bind(EndDateField).For(v => v.OnTextChangedCommand).To(vm => vm.Model.OnDateSelectedChangedCommand);
            // Both labels follow the same CountDaysVisible flag, so they are shown or hidden
            // together.
            set.Bind(FirstLabel).For(v => v.BindVisible()).To(vm => vm.Model.CountDaysVisible);
            set.Bind(SecondLabel).For(v => v.BindVisible()).To(vm => vm.Model.CountDaysVisible);
            set.Bind(FilePicker).For(v => v.BindVisible()).To(vm => vm.CanSendfiles);
            set.Bind(FilePicker).For(v => v.ItemsSource).To(vm => vm.Model.Files.Value).TwoWay();
            set.Bind(FilePicker).For(v => v.Errors).To(vm => vm.Model.Files.Errors).TwoWay();
            // Binding to the fragment's own properties routes the model's values through the
            // setters above, which rewrite the label texts.
            set.Bind(this).For(v => v.Days).To(vm => vm.Model.Days);
            set.Bind(this).For(v => v.JobStartDay).To(vm => vm.Model.JobStartDay);
            // No For is given, so the button's default binding target carries the command that
            // opens the confirmation pop-up.
            set.Bind(SendButton).To(vm => vm.OpenConfirmationPopUpCommand);
            set.Apply();

            #endregion

            return view;
        }

        void OnBeginDateChanged(object sender, EventArgs e)
        {
            // Stops the end-date picker from offering days before the chosen begin date. It does
            // not change an end date that has already been picked.
            EndDateField.MinDateTime = BeginDateField.DateSelected;

        }

        #endregion

    }
}
