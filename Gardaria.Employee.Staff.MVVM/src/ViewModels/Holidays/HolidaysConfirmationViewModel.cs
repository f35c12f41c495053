/*
 * Shows the result screen after a holiday request is submitted, cancelled, approved or denied.
 * Prepare copies the navigation parameter into bindable properties and then picks the title and
 * subtitle from the status; that same choice sets IsFromManager. The back command reads
 * IsFromManager and DeepLinking to decide which refresh message to send, if any, and which earlier
 * screen to pop back to. Because the command depends on those flags, Prepare must run before the
 * command is used.
 */
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross;
using System;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Services.Extensions;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Services.Constants;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Resources;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysConfirmationViewModel : BaseStaffViewModel, IHolidaysConfirmationViewModel, IMvxViewModel<HolidaysConfirmation>
    {
        /// <summary>
        /// Resolved once in the constructor from the IoC container and used only to broadcast a
        /// refresh message before leaving this screen.
        /// </summary>
        private readonly IMessagingCenterService _messaging;

        /// <summary>
        /// Set only by SetTitleAndSubtitleConfirmation; it is true for Cancelled, Approved, Denied
        /// and CancellationRejected.
        /// </summary>
        public bool IsFromManager { get; set; }

        /// <summary>
        /// Copied from the parameter and read only on the manager path of the back command.
        /// </summary>
        public bool DeepLinking { get; set; }

        private string _comments;
        public string Comments
        {
            get { return this._comments; }
            set
            {
                SetProperty(ref _comments, value);
                // HaveComments is computed from Comments and has no setter, so its change must be
                // raised here or bindings to it would keep the old value.
                RaisePropertiesChanged(nameof(HaveComments));
            }
        }

        private string _menuTitle;
        public string MenuTitle
        {
            get { return this._menuTitle; }
            set { SetProperty(ref _menuTitle, value); }
        }

        private string _titleConfirmation;
        public string TitleConfirmation
        {
            get { return this._titleConfirmation; }
            set { SetProperty(ref _titleConfirmation, value); }
        }

        private string _subtitleConfirmation;
        public string SubTitleConfirmation
        {
            get { return this._subtitleConfirmation; }
            set { SetProperty(ref _subtitleConfirmation, value); }
        }

        private int? _bussinesDays;
        public int? BussinesDays
        {
            get { return this._bussinesDays; }
            set { SetProperty(ref _bussinesDays, value); }
        }

        private string _bussinesDaysText;
        public string BussinesDaysText
        {
            get { return this._bussinesDaysText; }
            set { SetProperty(ref _bussinesDaysText, value); }
        }

        /// <summary>
        /// False for null or "", but a whitespace-only comment counts as present.
        /// </summary>
        public bool HaveComments { get { return (!string.IsNullOrEmpty(this.Comments)); } }

        private DateTime? _endDate;
        public DateTime? EndDate
        {
            get { return this._endDate; }
            set { SetProperty(ref _endDate, value); }
        }

        private DateTime? _initialDate;
        public DateTime? InitialDate
        {
            get { return this._initialDate; }
            set { this.SetProperty(ref this._initialDate, value); }
        }

        /// <summary>
        /// Each read of the getter builds a new command, and CanExecute checks IsBusy at the moment
        /// it is evaluated.
        /// </summary>
        public IMvxAsyncCommand CmdGoToMainHolidays
        {
            get
            {
                return new MvxAsyncCommand(() => GoToCorrectMaingPage(), () => !IsBusy);
            }
        }

        public HolidaysConfirmationViewModel()
        {
            _messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
        }

        /// <summary>
        /// The parameter is dereferenced without a check, so a null parameter throws
        /// NullReferenceException on the first assignment.
        /// </summary>
        public void Prepare(HolidaysConfirmation parameter)
        {
            this.MenuTitle = parameter.MenuTitle;
            this.InitialDate = parameter.InitialDate;
            this.EndDate = parameter.EndDate;
            this.Comments = parameter.Comments;
            BussinesDays = parameter.BussinesDays;
            BussinesDaysText = parameter.BussinesDaysText;
            DeepLinking = parameter.DeepLinking;
            this.SetTitleAndSubtitleConfirmation(parameter.Status);
        }

        /// <summary>
        /// Sets IsFromManager as well as the text, so it must run before the back command is used.
        /// Any status not listed falls to the default and is treated as an employee submission; a denied
        /// cancellation reads as a denial.
        /// </summary>
        private void SetTitleAndSubtitleConfirmation(HolidaysStatus status)
        {
            switch (status)
            {
                case HolidaysStatus.PendingCancellation:
                    IsFromManager = false;
                    this.TitleConfirmation = AppResources.Holidays_Cancellation_Sended;
                    this.SubTitleConfirmation = AppResources.Holidays_Confirmation_Subtitle;
                    break;
                case HolidaysStatus.Cancelled:
                    IsFromManager = true;
                    // The title is the request label, a space, then the lower-cased status word;
                    // with resource values "Request" and "Cancelled" it reads "Request cancelled".
                    // ToLower uses the current culture.
                    this.TitleConfirmation = string.Format("{0} {1}", AppResources.Holidays_SortPopup_SortByRequest, AppResources.Holidays_Cancelled.ToLower());
                    this.SubTitleConfirmation = AppResources.Holidays_Confirmation_Manager_Subtitle;
                    break;
                case HolidaysStatus.Approved:
                    IsFromManager = true;
                    this.TitleConfirmation = string.Format("{0} {1}", AppResources.Holidays_SortPopup_SortByRequest, AppResources.Holidays_Approved.ToLower());
                    this.SubTitleConfirmation = AppResources.Holidays_Confirmation_Manager_Subtitle;
                    break;
                case HolidaysStatus.Denied:
                case HolidaysStatus.CancellationRejected:
                    IsFromManager = true;
                    this.TitleConfirmation = string.Format("{0} {1}", AppResources.Holidays_SortPopup_SortByRequest, AppResources.Holidays_Denied.ToLower());
                    this.SubTitleConfirmation = AppResources.Holidays_Confirmation_Manager_Subtitle;
                    break;
                default:
                    IsFromManager = false;
                    // For the default case the status word comes from the expenses filter's
                    // sent-state resource.
                    this.TitleConfirmation = string.Format("{0} {1}", AppResources.Holidays_SortPopup_SortByRequest, AppResources.Expenses_FilterPopup_SentState.ToLower());
                    this.SubTitleConfirmation = AppResources.Holidays_Confirmation_Subtitle;
                    break;
            }
        }

        /// <summary>
        /// There are three routes: manager without a deep link, manager with a deep link, and
        /// employee.
        /// </summary>
        async Task GoToCorrectMaingPage()
        {
            if (IsFromManager)
            {
                if (!DeepLinking)
                {
                    // The refresh message goes out before the pop, with the constant's name passed
                    // as both arguments.
                    _messaging.Send(nameof(MessagingConstants.RefreshMyHolidaysTasks), nameof(MessagingConstants.RefreshMyHolidaysTasks));
                    await _navigationService.PopToViewModel<HolidaysMyTasksListViewModel>();
                }
                else
                {
                    // A deep-linked manager confirmation returns to the detail task screen and
                    // sends no refresh message.
                    await _navigationService.PopToPreviousViewModel<HolidaysDetailTaskViewModel>();
                }
            }
            else
            {
                // The employee route ignores DeepLinking and always refreshes and returns to the
                // holidays list.
                _messaging.Send(nameof(MessagingConstants.RefreshHolidays), nameof(MessagingConstants.RefreshHolidays));
                await _navigationService.PopToViewModel<HolidaysListViewModel>();
            }
        }
    }
}
