/*
 * Backs a medical leave form. The constructor wraps the begin date, end date and attachment list
 * in validatable values and picks their rules from the navigation model. Date changes or
 * FillFromEntity recompute the day count and the next working day. Validate must succeed before
 * ToEntity or ToHandover, because both read the dates through .Value.Value.
 */
using System;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Validation;
using WelsaLin.Domain.Handover.ValueObject;
using WelsaLin.Domain.MedicalManagement.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.MedicalLeave
{
    using MedicalLeave = WelsaLin.Domain.MedicalManagement.ValueObject.MedicalLeave;

    public class MedicalLeaveModel : MvxNotifyPropertyChanged
    {
        public int MedicalLeaveId { get; private set; }

        private DateTime? _jobStartDay;
        public DateTime? JobStartDay
        {
            get => _jobStartDay;
            set => SetProperty(ref _jobStartDay, value);
        }

        private ValidatableObject<DateTime?> _beginDateTime;
        public ValidatableObject<DateTime?> BeginDate
        {
            get => _beginDateTime;
            set => SetProperty(ref _beginDateTime, value);
        }

        private ValidatableObject<DateTime?> _endDateTime;
        public ValidatableObject<DateTime?> EndDate
        {
            get => _endDateTime;
            set => SetProperty(ref _endDateTime, value);
        }

        private int _days;
        public int Days
        {
            get => _days;
            set => SetProperty(ref _days, value);
        }

        private ValidatableObject<MvxObservableCollection<AttachmentFile>> _files;
        public ValidatableObject<MvxObservableCollection<AttachmentFile>> Files
        {
            get => _files;
            set => SetProperty(ref _files, value);
        }

        private bool _countDaysVisible;
        public bool CountDaysVisible
        {
            get => _countDaysVisible;
            set => SetProperty(ref _countDaysVisible, value);
        }

        /// <summary>
        /// The getter builds a new MvxCommand on every read.
        /// </summary>
        public IMvxCommand OnDateSelectedChangedCommand => new MvxCommand(CalculateDaysIfAble);

        public MedicalLeaveModel (NavigationMedicalLeaveModel navigationModel)
        {
            BeginDate = new ValidatableObject<DateTime?>();
            BeginDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?> { ValidationMessage = AppResources.Report_Error_EmptyText });

            EndDate = new ValidatableObject<DateTime?>();
            EndDate.Validations.Add(new IsNotNullOrEmptyRule<DateTime?> { ValidationMessage = AppResources.Report_Error_EmptyText });

            Files = new ValidatableObject<MvxObservableCollection<AttachmentFile>>();
            Files.Value = Enumerable.Empty< AttachmentFile>().ToMvxObservableCollection();

            // The attachment rule is added only when discharging and the country configuration
            // requires a file. Otherwise, an empty file list passes validation.
            if (navigationModel.Action == MadicalLeaveAction.DischargeMedicalLeave &&
                navigationModel.Configuration.CountryConfiguration.RequiredFileToDischarge)
            {
                Files.Validations.Add(new AttachmentListHasNoBlockedItems()
                {
                    ValidationMessage = AppResources.MedicalLeave_AttachedFiles_Mandatory,
                });
            }
        }

        /// <summary>
        /// Hides the count when either date is missing or the end falls before the begin. The
        /// comparison uses the full date and time, so an end earlier on the same day also hides it.
        /// </summary>
        private void CalculateDaysIfAble()
        {
            if (BeginDate.Value == null || EndDate.Value == null || (EndDate.Value < BeginDate.Value))
            {
                CountDaysVisible = false;

                return;
            }

            // Only calendar dates count, and both ends are included. A begin on day 3 at 22:00 and
            // an end on day 5 at 01:00 give 2 + 1 = 3 days and a job start on day 6.
            Days = (EndDate.Value.Value.Date - BeginDate.Value.Value.Date).Days + 1;
            JobStartDay = EndDate.Value.Value.Date.AddDays(1);
            CountDaysVisible = true;
        }

        /// <summary>
        /// Loads a stored leave. The dates are set before CalculateDaysIfAble runs, so the count
        /// and visibility match the loaded values.
        /// </summary>
        public void FillFromEntity(MedicalLeave entity)
        {
            MedicalLeaveId = entity.Id;

            BeginDate.Value = entity.BeginDate;

            EndDate.Value = entity.EndDate;

            Files.Value = entity.Files.Select(f => AttachmentFile.FromBase64String(f.Name, f.Content, true)).ToMvxObservableCollection();

            CalculateDaysIfAble();
        }

        public bool Validate()
        {
            // The non-short-circuit & evaluates all three validations, even when an earlier one
            // fails.
            return BeginDate.Validate() & EndDate.Validate() & Files.Validate();
        }

        /// <summary>
        /// Precondition: both dates must hold values, or .Value.Value throws
        /// InvalidOperationException. Blocked attachments are left out of the saved files.
        /// </summary>
        public MedicalLeave ToEntity(Gardaria.Employee.Entities.DataModel.Users.EmployeeUser user, bool sendHandover = false)
        {
            return new MedicalLeave
            {
                Id = MedicalLeaveId,
                CrewId = user.CrewData.CrewId,
                Country = string.IsNullOrEmpty(user.CountryContract) ? "default" : user.CountryContract,
                BeginDate = BeginDate.Value.Value,
                EndDate = EndDate.Value.Value,
                RequestedOn = DateTime.UtcNow,
                Files = _files.Value.Where(f => !f.IsBlocked).Select(f => new MedicalLeaveFile { Name = f.Name, Content = f.GetBase64Image() }).ToList(),
                NotifyToCrewControl = sendHandover
            };
        }

        public Handover ToHandover(Gardaria.Employee.Entities.DataModel.Users.EmployeeUser user)
        {
            return new Handover
            {
                Title = $"SICK - {user.CrewData.Rank} {user.CrewData.Check} ({user.CrewData.CrewId}) ({user.CrewData.Base})",
                Description = $"BEGIN DATE: {BeginDate.Value.Value:d}, END DATE: {EndDate.Value.Value:d}",
                CrewId = user.CrewData.CrewId
            };
        }
    }
}
