using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.Models.Utils;
using Gardaria.Employee.MVVM.Validation.FilePickerValidation;
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Gardaria.Employee.Services.Validation;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    /// <summary>
    /// Detail screen for one maintenance-control case. Navigation supplies the list item through
    /// Prepare, and InitializeAsync then loads the full case and its files from the server.
    /// </summary>
    public class MocReportDetailViewModel : BaseViewModel, IMvxViewModel<MocListItem>
    {
        #region Constructors

        public MocReportDetailViewModel(
            IManagementMocReport managementMocReport,
            IBottomSheetDialogService bottomSheetDialogService,
            IManagementPhoneNumber managementPhoneNumber,
            INotificationsService notificationService)
        {
            // Collections and validators are created here so that bindings and CheckMocFiles never
            // see null before LoadReportDetail replaces PhotoFiles and DocFiles.
            _managementMocReport = managementMocReport;
            _bottomSheetDialogService = bottomSheetDialogService;
            _managementPhoneNumber = managementPhoneNumber;
            _notificationService = notificationService;
            PhotoFiles = new ObservableCollection<AttachmentFile>();
            DocFiles = new ObservableCollection<AttachmentFile>();
            MocFiles = new ObservableCollection<AttachmentFile>();
            DescriptionValidation = new ValidatableObject<string>();
            MocFileValidation = new FilePickerValidatableObject();

            DescriptionValidation.Validations.Add(new IsNotNullOrEmptyRule<string>
            {
                ValidationMessage = FillInfoMessage
            });
            // Value must be set before any validation runs, because CheckMocFiles calls Clear on
            // it.
            MocFileValidation.Value = new ObservableCollection<AttachmentFile>();
            // The same five-item limit is used twice: the rule in Validations reports the error,
            // and CanAddItemRule decides whether the picker may add another file. Change both
            // together.
            MocFileValidation.Validations.Add(new CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>>()
            {
                ValidationMessage = MaxItemsMessage,
                MaxItemsCount = 5
            });

            MocFileValidation.CanAddItemRule = new CanAddItemFilePickerOnMaxItemsRule<ObservableCollection<AttachmentFile>>()
            {
                ValidationMessage = MaxItemsMessage,
                MaxItemsCount = 5
            };

            // This text stays as shown until GetTechnicalArrivalTime replaces it with the elapsed
            // minutes once an arrival is known.
            _technicianArrivalText = AppResources.moc_detail_page_technician;
        }

        #endregion

        #region Constants

        /// <summary>
        /// The fill info message.
        /// </summary>
        private const string FillInfoMessage = "Please, fill the info";

        /// <summary>
        /// The max items message.
        /// </summary>
        private const string MaxItemsMessage = "Maximum 5 attachments permitted. Delete to upload more.";

        /// <summary>
        /// The Moc Phone Number.
        /// </summary>
        private readonly string MocPhoneNumber = Gardaria.Employee.Entities.Models.AppConfiguration.Instance.IsPro ? "+34900000100" : "+34000000001";

        #endregion

        #region Fields

        /// <summary>
        /// The parameter.
        /// </summary>
        private MocListItem _parameter;

        /// <summary>
        /// The Moc report management.
        /// </summary>
        private readonly IManagementMocReport _managementMocReport;

        /// <summary>
        /// The notification service.
        /// </summary>
        private readonly INotificationsService _notificationService;

        /// <summary>
        /// Aircraft Code.
        /// </summary>
        private string _aircraftCode;

        /// <summary>
        /// Pilot Code.
        /// </summary>
        private string _pilotCode;

        /// <summary>
        /// Parking.
        /// </summary>
        private string _parking;

        /// <summary>
        /// Station.
        /// </summary>
        private string _station;

        /// <summary>
        /// Status.
        /// </summary>
        private string _status;

        /// <summary>
        /// Moc Case Id.
        /// </summary>
        private string _mocCaseId;

        /// <summary>
        /// Technician Arrival Text.
        /// </summary>
        private string _technicianArrivalText;

        /// <summary>
        /// Loading Text.
        /// </summary>
        private string _loadingText;

        /// <summary>
        /// Has Technical Arrived.
        /// </summary>
        private bool _hasTechnicalArrived;

        /// <summary>
        /// Technical Arrival Date Time.
        /// </summary>
        private DateTime? _technicalArrivalDateTime;

        /// <summary>
        /// Report Created Date Time.
        /// </summary>
        private DateTime? _reportCreatedDateTime;

        /// <summary>
        /// Technical Arrival Time Span.
        /// </summary>
        private TimeSpan? _technicalArrivalTimeSpan;

        /// <summary>
        /// The moc photo files.
        /// </summary>
        private ObservableCollection<AttachmentFile> _photoFiles;

        /// <summary>
        /// The moc doc files.
        /// </summary>
        private ObservableCollection<AttachmentFile> _docFiles;

        /// <summary>
        /// The moc files.
        /// </summary>
        private ObservableCollection<AttachmentFile> _mocFiles;

        /// <summary>
        /// The bottom sheet dialog service.
        /// </summary>
        private readonly IBottomSheetDialogService _bottomSheetDialogService;

        /// <summary>
        /// The Management Phone Number.
        /// </summary>
        private readonly IManagementPhoneNumber _managementPhoneNumber;

        /// <summary>
        /// Report detail.
        /// </summary>
        private MocCase _reportDetail;

        /// <summary>
        /// Enable button.
        /// </summary>
        private bool _sendButtonEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Aircraft Code property value.
        /// </summary>
        /// <value>The Aircraft Code property value.</value>
        public string AircraftCode
        {
            get => _aircraftCode;
            set => SetProperty(ref _aircraftCode, value);
        }
        /// <summary>
        /// Gets or sets the Pilot Code property value.
        /// </summary>
        /// <value>The Pilot Code property value.</value>
        public string PilotCode
        {
            get => _pilotCode;
            set => SetProperty(ref _pilotCode, value);
        }
        /// <summary>
        /// Gets or sets the Parking property value.
        /// </summary>
        /// <value>The Parking property value.</value>
        public string Parking
        {
            get => _parking;
            set => SetProperty(ref _parking, value);
        }
        /// <summary>
        /// Gets or sets the Station property value.
        /// </summary>
        /// <value>The Station property value.</value>
        public string Station
        {
            get => _station;
            set => SetProperty(ref _station, value);
        }
        /// <summary>
        /// Gets or sets the Status property value.
        /// </summary>
        /// <value>The Status property value.</value>
        public string Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }
        /// <summary>
        /// Gets or sets the Moc Case Id property value.
        /// </summary>
        /// <value>The Moc Case Id property value.</value>
        public string MocCaseId
        {
            get => _mocCaseId;
            set => SetProperty(ref _mocCaseId, value);
        }
        /// <summary>
        /// Gets or sets the Has Technical Arrival property value.
        /// </summary>
        /// <value>The Has Technical Arrival property value.</value>
        public bool HasTechnicalArrival
        {
            get => _hasTechnicalArrived;
            set => SetProperty(ref _hasTechnicalArrived, value);
        }

        /// <summary>
        /// Gets or sets the Loading Text property value.
        /// </summary>
        /// <value>The Loading Text property value.</value>
        public string LoadingText
        {
            get => _loadingText;
            set => SetProperty(ref _loadingText, value);
        }

        /// <summary>
        /// Gets or sets the Technician Arrival Text property value.
        /// </summary>
        /// <value>The Technician Arrival Text property value.</value>
        public string TechnicianArrivalText
        {
            get => _technicianArrivalText;
            set => SetProperty(ref _technicianArrivalText, value);
        }

        /// <summary>
        /// Gets or sets the Technical Arrival Date Time property value.
        /// </summary>
        /// <value>The Technical Arrival Date Time property value.</value>
        public DateTime? TechnicalArrivalDateTime
        {
            get => _technicalArrivalDateTime;
            set
            {
                SetProperty(ref _technicalArrivalDateTime, value);
                // The span is recalculated only when both dates are present. Setting the arrival
                // before ReportCreatedDateTime leaves the previous span unchanged, which is why
                // LoadReportDetail sets the created date first.
                if (TechnicalArrivalDateTime.HasValue && ReportCreatedDateTime.HasValue)
                    TechnicalArrivalTimeSpan = ((DateTime) TechnicalArrivalDateTime).Subtract((DateTime) ReportCreatedDateTime);
            }
        }

        /// <summary>
        /// Gets or sets the Report Created Date Time property value.
        /// </summary>
        /// <value>The Report Created Date Time property value.</value>
        public DateTime? ReportCreatedDateTime
        {
            get => _reportCreatedDateTime;
            set => SetProperty(ref _reportCreatedDateTime, value);
        }

        /// <summary>
        /// Gets or sets the Technical Arrival Time Span property value.
        /// </summary>
        /// <value>The Technical Arrival Time Span property value.</value>
        public TimeSpan? TechnicalArrivalTimeSpan
        {
            get => _technicalArrivalTimeSpan;
            set
            {
                // The field is set directly and a change is always raised, even when the value is
                // the same.
                _technicalArrivalTimeSpan = value;
                RaisePropertyChanged(() => TechnicalArrivalTimeSpan);
            }
        }

        /// <summary>
        /// Gets or sets the photo files property value.
        /// </summary>
        /// <value>The photo files property value.</value>
        public ObservableCollection<AttachmentFile> PhotoFiles
        {
            get => _photoFiles;
            set => SetProperty(ref _photoFiles, value);
        }

        /// <summary>
        /// Gets or sets the doc files property value.
        /// </summary>
        /// <value>The doc files property value.</value>
        public ObservableCollection<AttachmentFile> DocFiles
        {
            get => _docFiles;
            set => SetProperty(ref _docFiles, value);
        }

        /// <summary>
        /// Gets or sets the moc files property value.
        /// </summary>
        /// <value>The moc files property value.</value>
        public ObservableCollection<AttachmentFile> MocFiles
        {
            get => _mocFiles;
            set => SetProperty(ref _mocFiles, value);
        }

        /// <summary>
        /// Gets or sets the Send button enabled property value.
        /// </summary>
        /// <value>The Send button enabled property value.</value>
        public bool SendButtonEnabled
        {
            get => _sendButtonEnabled;
            set => SetProperty(ref _sendButtonEnabled, value);
        }

        /// <summary>
        /// Gets or sets the description validation property value.
        /// </summary>
        /// <value>The description validation property value.</value>
        public ValidatableObject<string> DescriptionValidation { get; set; }

        /// <summary>
        /// Gets or sets the file picker validation property value.
        /// </summary>
        /// <value>The file picker validation property value.</value>
        public FilePickerValidatableObject MocFileValidation { get; set; }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the check moc files command.
        /// </summary>
        /// <value>The check moc files command.</value>
        public IMvxCommand CheckMocFilesCommand => new MvxCommand(CheckMocFiles);

        /// <summary>
        /// Gets the technician arrival command.
        /// </summary>
        /// <value>The moc technician command.</value>
        public IMvxCommand TechnicianArrivalCommand => new MvxCommand(NotifyTechnicianArrival);

        /// <summary>
        /// Gets the Send report command.
        /// </summary>
        /// <value>The Send report command.</value>
        public IMvxCommand SendReportCommand => new MvxCommand(UpdateMocReportFilesAndDescription);

        /// <summary>
        /// Gets the validate button status command.
        /// </summary>
        /// <value>The validate button status command.</value>
        public IMvxCommand CheckButtonStatusCommand => new MvxCommand(CheckButtonStatus);

        #endregion

        #region Base Methods

        /// <summary>
        /// The load is started without awaiting, so initialization finishes at once and loading
        /// progress is shown through IsBusy and LoadingText.
        /// </summary>
        public override async Task InitializeAsync()
        {
            MvxNotifyTask.Create(LoadReportDetail);
        }

        /// <summary>
        /// Prepare runs before InitializeAsync, so _parameter is set by the time LoadReportDetail
        /// reads MOCCaseId.
        /// </summary>
        public void Prepare(MocListItem parameter)
        {
            _parameter = parameter;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the report detail.
        /// </summary>
        private async Task LoadReportDetail()
        {
            LoadingText = AppResources.moc_detail_page_loading;
            IsBusy = true;

            try
            {
                // Files is read right after this call, so the case returned must have a non-null
                // Files collection. Any failure goes to the catch, which leaves the screen.
                _reportDetail = await _managementMocReport.GetMocDetailAsync(_parameter.MOCCaseId);
                var getMocFilesResult = new List<MocDetailFile>();

                // The file contents are fetched in a second call only when the case lists
                // attachments. With no attachments the photo and doc lists end up empty.
                if (_reportDetail.Files.Any())
                    getMocFilesResult = await _managementMocReport.GetMocFilesAsync(_reportDetail.Files
                                                                                            .Select(f => f.Id)
                                                                                            .ToList());

                MocCaseId = _parameter.MOCCaseId;
                Station = _reportDetail.Station;
                Status = _reportDetail.Status;
                AircraftCode = _reportDetail.AircraftCode;
                DescriptionValidation.Value = _reportDetail.Description;
                Parking = _reportDetail.Parking;
                PilotCode = _reportDetail.PilotCode;
                HasTechnicalArrival = _reportDetail.TechnicalArrivalDateTime.HasValue;
                // Keep this before TechnicalArrivalDateTime. The arrival setter needs the created
                // date already set to compute the span.
                ReportCreatedDateTime = _reportDetail.ReportCreatedDateTime;
                TechnicalArrivalDateTime = _reportDetail.TechnicalArrivalDateTime;
                // Files are split by IsImage into photos and documents. Both are decoded from
                // base64 and marked blocked, and MapUpdatedMocReport leaves blocked files out, so
                // files already on the server are not sent again.
                PhotoFiles = getMocFilesResult.Where(f => f.IsImage).Select(f => AttachmentFile.FromBase64String(f.Name, f.File, true)).ToObservableCollection();
                DocFiles = getMocFilesResult.Where(f => !f.IsImage).Select(f => AttachmentFile.FromBase64String(f.Name, f.File, true)).ToObservableCollection();
                GetTechnicalArrivalTime();
            }
            catch (Exception exception)
            {
                // En caso error, lo gestiona la UI: notificando, y mostrarndo la ultima vista en especial el detalle incidencia
                SnackBarService.ShowSnack(exception.Message, null, null, null, Color.FromRgb(210, 70, 12), 12, 51, 20, 20, 20, TypeFaceStyleEnum.Normal);
                // On a load failure the user is returned to the root page, so the detail screen is
                // never left half filled.
                await NavigationService.PopToRootPage(this);
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Gets the Technical Arrival Time.
        /// </summary>
        private void GetTechnicalArrivalTime()
        {
            // Without an arrival there is nothing to show, and the default technician text stays.
            if (!HasTechnicalArrival)
                return;

            // Lifted subtraction gives null if either date is missing. For example, created 10:00
            // and arrived 10:45 gives 45 minutes, which is then rounded to the nearest whole
            // minute for the text.
            TechnicalArrivalTimeSpan = TechnicalArrivalDateTime - ReportCreatedDateTime;

            if (TechnicalArrivalTimeSpan == null) 
                return;

            TechnicianArrivalText = string.Format(AppResources.moc_detail_page_technician_arrived, Convert.ToInt32(TechnicalArrivalTimeSpan.Value.TotalMinutes));
        }

        /// <summary>
        /// Updates the Moc Report file and Description.
        /// </summary>
        private async void UpdateMocReportFilesAndDescription()
        {
            // IsBusy is set before validation, so every exit path below must clear it again.
            LoadingText = AppResources.Sending_Moc_Report;
            IsBusy = true;

            if (DescriptionValidation.Validate())
            {
                // The connection is checked only after the description passes validation. An empty
                // description shows the generic alert and nothing is sent.
                if (!ConnectionService.IsConnected())
                {
                    SnackBarService.ShowSnack(AppResources.ManagementLogin_Error_NoInternetConnection, null, null, null, Color.FromRgb(210, 70, 12));
                    IsBusy = false;
                    return;
                }

                try
                {
                    await _managementMocReport.UpdateMocReportFilesAndDescriptionAsync(_parameter.MOCCaseId, MapUpdatedMocReport());

                }
                catch
                {
                    // When sending fails, the dialog offers to phone the control centre through a
                    // tel: URI built from MocPhoneNumber, which depends on IsPro. The user stays
                    // on the page so the edits are kept.
                    await MessageService.ShowConfirmationImage(AppResources.MocReportSendingErrorTitle,
                        AppResources.MocReportSendingErrorMessage, AppResources.MocReportSendingErrorLeftButton, null, AppResources.MocReportSendingErrorRightButton,
                () => Device.OpenUri(new Uri($"tel:{MocPhoneNumber}")), false, TextAlignment.Center);

                    IsBusy = false;
                    return;
                }
                
                // The success notification is created only after a successful send and after
                // returning to the root page.
                await NavigationService.PopToRootPage(this);

                _notificationService.Create(title: AppResources.MocReport,
                    description: $"El informe se ha notificado correctamente al departamento MOC con fecha {DateTime.Now:dd/MM/yyyy HH:mm}. Gracias.",
                    owner: Owner.Employee);
            }
            else
                await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic);

            IsBusy = false;
        }

        /// <summary>
        /// Notifies the technician arrival.
        /// </summary>
        private void NotifyTechnicianArrival()
        {
            var actions = new List<IBottomSheetItem>
            {
                new BottomSheetItem
                {
                    // The arrival is shown optimistically before the server call. On failure,
                    // HasTechnicalArrival is reset, but the local arrival time stays set.
                    Command = new MvxAsyncCommand(async ()=>
                    {
                        try
                        {
                            LoadingText = AppResources.moc_detail_page_technician_updating;
                            IsBusy = true;
                            HasTechnicalArrival = true;
                            // The arrival time is taken in UTC here, and elapsed minutes are
                            // measured against ReportCreatedDateTime, so that value is assumed to
                            // be in UTC as well.
                            TechnicalArrivalDateTime = DateTime.UtcNow;
                            await _managementMocReport.MarkTechnicianArrivalAsync(_parameter.MOCCaseId);
                            GetTechnicalArrivalTime();
                        }
                        catch (Exception exception)
                        {
                            HasTechnicalArrival = false;
                            SnackBarService.ShowSnack(exception.Message, null, null, null, Color.FromRgb(210, 70, 12));
                        }
                        finally
                        {
                            IsBusy = false;
                        }

                    }),
                    Title = AppResources.moc_detail_page_confirm_technician
                },
            };

            // Dismissing the sheet without confirming resets the arrival flag.
            _bottomSheetDialogService.ShowBottomSheet(actions, cancelAction: () => HasTechnicalArrival = false);
        }

        /// <summary>
        /// Maps the updated Moc report.
        /// </summary>
        private MocReport MapUpdatedMocReport()
        {
            var mocReport = new MocReport()
            {
                Description = DescriptionValidation.Value,
            };

            // Only newly added, unblocked files are sent. Files loaded from the server are blocked
            // and left out, so the request holds just the additions.
            if (PhotoFiles.Any())
                mocReport.Files.AddRange(PhotoFiles?.Where(f => !f.IsBlocked).Select(f => new MocFile()
                {
                    Name = f.Name,
                    File = f.ByteArray
                }));

            if (DocFiles.Any())
                mocReport.Files.AddRange(DocFiles?.Where(f => !f.IsBlocked).Select(f => new MocFile()
                {
                    Name = f.Name,
                    File = f.ByteArray
                }));

            return mocReport;
        }


        /// <summary>
        /// Check Moc Files.
        /// </summary>
        private void CheckMocFiles()
        {
            // This clears the collection that Value currently refers to. After the first call that
            // is MocFiles itself, so MocFiles is emptied before it is refilled, which stops
            // duplicate entries.
            MocFileValidation.Value.Clear();

            foreach (var document in PhotoFiles)
                MocFiles.Add(document);

            foreach (var photo in DocFiles)
                MocFiles.Add(photo);

            // Validate checks the five-item limit against the combined photo and doc count, and
            // CheckCanAddFiles updates whether more files can be picked.
            MocFileValidation.Value = MocFiles;

            MocFileValidation.Validate();

            MocFileValidation.CheckCanAddFiles();
        }

        /// <summary>
        /// Validates button status.
        /// </summary>
        private void CheckButtonStatus()
        {
            // Until the detail has loaded there is nothing to compare against, so the button keeps
            // its current state.
            if (_reportDetail == null)
                return;

            // Send is enabled when the description differs from the server copy or the file count
            // has changed. Removing one file and adding another leaves the count the same, so the
            // button stays disabled.
            SendButtonEnabled = _reportDetail.Description != DescriptionValidation.Value ||
                _reportDetail.Files.Count != PhotoFiles.Count + DocFiles.Count;
        }
        #endregion
    }
}
