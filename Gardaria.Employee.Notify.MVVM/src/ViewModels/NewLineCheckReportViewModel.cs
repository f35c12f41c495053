/*
 * Runs a step-by-step line check report form that holds one report, or two in double mode, and
 * saves each step to local storage before moving on. InitializeAsync loads suggestion lists and
 * the question sections, drops NotApplyCode qualifications and preselects StandardCode, then
 * either restores the stored reports or creates new ones. That depends on _reportRole and
 * IsDoubleReport, which Prepare sets, so Prepare has to run first. Report always points at
 * _firstReport or _secondReport, and every validation, save and flag method acts on whichever one
 * it points at. Saving validates the current section, moves Report.CurrentSection forward and
 * rewrites the whole store, while sending maps the reports to requests and returns to the root
 * page.
 */
#nullable enable
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.Common.Aircrafts;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.LineCheck;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class NewLineCheckReportViewModel : BaseViewModel, IMvxViewModel<KnownLineCheckRole>
    {
        #region Constants

        /// <summary>
        /// Qualification codes compared with Qualification.Code. InitializeQualifications
        /// preselects the one in StandardCode on each question.
        /// </summary>
        private const string StandardCode = "S";
        private const string GoodCode = "G";
        /// <summary>
        /// Selecting a qualification with PoorCode, StandardMinusCode or GoodCode opens the
        /// sub-question dialog in QualificationPressed. Only PoorCode makes Valoration "false".
        /// </summary>
        private const string StandardMinusCode = "S-";
        private const string PoorCode = "P";
        /// <summary>
        /// Qualifications with this code are removed from every top-level question in
        /// InitializeAsync, so the user can never pick them.
        /// </summary>
        private const string NotApplyCode = "N/A";
        /// <summary>
        /// Matched against LineCheckSection.Code to find the template sections that CreateNewReport
        /// and LoadSectors pass to LineCheckSectionMapper.Clone.
        /// </summary>
        private const string CompetencesSectionCode = "CompetenceResult";
        private const string EventsSectionCode = "Events";

        #endregion

        #region Fields

        /// <summary>
        /// Template sections built once in InitializeAsync. It stays null until then, and
        /// CreateNewReport and ResetSectorsExceptGeneral dereference it with '!', so both need
        /// initialization to have finished first.
        /// </summary>
        private List<LineCheckSection>? _sections;

        private readonly IManagementNewLineCheckReport _managementLineCheckReport;
        private readonly GetAirportBasesFromLocalApplicationService _getAirportBasesFromLocalApplicationService;
        private readonly GetLineCheckQuestionsFromLocalApplicationService _getSections;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;
        private readonly GetAircraftsFromLocalApplicationService _aircraftsFromLocalService;
        /// <summary>
        /// Role used for the first new report. Prepare turns CPFO into CP here, so this field never
        /// holds CPFO.
        /// </summary>
        private KnownLineCheckRole _reportRole;

        /// <summary>
        /// The two report slots. The first is filled on every successful initialization. The second
        /// is filled only when two reports were stored or double mode creates an FO report.
        /// </summary>
        private NewLineCheckReport? _firstReport;
        private NewLineCheckReport? _secondReport;

        /// <summary>
        /// Set by ChangeReport: 0 when the CP report is shown and 1 when the second slot is shown.
        /// </summary>
        private int _currentTabPosition;

        private NewLineCheckReport? _report;
        private string _firstSectorTitle;
        private string _secondSectorTitle;
        private string _loadingText;
        private string _saveSendText;
        private bool _isGeneralSectionActive;
        private bool _isFirstSectorSectionActive;
        private bool _isSecondSectorSectionActive;
        private bool _isCompetencesResultSectionActive;
        private bool _isEventsSectionActive;
        private bool _isRemarksSectionActive;
        private bool _isGeneralSectionCollapsed;
        private bool _isFirstSectorSectionCollapsed;
        private bool _isSecondSectorSectionCollapsed;
        private bool _isCompetencesResultSectionCollapsed;
        private bool _isEventsSectionCollapsed;
        private bool _isRemarksSectionCollapsed;
        private bool _isDoubleReport;
        private ObservableCollection<Airport>? _airportsSuggestions;
        private ObservableCollection<AirportBase>? _airportBaseSuggestions;
        private ObservableCollection<Aircraft>? _aircraftSuggestions;

        #endregion

        #region Constructor

        /// <summary>
        /// The airport bases service comes from the constructor, and the other services are
        /// resolved from the MvvmCross IoC container here. They must be registered before this view
        /// model is constructed, or Resolve throws.
        /// </summary>
        public NewLineCheckReportViewModel(GetAirportBasesFromLocalApplicationService getAirportBasesFromLocalApplicationService)
        {
            _managementLineCheckReport = MvvmCross.Mvx.IoCProvider.Resolve<IManagementNewLineCheckReport>();
            _getAirportBasesFromLocalApplicationService = getAirportBasesFromLocalApplicationService;

            _managementLineCheckReport = MvvmCross.Mvx.IoCProvider.Resolve<IManagementNewLineCheckReport>();
            _getSections = MvvmCross.Mvx.IoCProvider.Resolve<GetLineCheckQuestionsFromLocalApplicationService>();
            _airportsFromLocalService = MvvmCross.Mvx.IoCProvider.Resolve<GetAirportsFromLocalApplicationService>();
            _aircraftsFromLocalService = MvvmCross.Mvx.IoCProvider.Resolve<GetAircraftsFromLocalApplicationService>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The report being shown and edited. ChangeReport swaps it between the two slots, and
        /// validation, saving, section flags and texts all read it, so swapping it changes which
        /// report those methods act on.
        /// </summary>
        public NewLineCheckReport? Report
        {
            get => _report;
            set => SetProperty(ref _report, value);
        }

        /// <summary>
        /// Starts with the anonymous title from InitializeAsync. LoadReportTexts replaces it with a
        /// title that includes the chosen first sector.
        /// </summary>
        public string FirstSectorTitle
        {
            get => _firstSectorTitle;
            set => SetProperty(ref _firstSectorTitle, value);
        }

        /// <summary>
        /// LoadReportTexts builds this from FirstSector.Next(), so it always names the sector after
        /// the first one.
        /// </summary>
        public string SecondSectorTitle
        {
            get => _secondSectorTitle;
            set => SetProperty(ref _secondSectorTitle, value);
        }

        public string LoadingText
        {
            get => _loadingText;
            set => SetProperty(ref _loadingText, value);
        }

        /// <summary>
        /// Button label. It starts as the save text, and LoadReportTexts switches it to the send
        /// text on Remarks in double mode once the other report is finished.
        /// </summary>
        public string SaveSendText
        {
            get => _saveSendText;
            set => SetProperty(ref _saveSendText, value);
        }

        /// <summary>
        /// The Active flags add up as sections are reached: SetSectionActive turns on every section
        /// up to and including Report.CurrentSection.
        /// </summary>
        public bool IsGeneralSectionActive
        {
            get => _isGeneralSectionActive;
            set => SetProperty(ref _isGeneralSectionActive, value);
        }

        public bool IsFirstSectorSectionActive
        {
            get => _isFirstSectorSectionActive;
            set => SetProperty(ref _isFirstSectorSectionActive, value);
        }

        public bool IsSecondSectorSectionActive
        {
            get => _isSecondSectorSectionActive;
            set => SetProperty(ref _isSecondSectorSectionActive, value);
        }

        public bool IsCompetencesResultSectionActive
        {
            get => _isCompetencesResultSectionActive;
            set => SetProperty(ref _isCompetencesResultSectionActive, value);
        }

        public bool IsEventsSectionActive
        {
            get => _isEventsSectionActive;
            set => SetProperty(ref _isEventsSectionActive, value);
        }

        public bool IsRemarksSectionActive
        {
            get => _isRemarksSectionActive;
            set => SetProperty(ref _isRemarksSectionActive, value);
        }

        /// <summary>
        /// The Collapsed flags work the other way from the Active flags: SetCollapsed expands only
        /// the current section and collapses all the others.
        /// </summary>
        public bool IsGeneralSectionCollapsed
        {
            get => _isGeneralSectionCollapsed;
            set => SetProperty(ref _isGeneralSectionCollapsed, value);
        }

        public bool IsFirstSectorSectionCollapsed
        {
            get => _isFirstSectorSectionCollapsed;
            set => SetProperty(ref _isFirstSectorSectionCollapsed, value);
        }

        public bool IsSecondSectorSectionCollapsed
        {
            get => _isSecondSectorSectionCollapsed;
            set => SetProperty(ref _isSecondSectorSectionCollapsed, value);
        }

        public bool IsCompetencesResultSectionCollapsed
        {
            get => _isCompetencesResultSectionCollapsed;
            set => SetProperty(ref _isCompetencesResultSectionCollapsed, value);
        }

        public bool IsEventsSectionCollapsed
        {
            get => _isEventsSectionCollapsed;
            set => SetProperty(ref _isEventsSectionCollapsed, value);
        }

        public bool IsRemarksSectionCollapsed
        {
            get => _isRemarksSectionCollapsed;
            set => SetProperty(ref _isRemarksSectionCollapsed, value);
        }

        /// <summary>
        /// Set by Prepare for CPFO, or by InitializeAsync when exactly two stored reports exist. It
        /// decides whether two reports are created, saved, sent, and checked for the send label.
        /// </summary>
        public bool IsDoubleReport
        {
            get => _isDoubleReport;
            set => SetProperty(ref _isDoubleReport, value);
        }

        public int CurrentTabPosition
        {
            get => _currentTabPosition;
            set => SetProperty(ref _currentTabPosition, value);
        }

        /// <summary>
        /// Suggestion lists filled once in InitializeAsync. Each one is empty when its local lookup
        /// reports failure.
        /// </summary>
        public ObservableCollection<Airport>? AirportsSuggestions
        {
            get => _airportsSuggestions;
            set => SetProperty(ref _airportsSuggestions, value);
        }

        public ObservableCollection<AirportBase>? AirportBaseSuggestions
        {
            get => _airportBaseSuggestions;
            set => SetProperty(ref _airportBaseSuggestions, value);
        }

        public ObservableCollection<Aircraft>? AircraftSuggestions
        {
            get => _aircraftSuggestions;
            set => SetProperty(ref _aircraftSuggestions, value);
        }

        #region Commands

        /// <summary>
        /// Each getter builds a new command object on every read. Unlike the other commands, this
        /// one has no can-execute check on IsBusy.
        /// </summary>
        public IMvxAsyncCommand SaveAndSendReportCommand => new MvxAsyncCommand(SaveOrSendReport);
        public IMvxAsyncCommand<LineCheckQuestion> QualificationPressedCommand => new MvxAsyncCommand<LineCheckQuestion>(QualificationPressed, _ => !IsBusy);
        public IMvxCommand<KnownLineCheckSector> FirstSectorChangedCommand => new MvxCommand<KnownLineCheckSector>(FirstSectorChanged, _ => !IsBusy);
        /// <summary>
        /// Takes a role name. Enum.Parse throws for a name that is not a KnownLineCheckRole member,
        /// "CP" selects the first slot, and any other valid name selects the second.
        /// </summary>
        public IMvxCommand<string> ChangeReportCommand => new MvxCommand<string>(ChangeReport, _ => !IsBusy);
        public IMvxCommand CmdBack => new MvxAsyncCommand(CloseReport, () => !IsBusy);

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Loads reference data and sections, then restores or creates the reports, then sets the
        /// section flags. IsBusy is true for the whole run and is cleared both on success and in
        /// the catch block.
        /// </summary>
        public override async Task InitializeAsync()
        {
            try
            {
                IsBusy = true;

                #region Inicialización de valores

                LoadingText = AppResources.Reports_Loading;
                SaveSendText = AppResources.Report_LC_Save;
                FirstSectorTitle = AppResources.Report_LC_FirstSection_Title_Anonymus;
                SecondSectorTitle = AppResources.Report_LC_SecondSection_Title_Anonymus;

                // A failed lookup gives an empty suggestion list instead of stopping
                // initialization. The same pattern repeats for airport bases and aircraft.
                var airportsResponse = await _airportsFromLocalService.ExecuteAsync();
                var airports = airportsResponse.IsSuccess ? airportsResponse.Data.ToList() : Enumerable.Empty<Airport>().ToList();
                AirportsSuggestions = airports.ToObservableCollection();

                var airportBasesResponse = await _getAirportBasesFromLocalApplicationService.ExecuteAsync();
                var airportBases = !airportBasesResponse.IsSuccess ? Enumerable.Empty<AirportBase>() : airportBasesResponse?.Data?.AirportBaseList;
                AirportBaseSuggestions = airportBases.ToObservableCollection();

                var aircraftsResponse = await _aircraftsFromLocalService.ExecuteAsync();
                var aircrafts = aircraftsResponse.IsSuccess ? aircraftsResponse.Data.ToList() : Enumerable.Empty<Aircraft>().ToList();
                AircraftSuggestions = aircrafts.ToObservableCollection();

                // Creo una lista de secciones
                var sections = (await _getSections.ExecuteAsync()).Data.LineCheckSectionList.ToObservableCollection();
                // Filters only the top-level questions' qualifications, not sub-questions. This
                // happens before mapping, so the mapped sections never offer NotApplyCode.
                sections.ForEach(s => s.Questions.ForEach(q => q.Qualifications = q.Qualifications.Where(qs => qs.Code != NotApplyCode).ToList()));
                _sections = LineCheckSectionMapper.Convert(sections).ToList();
                // Preselects StandardCode on each template question. The sections that reports
                // receive through Clone then start from that default.
                _sections.SelectMany(s => s.Questions).ForEach(InitializeQualifications);

                // Convertimos a List porque sino por allá dentro no funciona correctamente los selecteds files dependiendo en and que iteración estemos.
                var reports = LineCheckReportMapper.NewConvert(await _managementLineCheckReport.GetAllAsync()).ToList();

                // The first stored report always goes into _firstReport. Exactly two stored
                // reports fill the second slot and turn on double mode; any other count leaves
                // IsDoubleReport as Prepare set it.
                if (reports.Any())
                {
                    _firstReport = reports.FirstOrDefault();
                    if (reports.Count == 2)
                    {
                        _secondReport = reports.LastOrDefault();
                        IsDoubleReport = true;
                    }

                    // Restored reports may already have a first sector and a later CurrentSection,
                    // so the titles and the send label are refreshed here.
                    Report = _firstReport!;
                    LoadReportTexts();
                }
                else
                {
                    // Nothing is stored, so new reports are created. For example, Prepare(CPFO)
                    // gives _reportRole CP and IsDoubleReport true, which creates a CP report here
                    // and an FO report in the second slot.
                    _firstReport = CreateNewReport(_reportRole);
                    Report = _firstReport;

                    if (IsDoubleReport)
                    {
                        _secondReport = CreateNewReport(KnownLineCheckRole.FO);
                    }
                }

                #endregion

                // Both methods read Report.CurrentSection. A restored report therefore reopens at
                // the section where it was last saved.
                SetCollapsed();
                SetSectionActive();

                IsBusy = false;
            }
            catch (Exception)
            {
                // If any step above throws, the snackbar is shown and the screen stops being busy,
                // so the back button still leaves it.
                IsBusy = false;
                SnackBarService.ShowSnack(AppResources.SnackBar_Generic_Error, snackColor: Xamarin.Forms.Color.FromRgb(210, 70, 12));
            }
        }

        /// <summary>
        /// Called with the navigation parameter before InitializeAsync. CPFO means two reports: the
        /// first gets role CP and IsDoubleReport is switched on. Any other role is used as it is,
        /// in single mode.
        /// </summary>
        public void Prepare(KnownLineCheckRole parameter)
        {
            if (parameter == KnownLineCheckRole.CPFO)
            {
                _reportRole = KnownLineCheckRole.CP;
                IsDoubleReport = true;
            }
            else _reportRole = parameter;

            base.Prepare();
        }

        /// <summary>
        /// With one report, a press on Remarks sends and any other press saves and advances. With
        /// two reports, it sends only when the shown report is on Remarks, not yet finished, and at
        /// least one of the reports is finished; every other case saves. Exceptions are swallowed
        /// by the empty catch.
        /// </summary>
        private async Task SaveOrSendReport()
        {
            try
            {
                if (!IsDoubleReport)
                {
                    if (Report.CurrentSection == KnownNewLineCheckSection.Remarks)
                        await SendReport();
                    else await SaveReport();
                }
                else
                {
                    // Example: the CP report was saved on Remarks and marked finished, and
                    // SaveReport switched to FO. When FO later reaches Remarks,
                    // _firstReport.IsReportFinished is true, so this press sends both reports.
                    if (Report.CurrentSection == KnownNewLineCheckSection.Remarks && !Report.IsReportFinished)
                        if (_firstReport.IsReportFinished || _secondReport.IsReportFinished)
                            await SendReport();
                        else await SaveReport();
                    else await SaveReport();
                }
            }
            catch { }
        }

        /// <summary>
        /// Handles a press on a competence-result qualification. It takes a JSON snapshot of the
        /// sub-questions, clears their selections when the choice differs from PreviousSelected,
        /// and takes a second snapshot. For PoorCode, StandardMinusCode or GoodCode it opens the
        /// dialog; any other code is accepted at once. CheckValoration then refreshes the Remarks
        /// result.
        /// </summary>
        private async Task QualificationPressed(LineCheckQuestion question)
        {
            // Rules only applies to Competence result methods, section code "CompetenceResult"
            if (question?.Section?.Code != CompetencesSectionCode) return;

            // Alert users about selected methods when Poor, Standard- or Good is selected
            string oldPreviousSubQuestion = JsonConvert.SerializeObject(question.Questions);
            // The first selected qualification, or null when nothing is selected.
            var qualification = question.Qualifications.FirstOrDefault(q => q.IsSelected);
            // Changing to a different qualification invalidates the sub-answers given for the old
            // one, so every sub-question selection is cleared.
            if (question.PreviousSelected != null && question.PreviousSelected.Title != qualification?.Title)
            {
                question.Questions.ForEach(sq => sq.Qualifications.ForEach(a => a.IsSelected = false));
            }

            // Taken after the clearing. The two snapshots let the dialog callbacks restore either
            // the cleared state or the state from before the press.
            string previousSubQuestions = JsonConvert.SerializeObject(question.Questions);
            // Example: pressing a qualification with PoorCode opens the dialog. If
            // PreviousSelected was StandardCode, the sub-questions have already been cleared at
            // this point.
            if (qualification != null && (qualification.Code.Equals(PoorCode) || qualification.Code.Equals(StandardMinusCode) || qualification.Code.Equals(GoodCode)))
            {
                // The callback given with the cancel label restores the sub-questions. If the same
                // qualification is still selected, the cleared snapshot is kept. Otherwise the
                // original snapshot is rebuilt and PreviousSelected is selected again. The
                // callback given with the confirm label accepts the new choice as
                // PreviousSelected.
                await MessageService.ShowLineCheckReportDialog(question, question.QuestionTitle, Gardaria.Employee.Notify.Resources.AppResources.DisplayAlert_Default_Button_Cancel,
                    () =>
                    {
                        // DeserializeObject builds new question objects, so Questions is replaced
                        // with fresh instances rather than the ones the dialog edited.
                        question.Questions = JsonConvert.DeserializeObject<ObservableCollection<LineCheckQuestion>>(previousSubQuestions);

                        if (question.PreviousSelected != null)
                            qualification.IsSelected = question.PreviousSelected?.Title == qualification.Title;

                        if (qualification.IsSelected)
                            return;

                        question.Questions = JsonConvert.DeserializeObject<ObservableCollection<LineCheckQuestion>>(oldPreviousSubQuestion);
                        qualification = question.PreviousSelected;
                        if (qualification != null)
                            qualification.IsSelected = true;
                    }, Gardaria.Employee.Notify.Resources.AppResources.DisplayAlert_Default_Button_Confirm, () => question.PreviousSelected = qualification);
            }
            else
            {
                question.PreviousSelected = qualification;
            }
            CheckValoration();
        }

        /// <summary>
        /// Runs when the first sector is picked. Before the general section has been saved as
        /// valid, the choice is just recorded. Picking the same sector again does nothing. Any
        /// other change asks for confirmation, because confirming wipes every sector-dependent
        /// answer.
        /// </summary>
        private void FirstSectorChanged(KnownLineCheckSector selectedSector)
        {
            if (!Report.IsGeneralSectionValid)
            {
                Report.PreviousFirstSector = selectedSector;
                return;
            }
            if (Report.PreviousFirstSector.HasValue && Report.PreviousFirstSector.Value == selectedSector)
            {
                return;
            }

            // The cancel callback puts the previous sector back into FirstSector. The confirm
            // callback records the new sector, resets everything except general information, and
            // returns the form to GeneralInformation.
            MessageService.ShowConfirmation(string.Format(AppResources.Report_LC_FirstSectorChanged, selectedSector, Report.PreviousFirstSector), string.Empty, Gardaria.Employee.Notify.Resources.AppResources.DisplayAlert_Default_Button_Cancel,
                () =>
                {
                    //callback negativo
                    Report.FirstSector!.Value = Report.PreviousFirstSector;
                }, AppResources.Report_LC_ConfirmSwitch,
                () =>
                {
                    //callback positivo
                    Report.PreviousFirstSector = selectedSector;

                    // This also sets IsGeneralSectionValid to false, so the general section has to
                    // be saved again before the next sector change asks for confirmation.
                    ResetSectorsExceptGeneral();

                    Report.CurrentSection = KnownNewLineCheckSection.GeneralInformation;
                    SetCollapsed();
                    SetSectionActive();
                    LoadReportTexts();
                });
        }

        /// <summary>
        /// Points Report at the slot for the given role and moves the tab to match. It then
        /// recomputes the flags and texts, because they describe the newly shown report.
        /// </summary>
        private void ChangeReport(string parameter)
        {
            if (Enum.Parse(typeof(KnownLineCheckRole), parameter).Equals(KnownLineCheckRole.CP))
            {
                Report = _firstReport!;
                CurrentTabPosition = 0;
            }
            else
            {
                Report = _secondReport!;
                CurrentTabPosition = 1;
            }

            SetCollapsed();
            SetSectionActive();
            LoadReportTexts();
        }

        /// <summary>
        /// Back navigation. When the shown report has data, it offers discard or save. The button
        /// texts are listed in the same order as the commands in taskList, and either command ends
        /// on ProceduresViewModel.
        /// </summary>
        private async Task CloseReport()
        {
            if (HasValues())
            {
                var buttons = new List<string>();
                var taskList = new MvxObservableCollection<MvxAsyncCommand>();

                buttons.Add(AppResources.Report_LC_SaveOrDiscardDialog_Discard);
                buttons.Add(AppResources.Report_LC_SaveOrDiscardDialog_Save);

                taskList.Add(new MvxAsyncCommand(async () => await NavigationService.PopToViewModel<Procedures.ProceduresViewModel>()));
                taskList.Add(new MvxAsyncCommand(async () =>
                {
                    // SaveCurrentReport rewrites the store first, so the report can be restored by
                    // InitializeAsync the next time the screen opens.
                    await SaveCurrentReport();
                    await NavigationService.PopToViewModel<Procedures.ProceduresViewModel>();
                }));

                await MessageService.ShowButtonsConfirmation(
                    new ButtonsQuestionDialogParams(buttons, taskList),
                    AppResources.Report_LC_SaveOrDiscardDialog_Title,
                    Gardaria.Employee.Notify.Resources.AppResources.Cancel,
                    Gardaria.Employee.Notify.Resources.AppResources.Confirm);
            }
            else
            {
                await NavigationService.PopToViewModel<Procedures.ProceduresViewModel>();
            }
        }

        #region Private Methods

        /// <summary>
        /// Builds an empty report for a role, starting at GeneralInformation. GlobalEvaluation is
        /// the first question of the template section whose Sector is "-1". The competence and
        /// events sections come from LineCheckSectionMapper.Clone of their templates.
        /// </summary>
        private NewLineCheckReport? CreateNewReport(KnownLineCheckRole role)
        {
            var CompetencesSection = _sections!.FirstOrDefault(s => s.Code == CompetencesSectionCode);
            var EventsSection = _sections!.FirstOrDefault(s => s.Code == EventsSectionCode);

            NewLineCheckReport? report = new NewLineCheckReport
            {
                ReportRole = role,
                CurrentSection = KnownNewLineCheckSection.GeneralInformation,
                GlobalEvaluation = LineCheckSectionMapper.Clone(_sections!.FirstOrDefault(x => x.Sector == "-1"))?.Questions.FirstOrDefault(),
                CompetencesResultSection = LineCheckSectionMapper.Clone(CompetencesSection),
                EventsSection = LineCheckSectionMapper.Clone(EventsSection)
            };
            // Both dates default to local now, the block times default to the current UTC time of
            // day, and the supervisor fields come from the logged-in user's crew data.
            report.ReportDate.Value = DateTime.Now;
            report.PilotLicenseExpiry.Value = DateTime.Now;
            report.SupervisorName.Value = base.User.CrewData.Check;
            report.SupervisorCrewId.Value = base.User.CrewData.CrewId;
            report.FirstSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            report.SecondSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;

            // Runs after the clones above, so it only re-applies the StandardCode default to the
            // template questions that later clones and resets start from.
            _sections!.SelectMany(s => s.Questions).ForEach(InitializeQualifications);

            return report;
        }

        /// <summary>
        /// Validates the current section and shows the generic alert if it fails, leaving state
        /// unchanged. On success it stores the section's validity, then either marks the report
        /// finished on Remarks or moves to the next section and reloads it. The store is rewritten
        /// after either branch.
        /// </summary>
        private async Task SaveReport()
        {
            LoadingText = AppResources.Report_LC_Saving;

            if (Validate())
            {
                try
                {
                    // Validate stores nothing for GeneralInformation. This call stores
                    // IsGeneralSectionValid, which FirstSectorChanged and the final Remarks check
                    // both read.
                    CheckSectionValid();

                    if (Report.CurrentSection == KnownNewLineCheckSection.Remarks)
                    {
                        Report.IsReportFinished = true;
                    }
                    else
                    {
                        // Next() gives the section after the current one. SetSections then
                        // prepares that section's data and flags for the new position.
                        Report.CurrentSection = Report.CurrentSection.Next();
                        SetSections();
                    }

                    await SaveCurrentReport();

                    // After a report finishes, ChangeReport moves to the other role's slot. In
                    // double mode, finishing CP shows the FO report and finishing FO shows the CP
                    // report.
                    if (Report.IsReportFinished)
                    {
                        if (Report.ReportRole == KnownLineCheckRole.CP)
                        {
                            ChangeReport(KnownLineCheckRole.FO.ToString());
                        }
                        else if (Report.ReportRole == KnownLineCheckRole.FO)
                        {
                            ChangeReport(KnownLineCheckRole.CP.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    await MessageService.ShowAlert(ex);
                }
            }
            else await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic);
        }

        /// <summary>
        /// Validates the shown report's current section, then sends _firstReport plus, in double
        /// mode, _secondReport in a single SendAsync call. A send exception is shown as an alert.
        /// The busy flag is cleared and the page pops to root after both success and a shown
        /// failure.
        /// </summary>
        private async Task SendReport()
        {
            LoadingText = AppResources.Report_LC_Sending;

            if (Validate())
            {
                try
                {
                    IsBusy = true;
                    List<LineCheckReportRequest> requests = new List<LineCheckReportRequest>()
                    {
                      MapLineCheckReport(_firstReport),
                    };

                    if (IsDoubleReport)
                    {
                        requests.Add(MapLineCheckReport(_secondReport));
                    }

                    await _managementLineCheckReport.SendAsync(requests);
                }
                catch (Exception ex)
                {
                    await MessageService.ShowAlert(ex);
                }

                IsBusy = false;
                await NavigationService.PopToRootPage(this);
            }
            else await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic);
        }

        /// <summary>
        /// Selects the StandardCode qualification and records it as PreviousSelected, which
        /// QualificationPressed later compares against. Questions without that code are left
        /// untouched, and other selections are not cleared.
        /// </summary>
        private static void InitializeQualifications(LineCheckQuestion question)
        {
            var defQualification = question.Qualifications.FirstOrDefault(qua => qua.Code == StandardCode);

            if (defQualification == null)
                return;

            defQualification.IsSelected = true;
            question.PreviousSelected = defQualification;
        }

        /// <summary>
        /// Formats both sector titles from FirstSector and sets the button label. The label changes
        /// only on Remarks: in double mode it becomes the send text once the other report is
        /// finished, and in single mode it is set to the save text.
        /// </summary>
        private void LoadReportTexts()
        {
            FirstSectorTitle = string.Format(AppResources.Report_LC_FirstSection_Title,
                Report.FirstSector.Value.HasValue ? Report.FirstSector.Value.Value.ToString() : string.Empty);

            SecondSectorTitle = string.Format(AppResources.Report_LC_SecondSection_Title,
                     Report.FirstSector.Value.HasValue
                         ? Report.FirstSector.Value.Value.Next().ToString()
                         : string.Empty);

            if (Report.CurrentSection == KnownNewLineCheckSection.Remarks)
            {
                if (IsDoubleReport)
                {
                    if (Report == _firstReport && _secondReport.IsReportFinished)
                        SaveSendText = AppResources.Report_LC_Send;
                    if (Report == _secondReport && _firstReport.IsReportFinished)
                        SaveSendText = AppResources.Report_LC_Send;
                }
                else
                    SaveSendText = AppResources.Report_LC_Save;
            }
        }

        /// <summary>
        /// Every section up to and including CurrentSection is enabled. For example, Events enables
        /// everything except Remarks. A value outside these cases leaves the flags as they are.
        /// </summary>
        private void SetSectionActive()
        {
            switch (Report.CurrentSection)
            {
                case KnownNewLineCheckSection.GeneralInformation:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = false;
                    IsSecondSectorSectionActive = false;
                    IsCompetencesResultSectionActive = false;
                    IsEventsSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownNewLineCheckSection.FirstSector:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = false;
                    IsCompetencesResultSectionActive = false;
                    IsEventsSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownNewLineCheckSection.SecondSector:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsCompetencesResultSectionActive = false;
                    IsEventsSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownNewLineCheckSection.CompetenceResult:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsCompetencesResultSectionActive = true;
                    IsEventsSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownNewLineCheckSection.Events:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsCompetencesResultSectionActive = true;
                    IsEventsSectionActive = true;
                    IsRemarksSectionActive = false;
                    break;
                case KnownNewLineCheckSection.Remarks:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsCompetencesResultSectionActive = true;
                    IsEventsSectionActive = true;
                    IsRemarksSectionActive = true;
                    break;
            }
        }

        /// <summary>
        /// Exactly one section is expanded, the one matching CurrentSection. A value outside these
        /// cases leaves the flags as they are.
        /// </summary>
        private void SetCollapsed()
        {
            switch (Report.CurrentSection)
            {
                case KnownNewLineCheckSection.GeneralInformation:
                    IsGeneralSectionCollapsed = false;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsCompetencesResultSectionCollapsed = true;
                    IsEventsSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownNewLineCheckSection.FirstSector:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = false;
                    IsSecondSectorSectionCollapsed = true;
                    IsCompetencesResultSectionCollapsed = true;
                    IsEventsSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownNewLineCheckSection.SecondSector:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = false;
                    IsCompetencesResultSectionCollapsed = true;
                    IsEventsSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownNewLineCheckSection.CompetenceResult:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsCompetencesResultSectionCollapsed = false;
                    IsEventsSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownNewLineCheckSection.Events:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsCompetencesResultSectionCollapsed = true;
                    IsEventsSectionCollapsed = false;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownNewLineCheckSection.Remarks:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsCompetencesResultSectionCollapsed = true;
                    IsEventsSectionCollapsed = true;
                    IsRemarksSectionCollapsed = false;
                    break;
            }
        }

        /// <summary>
        /// Stores the validity of the current section into the matching flag on Report. Validate
        /// later combines these flags when the report reaches Remarks.
        /// </summary>
        private void CheckSectionValid()
        {
            switch (Report.CurrentSection)
            {
                case KnownNewLineCheckSection.GeneralInformation:
                    Report.IsGeneralSectionValid = CheckGeneralSection();
                    break;
                case KnownNewLineCheckSection.FirstSector:
                    Report.IsFirstSectionValid = CheckFirstSection();
                    break;
                case KnownNewLineCheckSection.SecondSector:
                    Report.IsSecondSectionValid = CheckSecondSection();
                    break;
                case KnownNewLineCheckSection.CompetenceResult:
                    Report.IsCompetencesResultSectionValid = CheckCompetencesResultSection();
                    break;
                case KnownNewLineCheckSection.Events:
                    Report.IsEventsSectionValid = CheckCompetencesResultSection();
                    break;
                case KnownNewLineCheckSection.Remarks:
                    Report.IsRemarksSectionValid = CheckRemarksSection();
                    break;
            }
        }

        /// <summary>
        /// For most sections it stores the result and returns it, while GeneralInformation is
        /// returned without being stored. On Remarks, all six flags must be true. For example, if
        /// an earlier section's flag is false, the report cannot finish until that section is saved
        /// as valid.
        /// </summary>
        private bool Validate()
        {
            bool result = false;
            switch (Report.CurrentSection)
            {
                case KnownNewLineCheckSection.GeneralInformation:
                    result = CheckGeneralSection();
                    break;
                case KnownNewLineCheckSection.FirstSector:
                    Report.IsFirstSectionValid = CheckFirstSection();
                    result = Report.IsFirstSectionValid;
                    break;
                case KnownNewLineCheckSection.SecondSector:
                    Report.IsSecondSectionValid = CheckSecondSection();
                    result = Report.IsSecondSectionValid;
                    break;
                case KnownNewLineCheckSection.CompetenceResult:
                    Report.IsCompetencesResultSectionValid = CheckCompetencesResultSection();
                    result = Report.IsCompetencesResultSectionValid;
                    break;
                case KnownNewLineCheckSection.Events:
                    Report.IsEventsSectionValid = CheckEventsSection();
                    result = Report.IsEventsSectionValid;
                    break;
                case KnownNewLineCheckSection.Remarks:
                    Report.IsRemarksSectionValid = CheckRemarksSection();
                    result = Report.IsRemarksSectionValid && Report.IsSecondSectionValid && Report.IsFirstSectionValid && Report.IsCompetencesResultSectionValid && Report.IsGeneralSectionValid && Report.IsEventsSectionValid;
                    break;
            }

            return result;
        }

        /// <summary>
        /// Each field's Validate is called into its own local before the results are combined.
        /// Every field is therefore checked, rather than stopping at the first failure as a chained
        /// &amp;&amp; would.
        /// </summary>
        private bool CheckGeneralSection()
        {
            var checkDate = Report.ReportDate.Validate();
            var checkPilotName = Report.PilotName.Validate();
            var checkPilotLicense = Report.PilotLicense.Validate();
            var checkPilotLicenseExpiry = Report.PilotLicenseExpiry.Validate();
            var checkPilotCrewId = Report.PilotCrewId.Validate();
            var checkBase = Report.Base.Validate();
            var checkSupervisorName = Report.SupervisorName.Validate();
            var checkSupervisorCrewId = Report.SupervisorCrewId.Validate();
            var checkFirstSector = Report.FirstSector.Validate();

            return checkDate && checkPilotName && checkPilotLicense && checkPilotLicenseExpiry && checkPilotCrewId &&
                   checkBase && checkSupervisorName && checkSupervisorCrewId && checkFirstSector;
        }

        private bool CheckFirstSection()
        {
            var checkAircraft = Report.FirstSectorAircraft.Validate();
            var checkFlightNumber = Report.FirstSectorFlightNumber.Validate();
            var checkFrom = Report.FirstSectorFrom.Validate();
            var checkTo = Report.FirstSectorTo.Validate();
            var checkBlockTime = Report.FirstSectorBlockTime.Validate();

            return checkAircraft && checkFlightNumber && checkFrom && checkTo && checkBlockTime;
        }

        private bool CheckSecondSection()
        {
            var checkAircraft = Report.SecondSectorAircraft.Validate();
            var checkFlightNumber = Report.SecondSectorFlightNumber.Validate();
            var checkFrom = Report.SecondSectorFrom.Validate();
            var checkTo = Report.SecondSectorTo.Validate();
            var checkBlockTime = Report.SecondSectorBlockTime.Validate();

            return checkAircraft && checkFlightNumber && checkFrom && checkTo && checkBlockTime;
        }

        /// <summary>
        /// Returns true, so the competence-result step never blocks saving.
        /// </summary>
        private bool CheckCompetencesResultSection()
        {
            return true;
        }

        /// <summary>
        /// Returns true, so the events step never blocks saving.
        /// </summary>
        private bool CheckEventsSection()
        {
            return true;
        }

        /// <summary>
        /// Remarks needs a Valoration, both signatures and the remarks text to pass their own
        /// Validate checks.
        /// </summary>
        private bool CheckRemarksSection()
        {
            var checkValoration = Report.Valoration.Validate();
            var checkSignatureSupervisor = Report.SignatureSupervisorBase64.Validate();
            var checkSignatureSupervised = Report.SignatureSupervisedBase64.Validate();
            var checkRemarksAndRecommendations = Report.RemarksAndRecommendations.Validate();

            return checkValoration && checkSignatureSupervisor && checkSignatureSupervised && checkRemarksAndRecommendations;
        }

        /// <summary>
        /// Decides whether back navigation asks to save. A null ReportDate prints as an empty
        /// string. Because CreateNewReport fills ReportDate, a newly created report already counts
        /// as having values.
        /// </summary>
        private bool HasValues()
        {
            if (Report == null) return false;

            return !string.IsNullOrEmpty(Report.ReportDate.Value.ToString()) ||
                   !string.IsNullOrEmpty(Report.PilotName.Value) ||
                   !string.IsNullOrEmpty(Report.PilotLicense.Value);
        }

        /// <summary>
        /// Called after CurrentSection has advanced. It loads the data for the new section first,
        /// then updates the flags to match the new position.
        /// </summary>
        private void SetSections()
        {
            LoadSectors();

            SetCollapsed();
            SetSectionActive();
        }

        /// <summary>
        /// Prepares the section just entered. Entering SecondSector copies the first sector's
        /// aircraft into it. Entering CompetenceResult or Events replaces that section with a new
        /// Clone of its template, dropping earlier selections in it. Entering Remarks computes
        /// Valoration.
        /// </summary>
        private void LoadSectors()
        {
            if (Report.FirstSector.Value != null) LoadReportTexts();

            switch (Report.CurrentSection)
            {
                case KnownNewLineCheckSection.SecondSector:
                    Report.SecondSectorAircraft.Value = Report.FirstSectorAircraft.Value;
                    break;
                case KnownNewLineCheckSection.CompetenceResult:

                    if (_sections != null)
                        Report.CompetencesResultSection =
                            LineCheckSectionMapper.Clone(_sections!.FirstOrDefault(s => s.Code == CompetencesSectionCode));
                    break;
                case KnownNewLineCheckSection.Events:

                    if (_sections != null)
                        Report.EventsSection = LineCheckSectionMapper.Clone(_sections!.FirstOrDefault(s => s.Code == EventsSectionCode));
                    break;
                case KnownNewLineCheckSection.Remarks:
                    CheckValoration();
                    break;
            }
        }

        /// <summary>
        /// Only on Remarks. It sets Valoration to "true" unless a top-level competence-result
        /// question of the shown report has a PoorCode qualification selected. For example, one
        /// question marked with PoorCode gives "false". Sub-questions are not checked.
        /// MapLineCheckReport later parses this text with bool.Parse.
        /// </summary>
        private void CheckValoration()
        {
            if (Report.CurrentSection != KnownNewLineCheckSection.Remarks) return;

            if (IsDoubleReport)
            {
                if (Report == _firstReport)
                    Report.Valoration.Value = !_firstReport.CompetencesResultSection!.Questions.Any(x => x.Qualifications.Any(y => y.IsSelected && y.Code.Equals(PoorCode))) ? true.ToString().ToLower() : false.ToString().ToLower();

                if (Report == _secondReport)
                    Report.Valoration.Value = !_secondReport.CompetencesResultSection!.Questions.Any(x => x.Qualifications.Any(y => y.IsSelected && y.Code.Equals(PoorCode))) ? true.ToString().ToLower() : false.ToString().ToLower();
            }
            else Report.Valoration.Value = !Report.CompetencesResultSection!.Questions.Any(x => x.Qualifications.Any(y => y.IsSelected && y.Code.Equals(PoorCode))) ? true.ToString().ToLower() : false.ToString().ToLower();
        }

        /// <summary>
        /// Empties the store, then writes the full set: both slots in double mode, otherwise the
        /// shown report. The first slot is written first because InitializeAsync reads the first
        /// and last stored reports back into the two slots.
        /// </summary>
        private async Task SaveCurrentReport()
        {
            await _managementLineCheckReport.DeleteAllAsync();

            if (IsDoubleReport)
                await _managementLineCheckReport.ResetAsync(LineCheckReportMapper.NewConvert(
                    new List<NewLineCheckReport>() { _firstReport, _secondReport }));
            else
                await _managementLineCheckReport.ResetAsync(LineCheckReportMapper.NewConvert(new List<NewLineCheckReport>() { Report }));

            SnackBarService.ShowSnack(AppResources.Report_LC_SectionSaved, null, null, AppResources.LineCheck_Accept_Label);
        }

        /// <summary>
        /// Builds one send request from a report. Each top-level competence question must have a
        /// selected qualification, because its Id is read without a null check. Sub-questions and
        /// events questions are included only when one of their qualifications is selected.
        /// </summary>
        private LineCheckReportRequest MapLineCheckReport(NewLineCheckReport? report)
        {
            List<AnswerRequest> answers = new List<AnswerRequest>();
            report.CompetencesResultSection.Questions.ForEach(q => answers.Add(new AnswerRequest { QuestionId = q.Id, QualificationId = q.Qualifications.FirstOrDefault(qua => qua.IsSelected).Id }));
            report.CompetencesResultSection.Questions.SelectMany(q => q.Questions).ToList().ForEach(sq =>
            {
                if (sq.Qualifications.Any(qua => qua.IsSelected))
                    answers.Add(new AnswerRequest { QuestionId = sq.Id, QualificationId = sq.Qualifications.FirstOrDefault(qua => qua.IsSelected).Id });
            });
            report.EventsSection.Questions.Where(q => q.Qualifications.Any(qua => qua.IsSelected)).ForEach(q => answers.Add(new AnswerRequest { QuestionId = q.Id, QualificationId = q.Qualifications.FirstOrDefault(qua => qua.IsSelected).Id }));

            List<SectorInfoRequest> sectorInfo = new List<SectorInfoRequest>();
            // The second sector entry is labelled FirstSector.Next(), matching SecondSectorTitle.
            // Flight numbers are read through .Value.Value, so both must be set. Block time is
            // hours and minutes without padding, so 9 hours 5 minutes becomes "9:5".
            sectorInfo.Add(new SectorInfoRequest
            {
                Sector = report.FirstSector.Value?.ToString(),
                AircraftRegistration = report.FirstSectorAircraft.Value,
                Departure = report.FirstSectorFrom.Value,
                Arrival = report.FirstSectorTo.Value,
                FlightNumber = report.FirstSectorFlightNumber.Value.Value.ToString(),
                BlockTime = $"{report.FirstSectorBlockTime.Value?.Hours}:{report.FirstSectorBlockTime.Value?.Minutes}",
            });
            sectorInfo.Add(new SectorInfoRequest
            {
                Sector = report.FirstSector?.Value?.Next().ToString(),
                AircraftRegistration = report.SecondSectorAircraft.Value,
                Departure = report.SecondSectorFrom.Value,
                Arrival = report.SecondSectorTo.Value,
                FlightNumber = report.SecondSectorFlightNumber.Value.Value.ToString(),
                BlockTime = $"{report.SecondSectorBlockTime.Value?.Hours}:{report.SecondSectorBlockTime.Value?.Minutes}",
            });

            // Dates use the invariant culture, and crew ids are cast to int. Satisfactory parses
            // the "true"/"false" text set by CheckValoration. CaptainOrFirstOfficer is true only
            // for the FO role, and IsEBT is fixed to true.
            return new LineCheckReportRequest
            {
                OperationDate = report.ReportDate.Value?.ToString(CultureInfo.InvariantCulture),
                SupervisedName = report.PilotName.Value,
                SupervisedCrewId = (int)report.PilotCrewId.Value.Value,
                SupervisedBase = report.Base.Value,
                SupervisedLicenseNumber = report.PilotLicense.Value,
                SupervisedLicenseValidTo = report.PilotLicenseExpiry.Value?.ToString(CultureInfo.InvariantCulture),
                SupervisedSignature = report.SignatureSupervisedBase64.Value,
                SupervisorName = report.SupervisorName.Value,
                SupervisorCrewId = (int)report.SupervisorCrewId.Value.Value,
                SupervisorSignature = report.SignatureSupervisorBase64.Value,
                Satisfactory = bool.Parse(report.Valoration.Value),
                Observations = report.RemarksAndRecommendations.Value,
                SectorInfo = sectorInfo,
                Answers = answers,
                CaptainOrFirstOfficer = report.ReportRole == KnownLineCheckRole.FO,
                IsEBT = true
            };
        }

        #region Reset

        /// <summary>
        /// Called after a confirmed first-sector change. It clears both sectors, the competence and
        /// events sections, both signatures, the remarks and Valoration, and every validity flag,
        /// including the general one. The general information fields keep their values. LoadSectors
        /// re-clones the nulled sections when the form advances into them again.
        /// </summary>
        private void ResetSectorsExceptGeneral()
        {
            Report.FirstSectorAircraft.Value = null;
            Report.FirstSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            Report.FirstSectorFlightNumber.Value = null;
            Report.FirstSectorFrom.Value = null;
            Report.FirstSectorTo.Value = null;
            Report.IsFirstSectionValid = false;

            Report.SecondSectorAircraft.Value = null;
            Report.SecondSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            Report.SecondSectorFlightNumber.Value = null;
            Report.SecondSectorFrom.Value = null;
            Report.SecondSectorTo.Value = null;
            Report.IsSecondSectionValid = false;

            Report.IsCompetencesResultSectionValid = false;
            Report.CompetencesResultSection = null;

            Report.IsEventsSectionValid = false;
            Report.EventsSection = null;

            Report.IsGeneralSectionValid = false;
            Report.SignatureSupervisedBase64.Value = null;
            Report.SignatureSupervisorBase64.Value = null;
            Report.SignatureSupervised = Enumerable.Empty<IEnumerable<Point>>();
            Report.SignatureSupervisor = Enumerable.Empty<IEnumerable<Point>>();

            // Reselects the StandardCode qualification on GlobalEvaluation. This requires that
            // qualification to exist, and it does not deselect any other qualification.
            Report.GlobalEvaluation.Qualifications.FirstOrDefault(qua => qua.Code == StandardCode).IsSelected = true;

            Report.RemarksAndRecommendations.Value = null;
            Report.Valoration.Value = null;

            // Re-applies the StandardCode default to the template questions that later calls to
            // LineCheckSectionMapper.Clone start from.
            _sections!.SelectMany(s => s.Questions).ForEach(InitializeQualifications);
        }

        #endregion
        #endregion

        #endregion
    }
}
