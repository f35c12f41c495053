/*
 * Loads one holiday request by its id and lets a manager approve or deny it. The screen is entered
 * either through Prepare with a list item or through Init with an id and number for a deep link;
 * both set the id, the title and the deep-link flag. InitializeAsync then starts a background task
 * that fetches the request and replaces HolidaysListItem. The approve and deny commands map the
 * current status to a target status and open a dialog. Confirming the dialog sends the status
 * change, navigates to the confirmation screen with the deep-link flag, and records analytics.
 */
using MvvmCross.Commands;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using Gardaria.Employee.Staff.MVVM.IViewModels.Holidays;
using Gardaria.Employee.Staff.MVVM.Models.Holidays;
using Gardaria.Employee.Staff.MVVM.ViewModels.Base;
using Gardaria.Employee.Staff.BL.IManagement;
using System.Threading.Tasks;
using Gardaria.Employee.Staff.Entities.Enums;
using Gardaria.Employee.Staff.Entities.DataModel.Holidays;
using Gardaria.Employee.Staff.Holidays.Entities.Request;
using Gardaria.Employee.Staff.Resources;
using Gardaria.Employee.Services.Models.Preferences;

namespace Gardaria.Employee.Staff.MVVM.ViewModels.Holidays
{
    public class HolidaysDetailTaskViewModel : BaseStaffViewModel, IHolidaysDetailTaskViewModel, IMvxViewModel<HolidaysListItem>
    {
        /// <summary>
        /// Resolved in the constructor; it is used both to fetch the request and to change its
        /// status.
        /// </summary>
        private readonly IManagementHolidays _managementHolidays;

        /// <summary>
        /// A plain auto-property with no change notification, which is why the load raises its
        /// change explicitly.
        /// </summary>
        public string HolidayTitle { get; set; } = string.Empty;

        /// <summary>
        /// Evaluates to false until the request has loaded, because a null status is not Approved.
        /// </summary>
        public bool IsApproved
        {
            get { return HolidaysListItem?.Holiday?.Status == HolidaysStatus.Approved; }
        }

        /// <summary>
        /// The load writes this backing field directly, bypassing SetProperty, and the load does
        /// not raise a change for Email.
        /// </summary>
        private string _email = string.Empty;
        public string Email
        {
            get { return this._email; }
            set { SetProperty(ref _email, value); }
        }

        /// <summary>
        /// Starts at 5, and nothing in this class changes it.
        /// </summary>
        private int _availableDays = 5;
        public int AvailableDays
        {
            get { return this._availableDays; }
            set { SetProperty(ref _availableDays, value); }
        }

        private HolidaysListItem _holidaysListItem;
        public HolidaysListItem HolidaysListItem
        {
            get { return this._holidaysListItem; }
            set { SetProperty(ref _holidaysListItem, value); }
        }

        /// <summary>
        /// Only Pending requests and pending cancellations (PendingCancellation) can be approved or denied.
        /// </summary>
        public bool IsNeedManagerAction
        {
            // Evaluates to false while HolidaysListItem is null, since a null status matches
            // neither value.
            get { return HolidaysListItem?.Holiday?.Status == HolidaysStatus.Pending || HolidaysListItem?.Holiday?.Status == HolidaysStatus.PendingCancellation; }
        }

        /// <summary>
        /// A new command is built on each read and has no CanExecute condition.
        /// </summary>
        public IMvxAsyncCommand CmdApproveHolidayCommand
        {
            get
            {
                return new MvxAsyncCommand(() => this.DoApproveHolidayAction());
            }
        }

        public IMvxAsyncCommand CmdDeniedHolidayCommand
        {
            get
            {
                return new MvxAsyncCommand(() => this.DoDeniedHolidayAction());
            }
        }

        /// <summary>
        /// Assigned in InitializeAsync; the MvxNotifyTask wraps the load so its completion and
        /// fault state can be bound.
        /// </summary>
        public MvxNotifyTask LoadHolidayByIdTask { get; private set; }

        /// <summary>
        /// Only the id and the number are kept from the item, and the full request is fetched again
        /// later; HolidaysListItem is not set here.
        /// </summary>
        public void Prepare(HolidaysListItem holidaysListItem)
        {
            _id = holidaysListItem.Holiday.Id;
            HolidayTitle = holidaysListItem.Holiday.Number;
            _deeplinking = false;
        }

        /// <summary>
        /// This is the deep-link entry: it takes the id and number as strings, and the flag it sets
        /// is later passed on to the confirmation screen.
        /// </summary>
        public void Init(string id, string number)
        {
            _id = id;
            HolidayTitle = number;
            _deeplinking = true;
        }

        string _id;
        bool _deeplinking;

        public HolidaysDetailTaskViewModel()
        {
            _managementHolidays = Mvx.IoCProvider.Resolve<IManagementHolidays>();
        }

        public override Task InitializeAsync()
        {
            // The method returns a completed task at once, so initialization does not wait for the
            // fetch.
            LoadHolidayByIdTask = MvxNotifyTask.Create(() => TryLoadHolidayById());
            return Task.CompletedTask;
        }

        async Task TryLoadHolidayById()
        {
            await TryRun(async () =>
            {
                _email = Xamarin.Essentials.Preferences.Get(nameof(PreferencesKey.Email), string.Empty);
                // new Guid throws FormatException if _id is not in a GUID format, and
                // ArgumentNullException if _id is null.
                var holidaysSent = await this._managementHolidays.GetRequestById(new Guid(_id));
                this.HolidaysListItem = new HolidaysListItem(holidaysSent);
                // These names are raised together because HolidayTitle and the two computed flags
                // do not notify on their own.
                RaisePropertiesChanged(nameof(HolidaysListItem), nameof(IsNeedManagerAction), nameof(HolidayTitle), nameof(IsApproved));
            });
        }

        private async Task DoApproveHolidayAction()
        {
            // A Pending request becomes Approved; any other status, in practice PendingCancellation,
            // becomes Cancelled.
            await OpenManagerTasksDialog(
                (HolidaysListItem.Holiday.Status == HolidaysStatus.Pending) ? HolidaysStatus.Approved : HolidaysStatus.Cancelled,
                AppResources.Holiday_Request_Dialog_Approve_Title);
        }

        private async Task DoDeniedHolidayAction()
        {
            // Same mapping for denial: Pending gives Denied, otherwise CancellationRejected.
            await OpenManagerTasksDialog(
                (HolidaysListItem.Holiday.Status == HolidaysStatus.Pending) ? HolidaysStatus.Denied : HolidaysStatus.CancellationRejected,
                AppResources.Holiday_Request_Dialog_Deny_Title);
        }

        private async Task OpenManagerTasksDialog(HolidaysStatus holidaysStatus, string dialogTitle)
        {
            await TryRun(async () =>
            {
                // The dialog receives this object, and the confirm callback later reads
                // model.Comments, so text entered into the model becomes the request comment.
                var model = new HolidaysRequestDialogParams
                {
                    InitialDate = HolidaysListItem.Holiday.InitialDate,
                    EndDate = HolidaysListItem.Holiday.EndDate,
                    BussinesDays = HolidaysListItem.Holiday.BussinesDays,
                    Placeholder = AppResources.Holiday_Cancellation_Dialog_Editor_PlaceHolder,
                    Applicant = HolidaysListItem.Holiday.EmployeeName,
                    IsApplicantVisibile = true,
                    Comments = "",
                    BussinesDaysText = HolidaysListItem.FormattedWorkingDays
                };

                await _staffMessageService.ShowHolidayRequestDialogConfirmation(
                    model,
                    dialogTitle,
                    AppResources.Holiday_Request_Dialog_Title_Exit,
                    null,
                    AppResources.Holiday_Request_Dialog_Title_Approve,
                    async () =>
                    {
                        model.IsBusy = true;

                        // The status is sent as the enum's integer value, and the request id is
                        // parsed from the holiday's string Id.
                        var changeStatusRequest = new ChangeStatusRequest()
                        {
                            comments = model.Comments,
                            requestId = new Guid(HolidaysListItem.Holiday.Id),
                            status = (int)holidaysStatus
                        };

                        await this.TryRun(async () =>
                        {
                            await this._managementHolidays.ChangeStatusRequest(changeStatusRequest);

                            // The confirmation screen picks its title and back route from Status.
                            // DeepLinking makes its back command pop to this detail screen instead
                            // of the tasks list.
                            await _navigationService.Navigate<HolidaysConfirmationViewModel, HolidaysConfirmation>(
                                                new HolidaysConfirmation()
                                                {
                                                    MenuTitle = this.HolidaysListItem.Holiday.Number,
                                                    InitialDate = model.InitialDate,
                                                    EndDate = model.EndDate,
                                                    Status = holidaysStatus,
                                                    Comments = model.Comments,
                                                    BussinesDays = model.BussinesDays,
                                                    BussinesDaysText = model.BussinesDaysText,
                                                    DeepLinking = this._deeplinking
                                                }
                            );

                            // Analytics run on the thread pool after navigation; the status name
                            // is recovered from the integer with Enum.GetName, and DateTime.Now
                            // supplies the action time in local time.
                            await Task.Run(() =>
                            {
                                this._managementStaffAnalytics.TrackHolidaysApproveOrDeny(UserName, this.HolidaysListItem.Holiday.InitialDate, this.HolidaysListItem.Holiday.EndDate, this.HolidaysListItem.Holiday.Created, DateTime.Now, Enum.GetName(typeof(HolidaysStatus), changeStatusRequest.status), this.HolidaysListItem.Holiday.BussinesDays);
                            }).ConfigureAwait(false);
                        });
                        // Cleared after the inner TryRun block returns, before the callback
                        // reports true to the dialog.
                        model.IsBusy = false;

                        return true;
                    });
            });
        }
    }
}
