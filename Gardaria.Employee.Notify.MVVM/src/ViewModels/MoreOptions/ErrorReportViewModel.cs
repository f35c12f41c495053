/*
 * Builds a one-section error report form, takes in each answer the form reports, and on command
 * sends the chosen screen, the description and an optional database path through the error
 * notification manager. The constructor resolves that manager, wraps the send command in a Lazy
 * and calls InitializeFields, so ScreenName and the section list exist before any binding reads
 * them. ProcessResult fills ScreenName, UserDescription and SendDb one answer at a time, and
 * DoSendErrorReportAsync reads all three. After a successful send, InitializeFields rebuilds the
 * sections and the default screen. IsBusy is the flag the send checks and sets around its work.
 */
using MvvmCross;
using MvvmCross.Commands;

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Gardaria.Employee.DL.Platform;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.MoreOptions
{
    /// <summary>
    /// Builds the error report form and sends the chosen screen, the user's text and, optionally,
    /// the local database file.
    /// </summary>
    public class ErrorReportViewModel : BaseViewModel, INotifyErrorViewModel, IBaseReportCustomization
    {
        /// <summary>
        /// The Lazy creates the command on the first read of CmdSendErrorReport and hands back that
        /// same instance on every later read.
        /// </summary>
        private readonly Lazy<IMvxAsyncCommand> _cmdSendErrorReport;
        private ObservableCollection<ReportSection> _errorReportSections;
        private readonly IManagementNotifyError _managementNotifyErrors;
        
        /// <summary>
        /// These ids must match the field Ids declared in InitializeFields, because ProcessResult
        /// routes answers by id.
        /// </summary>
        private const string SelectPage = "SelectPage";
        /// <summary>
        /// The answer for this id goes through bool.Parse, so the checkbox must report the text
        /// "True" or "False" in any letter case; any other text makes ProcessResult throw.
        /// </summary>
        private const string CheckToSendBD = "CheckToSendBD";

        /// <summary>
        /// Starts as DefaultScreen, set by InitializeFields, and is replaced when the dropdown
        /// answer arrives through ProcessResult.
        /// </summary>
        public string ScreenName { get; set; }

        /// <summary>
        /// Not reset by InitializeFields, so after a send it keeps the last text until the form
        /// reports a new answer.
        /// </summary>
        public string UserDescription { get; set; }

        /// <summary>
        /// Also left alone by InitializeFields; it stays false until the checkbox answer is parsed
        /// in ProcessResult.
        /// </summary>
        public bool SendDb { get; set; }

        public ErrorReportViewModel()
        {
            // Resolved at construction, so IManagementNotifyError has to be registered in the
            // container before this view model is created.
            _managementNotifyErrors = Mvx.IoCProvider.Resolve<IManagementNotifyError>();

            _cmdSendErrorReport = new Lazy<IMvxAsyncCommand>(() => new MvxAsyncCommand(DoSendErrorReportAsync));
            // Runs last, so the sections and the default screen are ready once the constructor
            // returns.
            InitializeFields();
        }

        public IMvxCommand CmdSendErrorReport => _cmdSendErrorReport.Value;

        /// <summary>
        /// Called for each answered form field; unknown ids are ignored and the report never
        /// reloads.
        /// </summary>
        public Task<ProcessResultsResult> ProcessResult(string result, string questionId)
        {
            // Throws if questionId is null, since Equals is called on it.
            if (questionId.Equals(SelectPage))
                ScreenName = result;
            else if (questionId.Equals("UserDescription"))
                UserDescription = result;
            else if (questionId.Equals(CheckToSendBD))
                SendDb = bool.Parse(result);

            // No answer changes the layout, so the form is told not to rebuild. The result is
            // already known, and Task.FromResult returns it without any async work.
            return Task.FromResult(new ProcessResultsResult() { ReloadReport = false });
        }

        private async Task DoSendErrorReportAsync()
        {
            try
            {
                // Guards against a second tap starting a parallel send while one is in flight.
                if (IsBusy)
                    return;

                // Set inside the try, so the finally clears it whether the send succeeds, throws
                // or stops because a field is empty.
                IsBusy = true;

                // Both fields are mandatory; ScreenName starts as the default screen, so normally
                // only the description can be missing.
                if (!string.IsNullOrEmpty(ScreenName) && !string.IsNullOrEmpty(UserDescription))
                {
                    string dbPath = null;
                    // The database path is only resolved when the user ticked the checkbox;
                    // otherwise null is passed and no file is attached.
                    if (SendDb)
                    {
                        ISqliteConnectionFactory connectionFactory = Mvx.IoCProvider.Resolve<ISqliteConnectionFactory>();
                        // Looks up the file path of the database whose name the connection factory
                        // gives. With SendDb false this never runs and dbPath stays null.
                        dbPath = Mvx.IoCProvider.Resolve<ILocalDatabaseService>().GetPath(connectionFactory.DBName);
                    }

                    // If this call throws, the alert and the reset are both skipped and control
                    // goes to the catch, so the form keeps the user's answers.
                    await _managementNotifyErrors.SendErrorsAsync(ScreenName, UserDescription, dbPath);
                    // The alert has an empty title and a centred success message, and its button
                    // text is the literal "Aceptar" rather than a resource.
                    await MessageService.ShowAlert(string.Empty, AppResources.ErrorReport_Msg_SentSuccesfully,
                        "Aceptar", null, false, Xamarin.Forms.TextAlignment.Center);
                    // Resets the form only after a successful send, so a failed send keeps what
                    // the user typed.
                    InitializeFields();
                }
                else
                    await MessageService.ShowAlert(AppResources.ErrorReport_Msg_AllFieldsAreMandatory);
            }
            catch (Exception ex)
            {
                // The exception goes to the base class's handler and does not leave the async
                // command.
                ProcessException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        public ObservableCollection<ReportSection> ErrorReportSections
        {
            get { return _errorReportSections; }
            // SetProperty raises a change only when the value differs. InitializeFields always
            // assigns a new collection, so each reset raises a change.
            set { SetProperty(ref _errorReportSections, value); }
        }


        #region Private methods
        /// <summary>
        /// Serves as the starting ScreenName and as the dropdown's DefaultValue, and it is also the
        /// last option in the list, so the default is always one of the choices.
        /// </summary>
        private const string DefaultScreen = "Desconocida";
        /// <summary>
        /// Rebuilds the whole section list and resets ScreenName to the default, which is also the
        /// last dropdown option.
        /// </summary>
        protected void InitializeFields()
        {
            var selectPageModel = DefaultScreen;
            ScreenName = selectPageModel;
            // Every field's SectionId matches this section's Id, "GeneralInfo". Order values 2, 3
            // and 4 set the field order, with the label at int.MinValue above them. The
            // description field's Id is the literal "UserDescription", which is the same literal
            // ProcessResult tests for.
            ErrorReportSections = new ObservableCollection<ReportSection>
            {
                //Seccion General Information
                new ReportSection
                {
                    // Option lists are stored as JSON arrays of strings. The screen dropdown lists
                    // nineteen entries, and two of them are built from AppResources titles, so
                    // their text follows the current resource language.
                    Id = "GeneralInfo",
                    ReportId = "ErrorReport",
                    Title = string.Empty,
                    DefaultCollapsed = false,
                    Description = string.Empty,
                    HasSpecialCollapasable = false,
                    IsScrollable = true,
                    HelpResourceName = string.Empty,
                    IsCollapsed = false,
                    Order = 0,
                    Fields = new List<ReportField>
                    {
                        new ReportField
                        {
                            // Order int.MinValue keeps this mandatory-fields note above every
                            // other field.
                            Id = "*",
                            DataType = FieldDataType.Label,
                            DefaultValue = string.Empty,
                            IsMandatory = false,
                            HasHelp = false,
                            Order = int.MinValue,
                            Question = AppResources.HeadReport_FieldsMandatory,
                            SectionId = "GeneralInfo",
                            OptionValues = string.Empty,
                            LastUpdateUtc = DateTime.UtcNow
                        },
                        new ReportField
                        {
                            Id = SelectPage,
                            DataType = FieldDataType.Dropdown,
                            DefaultValue = selectPageModel,
                            IsMandatory = true,
                            HasHelp = false,
                            Order = 2,
                            Question = AppResources.ErrorReport_Field_Label_SelectPage,
                            Hint = string.Empty,
                            SectionId = "GeneralInfo",
                            OptionValues = JsonConvert.SerializeObject(new List<string>(){"Calendario", "Formularios - Verificación en línea", "Formularios - Vibraciones",
                                "Formularios - Baja/Alta médica", "Formularios - Exceso de actividad", "Formularios - SIM", "Formularios - Maintenance Request", $"Formularios - {AppResources.AdditionalCrew_Title}",
                                $"Formularios - {AppResources.FlightReport_Title}", "Programación compartida", "Listado de vuelos", "Más opciones - Qualification Card", "Más opciones - Ajustes",
                                "Más opciones - Reporte de errores", "Más opciones - Flight Crew Briefing Card", "Más opciones - Cabin Crew Briefing Card", "Histórico Informes",
                                "Notificaciones",DefaultScreen}),
                            Parameters = new Dictionary<string, object>{
                                                    {"IsNextIconVisible", true},
                                                    {"IsCheckIconVisible", false},
                                                    {"PlaceholderText", AppResources.ErrorReport_Field_Label_SelectPage},
                                                    {"EntryTypeValue", EntryType.Dropdown}
                                                },
                            LastUpdateUtc = DateTime.UtcNow, JsonPath = "screen", Format = "string"
                        },
                        new ReportField
                        {
                            Id =  "UserDescription",
                            DataType = FieldDataType.Dropdown,
                            DefaultValue = "",
                            IsMandatory = true,
                            HasHelp = false,
                            Order = 3,
                            Question = AppResources.ErrorReport_Field_UserDescripcion_Placeholder,
                            Hint = string.Empty,
                            SectionId = "GeneralInfo",
                            OptionValues = string.Empty,
                            LastUpdateUtc = DateTime.UtcNow,
                            Parameters = new Dictionary<string, object>{
                                                    {"IsNextIconVisible", false},
                                                    {"IsCheckIconVisible", false},
                                                    {"PlaceholderText", AppResources.ErrorReport_Field_UserDescripcion_Placeholder},
                                                    {"EntryTypeValue", EntryType.Editor}
                            },
                        },
                        new ReportField
                        {
                            Id = CheckToSendBD,
                            DataType = FieldDataType.Checkbox,
                            Order = 4,
                            Hint = string.Empty,
                            OptionValues = JsonConvert.SerializeObject(new List<string>(){AppResources.ErrorReport_Field_CheckBox}),
                            Format = "bool", SectionId = "GeneralInfo", LastUpdateUtc = DateTime.UtcNow
                        },
                    }
                }
            };
        }
        #endregion
    }
}
