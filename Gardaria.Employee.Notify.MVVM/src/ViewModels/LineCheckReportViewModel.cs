/*
 * Runs a multi-step line-check report form that moves through General Information, First Sector,
 * Second Sector and Remarks. On initialization it loads airport, aircraft, base and question data
 * from local services, then restores stored reports or creates new ones. When the role is CPFO,
 * two reports are kept in _firstReport and _secondReport, and Report points at the tab being
 * shown. Each save validates the sections up to the current one, moves to the next section, stores
 * every report locally and refreshes the Active/Collapsed flags and titles the view binds to.
 * Answers, sectors and the global evaluation are turned into request objects only when the report
 * is sent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Newtonsoft.Json;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.Api.Entities.Request.Line_Check_Request;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Mappers.Reports.LineCheck;
using Gardaria.Employee.Notify.MVVM.Models.Enums;
using Gardaria.Employee.Notify.MVVM.Models.LineCheckModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Common.ValueObject;
using WelsaLin.UseCases.Common.Aircrafts;
using WelsaLin.UseCases.Common.Airports;
using WelsaLin.UseCases.LineCheck;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    /// <summary>
    /// Receives a KnownLineCheckRole through MvvmCross Prepare, which runs before InitializeAsync,
    /// so _reportRole and IsDoubleReport are already known when reports are created.
    /// </summary>
    public class LineCheckReportViewModel : BaseViewModel, IMvxViewModel<KnownLineCheckRole>
    {
        /// <summary>
        /// Qualification code selected by default on every question, and selected again on the
        /// global evaluation when the sectors are reset.
        /// </summary>
        private const string StandardCode = "S";
        /// <summary>
        /// This code, PoorCode and StandardMinusCode are the ones that open the sub-question dialog
        /// in QualificationPressed.
        /// </summary>
        private const string GoodCode = "G";
        private const string StandardMinusCode = "S-";
        private const string PoorCode = "P";
        /// <summary>
        /// Section code compared with question.Section.Code; questions in any other section ignore
        /// QualificationPressedCommand.
        /// </summary>
        private const string CompetencesSection = "Competences";
        private readonly IManagementLineCheckReport _managementLineCheckReport;
        private readonly GetAirportBasesFromLocalApplicationService _getAirportBasesFromLocalApplicationService;
        private readonly GetLineCheckQuestionsFromLocalApplicationService _getSections;
        private readonly GetAirportsFromLocalApplicationService _airportsFromLocalService;
        private readonly GetAircraftsFromLocalApplicationService _aircraftsFromLocalService;
        /// <summary>
        /// Role given to the first report; Prepare turns CPFO into CP here, and the second report
        /// is always created as FO.
        /// </summary>
        private KnownLineCheckRole _reportRole;
        private bool _isDoubleReport;
        private string _firstSectorTitle;
        private string _secondSectorTitle;
        private string _loadingText;
        private string _saveSendText;
        private bool _isGeneralSectionActive;
        private bool _isFirstSectorSectionActive;
        private bool _isSecondSectorSectionActive;
        private bool _isRemarksSectionActive;
        private bool _isGeneralSectionCollapsed;
        private bool _isFirstSectorSectionCollapsed;
        private bool _isSecondSectorSectionCollapsed;
        private bool _isRemarksSectionCollapsed;
        /// <summary>
        /// Backing field of Report. Once InitializeAsync finishes it is set to _firstReport, and
        /// ChangeReport switches it between _firstReport and _secondReport.
        /// </summary>
        private LineCheckReport _report;
        private LineCheckReport _firstReport;
        /// <summary>
        /// Only filled when IsDoubleReport is true, either from storage or by CreateNewReport with
        /// the FO role.
        /// </summary>
        private LineCheckReport _secondReport;
        private ObservableCollection<Airport> _airportsSuggestions;
        private ObservableCollection<AirportBase> _airportBaseSuggestions;
        private ObservableCollection<Aircraft> _aircraftSuggestions;
        private int _currentTabPosition;

        #region Properties
        /// <summary>
        /// Template question sections, loaded once. Per-report sector sections are cloned from them
        /// by matching the Sector string, and the section with Sector "-1" supplies the global
        /// evaluation question.
        /// </summary>
        public ObservableCollection<LineCheckSection> QuestionsSections { get; set; }
        /// <summary>
        /// Each read of these command properties builds a new command object around the private
        /// handler.
        /// </summary>
        public IMvxAsyncCommand SendReportCommand => new MvxAsyncCommand(SaveOrSendAsync);

        public IMvxAsyncCommand<LineCheckQuestion> QualificationPressedCommand => new MvxAsyncCommand<LineCheckQuestion>(QualificationPressed);

        public IMvxCommand<string> ChangeReportCommand => new MvxCommand<string>(ChangeReport);

        public IMvxCommand<KnownLineCheckSector> FirstSectorChangedCommand => new MvxCommand<KnownLineCheckSector>(FirstSectorChanged);

        public ICommand CmdBack => new MvxAsyncCommand(CloseReportAsync);

        /// <summary>
        /// Selected tab: 0 shows the CP report (_firstReport) and 1 shows the second report. Only
        /// ChangeReport sets it.
        /// </summary>
        public int CurrentTabPosition
        {
            get => _currentTabPosition;
            set
            {
                _currentTabPosition = value;
                RaisePropertyChanged(() => CurrentTabPosition);
            }
        }

        public LineCheckReport Report
        {
            get => _report;
            set
            {
                _report = value;
                RaisePropertyChanged(() => Report);
            }
        }

        public string FirstSectorTitle
        {
            get => _firstSectorTitle;
            set
            {
                _firstSectorTitle = value;
                RaisePropertyChanged(() => FirstSectorTitle);
            }
        }

        public string SecondSectorTitle
        {
            get => _secondSectorTitle;
            set
            {
                _secondSectorTitle = value;
                RaisePropertyChanged(() => SecondSectorTitle);
            }
        }

        public string LoadingText
        {
            get => _loadingText;
            set
            {
                _loadingText = value;
                RaisePropertyChanged(() => LoadingText);
            }
        }

        public string SaveSendText
        {
            get => _saveSendText;
            set
            {
                _saveSendText = value;
                RaisePropertyChanged(() => SaveSendText);
            }
        }

        public bool IsGeneralSectionActive
        {
            get => _isGeneralSectionActive;
            set
            {
                _isGeneralSectionActive = value;
                RaisePropertyChanged(() => IsGeneralSectionActive);
            }
        }

        public bool IsFirstSectorSectionActive
        {
            get => _isFirstSectorSectionActive;
            set
            {
                _isFirstSectorSectionActive = value;
                RaisePropertyChanged(() => IsFirstSectorSectionActive);
            }
        }

        public bool IsSecondSectorSectionActive
        {
            get => _isSecondSectorSectionActive;
            set
            {
                _isSecondSectorSectionActive = value;
                RaisePropertyChanged(() => IsSecondSectorSectionActive);
            }
        }

        public bool IsRemarksSectionActive
        {
            get => _isRemarksSectionActive;
            set
            {
                _isRemarksSectionActive = value;
                RaisePropertyChanged(() => IsRemarksSectionActive);
            }
        }

        public bool IsGeneralSectionCollapsed
        {
            get => _isGeneralSectionCollapsed;
            set
            {
                _isGeneralSectionCollapsed = value;
                RaisePropertyChanged(() => IsGeneralSectionCollapsed);
            }
        }

        public bool IsFirstSectorSectionCollapsed
        {
            get => _isFirstSectorSectionCollapsed;
            set
            {
                _isFirstSectorSectionCollapsed = value;
                RaisePropertyChanged(() => IsFirstSectorSectionCollapsed);
            }
        }

        public bool IsSecondSectorSectionCollapsed
        {
            get => _isSecondSectorSectionCollapsed;
            set
            {
                _isSecondSectorSectionCollapsed = value;
                RaisePropertyChanged(() => IsSecondSectorSectionCollapsed);
            }
        }

        public bool IsRemarksSectionCollapsed
        {
            get => _isRemarksSectionCollapsed;
            set
            {
                _isRemarksSectionCollapsed = value;
                RaisePropertyChanged(() => IsRemarksSectionCollapsed);
            }
        }

        /// <summary>
        /// True when Prepare received CPFO or when storage returned exactly two reports. It decides
        /// whether the second report is saved, sent and switched to.
        /// </summary>
        public bool IsDoubleReport
        {
            get => _isDoubleReport;
            set
            {
                _isDoubleReport = value;
                RaisePropertyChanged(() => IsDoubleReport);
            }
        }

        public ObservableCollection<Airport> AirportsSuggestions
        {
            get => _airportsSuggestions;
            set
            {
                _airportsSuggestions = value;
                RaisePropertyChanged(() => AirportsSuggestions);
            }
        }

        public ObservableCollection<AirportBase> AirportBaseSuggestions
        {
            get => _airportBaseSuggestions;
            set
            {
                _airportBaseSuggestions = value;
                RaisePropertyChanged(() => AirportBaseSuggestions);
            }
        }
        
        public ObservableCollection<Aircraft> AircraftSuggestions
        {
            get => _aircraftSuggestions;
            set
            {
                _aircraftSuggestions = value;
                RaisePropertyChanged(() => AircraftSuggestions);
            }
        }
        #endregion

        #region Constructor
        public LineCheckReportViewModel(
            IManagementLineCheckReport managementLineCheckReport,
            GetAirportBasesFromLocalApplicationService getAirportBasesFromLocalApplicationService,
            GetLineCheckQuestionsFromLocalApplicationService getSections,
            GetAirportsFromLocalApplicationService airportsFromLocalService,
            GetAircraftsFromLocalApplicationService aircraftsFromLocalService)
        {
            // Only stores the injected services; no data is loaded until InitializeAsync.
            _getSections = getSections;
            _managementLineCheckReport = managementLineCheckReport;
            _airportsFromLocalService = airportsFromLocalService;
            _getAirportBasesFromLocalApplicationService = getAirportBasesFromLocalApplicationService;
            _airportsFromLocalService = airportsFromLocalService;
            _aircraftsFromLocalService = aircraftsFromLocalService;
            _managementLineCheckReport = managementLineCheckReport;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// CPFO means one form with two reports: the first uses the CP role and IsDoubleReport is
        /// switched on, while the FO report is created later in InitializeAsync. Any other role
        /// gives a single report.
        /// </summary>
        public void Prepare(KnownLineCheckRole parameter)
        {
            base.Prepare();
            
            if (parameter == KnownLineCheckRole.CPFO)
            {
                _reportRole = KnownLineCheckRole.CP;
                IsDoubleReport = true;
            }
            else
            {
                _reportRole = parameter;
            }
        }

        public override async Task InitializeAsync()
        {
            // The busy overlay with the loading text stays up until every lookup has finished or
            // the page has been left.
            LoadingText = AppResources.Reports_Loading;
            IsBusy = true;

            // Section titles start with the anonymous texts; they only show a sector name after
            // LoadReportTexts runs on a report that has FirstSector set.
            SaveSendText = AppResources.Report_LC_Save;

            FirstSectorTitle = AppResources.Report_LC_FirstSection_Title_Anonymus;
            SecondSectorTitle = AppResources.Report_LC_SecondSection_Title_Anonymus;

            var airports = await _airportsFromLocalService.ExecuteAsync();
            // A failed lookup gives an empty suggestion list instead of stopping initialization.
            AirportsSuggestions = (airports.IsSuccess ? airports.Data.ToList() : Enumerable.Empty<Airport>().ToList()).ToObservableCollection();
            var aircrafts = await _aircraftsFromLocalService.ExecuteAsync();
            AircraftSuggestions = (aircrafts.IsSuccess ? aircrafts.Data.ToList() : Enumerable.Empty<Aircraft>().ToList()).ToObservableCollection();
            
            var airportBasesResult = await _getAirportBasesFromLocalApplicationService.ExecuteAsync();
            var bases = (!airportBasesResult.IsSuccess ? Enumerable.Empty<AirportBase>() : airportBasesResult?.Data?.AirportBaseList);
            AirportBaseSuggestions = bases.ToObservableCollection();
            // Unlike the suggestion lookups, the question sections are required: the report
            // templates and CreateNewReport depend on QuestionsSections.
            var sectionResult = await _getSections.ExecuteAsync();
            // Without the questions no report can be filled in, so the page is left.
            if (!sectionResult.IsSuccess || sectionResult.Data?.LineCheckSectionList == null)
            {
                IsBusy = false;
                await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic, null);
                await NavigationService.PopToViewModel<ProceduresViewModel>();
                return;
            }
            var sections = sectionResult.Data.LineCheckSectionList.ToObservableCollection();
            QuestionsSections = LineCheckSectionMapper.Convert(sections).ToObservableCollection();
            // Preselects the S qualification on every template question, so an untouched question
            // counts as Standard.
            QuestionsSections.SelectMany(s => s.Questions).ToList().ForEach(InitializeQualifications);
            var lineCheckReportVOs = await _managementLineCheckReport.GetAllAsync();
            var allReports = LineCheckReportMapper.Convert(lineCheckReportVOs).ToList();
            
            // Stored reports take priority over the role from Prepare. The first stored report
            // becomes the CP tab. Two stored reports turn on double mode, and one stored report in
            // double mode gets a new FO partner. Example: Prepare(CPFO) with one stored report
            // gives _firstReport from storage and a fresh FO _secondReport.
            if (allReports.Any())
            {
                _firstReport = allReports.FirstOrDefault();
                if (allReports.Count == 2)
                {
                    _secondReport = allReports.LastOrDefault();
                    IsDoubleReport = true;
                }
                else if (IsDoubleReport)
                {
                    _secondReport = CreateNewReport(KnownLineCheckRole.FO);
                }
                Report = _firstReport;
                // Restored reports may already have a first sector and be at Remarks, so their
                // titles and Save/Send text are rebuilt. New reports keep the anonymous titles set
                // above.
                LoadReportTexts();
            }
            else
            {
                // QuestionsSections must be filled before this call, because CreateNewReport
                // clones the global evaluation from it.
                _firstReport = CreateNewReport(_reportRole);
                Report = _firstReport;
                if (IsDoubleReport)
                {
                    _secondReport = CreateNewReport(KnownLineCheckRole.FO);
                }
            }
            
            // Both flag sets are derived from Report.CurrentSection, so they must run after Report
            // has been assigned.
            SetCollapsed();
            SetSectionActive();

            IsBusy = false;
        }
        #endregion

        #region Private method

        /// <summary>
        /// Builds a blank report for the given role, starting at GeneralInformation. Its global
        /// evaluation is the first question of a clone of the Sector "-1" template section, so
        /// choices made on one report do not change QuestionsSections or the other report.
        /// </summary>
        private LineCheckReport CreateNewReport(KnownLineCheckRole role)
        {
            var report = new LineCheckReport
            {
                ReportRole = role,
                CurrentSection = KnownLineCheckSection.GeneralInformation,
                GlobalEvaluation = LineCheckSectionMapper
                .Clone(QuestionsSections.FirstOrDefault(x => x.Sector == "-1"))?
                .Questions.FirstOrDefault()
            };

            // Dates default to local now, the supervisor fields come from the signed-in user, and
            // both block times start at the current UTC time of day.
            report.ReportDate.Value = DateTime.Now;
            report.PilotLicenseExpiry.Value = DateTime.Now;
            report.SupervisorName.Value = User.CrewData.Check;
            report.SupervisorCrewId.Value = User.CrewData.CrewId.ToString();
            report.FirstSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            report.SecondSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            // Sets every template question back to S, so sector sections cloned later start from
            // the default.
            QuestionsSections.SelectMany(s => s.Questions).ToList().ForEach(InitializeQualifications);
            
            return report;
        }

        /// <summary>
        /// Selects the S qualification and records it as PreviousSelected, which
        /// QualificationPressed compares against later. A question without an S qualification is
        /// left as it is, and other selected qualifications are not cleared.
        /// </summary>
        private static void InitializeQualifications(LineCheckQuestion question)
        {
            var qualification = question.Qualifications.FirstOrDefault(qua => qua.Code == StandardCode);

            if (qualification == null) return;

            qualification.IsSelected = true;
            question.PreviousSelected = qualification;
        }

        /// <summary>
        /// Chooses between sending and saving a step. A single report is sent when the Save/Send
        /// button is pressed on Remarks and saved otherwise. In double mode, the report on screen
        /// is sent only when it is at Remarks, not yet finished, and the other report is finished.
        /// Example: CP saves at Remarks and becomes finished, the view switches to FO, and FO
        /// pressing the button at Remarks then sends both reports.
        /// </summary>
        private async Task SaveOrSendAsync()
        {
            if (!IsDoubleReport)
            {
                if (Report.CurrentSection == KnownLineCheckSection.Remarks)
                {
                    await SendAsync();
                }
                else
                {
                    await SaveAsync();
                }
            }
            else
            {
                // Report is not finished here, so the OR can only be satisfied by the other report
                // being finished.
                if (Report.CurrentSection == KnownLineCheckSection.Remarks && !Report.IsReportFinished &&
                    (_firstReport.IsReportFinished || _secondReport.IsReportFinished))
                {
                    await SendAsync();
                }
                else
                {
                    await SaveAsync();
                }
            }
        }

        /// <summary>
        /// The parameter is a KnownLineCheckRole name. "CP" shows _firstReport on tab 0 and any
        /// other valid name shows _secondReport on tab 1. Enum.Parse throws for a string that is
        /// not a member name.
        /// </summary>
        private void ChangeReport(string parameter)
        {
            if (Enum.Parse(typeof(KnownLineCheckRole), parameter).Equals(KnownLineCheckRole.CP))
            {
                Report = _firstReport;
                CurrentTabPosition = 0;
            }
            else
            {
                Report = _secondReport;
                CurrentTabPosition = 1;
            }

            // The newly shown report can be at a different section, so flags, titles and the
            // Save/Send text are rebuilt from it.
            SetCollapsed();
            SetSectionActive();

            LoadReportTexts();
        }

        /// <summary>
        /// While the general section has not passed validation, a new first sector is only
        /// recorded. After validation, changing it asks for confirmation: Cancel puts the previous
        /// sector back, and Confirm clears all sector and remarks data and returns the report to
        /// GeneralInformation.
        /// </summary>
        private void FirstSectorChanged(KnownLineCheckSector selectedSector)
        {
            if (!Report.IsGeneralSectionValid)
            {
                Report.PreviousFirstSector = selectedSector;
                return;
            }

            // Selecting the sector that is already recorded changes nothing and shows no dialog.
            if (Report.PreviousFirstSector.HasValue && Report.PreviousFirstSector == selectedSector)
            {
                return;
            }
                
            // The format arguments are the newly chosen sector followed by the previous one.
            MessageService.ShowConfirmation(
                string.Format(AppResources.Report_LC_FirstSectorChanged,
                selectedSector, Report.PreviousFirstSector),
                string.Empty, 
                AppResources.DisplayAlert_Default_Button_Cancel,
                () =>
                {
                    Report.FirstSector.Value = Report.PreviousFirstSector;
                }, 
                AppResources.Report_LC_ConfirmSwitch,
                () =>
                {
                    Report.PreviousFirstSector = selectedSector;
                    ResetSectorsExceptGeneral();
                    Report.CurrentSection = KnownLineCheckSection.GeneralInformation;
                    SetCollapsed();
                    SetSectionActive();
                    LoadReportTexts();
                });
        }

        /// <summary>
        /// Clears everything that depends on the chosen sector, including both sectors' flight data
        /// and questions, signatures, the global evaluation and the remarks fields, while the pilot
        /// and supervisor data of the general section stay. Setting IsGeneralSectionValid to false
        /// means the next sector change is recorded without a confirmation dialog until the general
        /// section is saved again.
        /// </summary>
        private void ResetSectorsExceptGeneral()
        {
            Report.FirstSectorAircraft.Value = null;
            Report.FirstSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            Report.FirstSectorFlightNumber.Value = null;
            Report.FirstSectorFrom.Value = null;
            Report.FirstSectorTo.Value = null;
            Report.IsFirstSectionValid = false;
            // Setting the sector sections to null makes LoadSectors clone new questions from the
            // templates when the report reaches the sectors again.
            Report.FirstSectorSections = null;
            
            Report.SecondSectorAircraft.Value = null;
            Report.SecondSectorBlockTime.Value = DateTime.UtcNow.TimeOfDay;
            Report.SecondSectorFlightNumber.Value = null;
            Report.SecondSectorFrom.Value = null;
            Report.SecondSectorTo.Value = null;
            Report.IsSecondSectionValid = false;
            Report.SecondSectorSections = null;

            Report.IsGeneralSectionValid = false;
            Report.SignatureSupervisedBase64.Value = null;
            Report.SignatureSupervisorBase64.Value = null;
            Report.SignatureSupervised = Enumerable.Empty<IEnumerable<Xamarin.Forms.Point>>();
            Report.SignatureSupervisor = Enumerable.Empty<IEnumerable<Xamarin.Forms.Point>>();
            
            Report.Agree.Value = null;
            // Selects the default S grade on the global evaluation; First-or-default finds it by
            // Code on the report's own cloned question.
            Report.GlobalEvaluation.Qualifications.FirstOrDefault(qua => qua.Code == StandardCode).IsSelected = true;
            Report.RemarksAndRecommendations.Value = null;
            Report.Valoration.Value = null;
            Report.TotalOutcome.Value = null;
            
            // Sets the template questions back to S so the next clone starts from the default
            // answers.
            QuestionsSections.SelectMany(s => s.Questions).ToList().ForEach(InitializeQualifications);
        }

        /// <summary>
        /// Handles a grade press on a competence question. For P, S- or G it opens a dialog with
        /// the sub-questions: Confirm keeps the new grade as PreviousSelected, and Cancel restores
        /// the sub-questions and the earlier grade. Other grades, or no grade, are stored directly
        /// as PreviousSelected.
        /// </summary>
        private async Task QualificationPressed(LineCheckQuestion question)
        {
            if (question?.Section?.Code != CompetencesSection)
            {
                return;
            }

            // The grade the view has marked as selected, or null if none is selected.
            var qualification = question.Qualifications.FirstOrDefault(q => q.IsSelected);
            // Snapshot of the sub-questions before any change. The JSON round trip later creates
            // new instances, so restoring replaces question.Questions completely instead of
            // editing the current objects.
            var oldPreviousSubQuestion = JsonConvert.SerializeObject(question.Questions);
            if (question.PreviousSelected != null)
            {
                // Changing to a different grade clears every sub-question answer, so sub-answers
                // given for the old grade do not carry over.
                if (question.PreviousSelected.Title != qualification?.Title)
                {
                    question.Questions.ForEach(sq => sq.Qualifications.ForEach(a => a.IsSelected = false));
                }
            }

            // Second snapshot, taken after any clearing. Cancel restores it first, and the older
            // snapshot is used only if the grade itself is rolled back.
            var previousSubQuestions = JsonConvert.SerializeObject(question.Questions);
            if (qualification != null)
            {
                if (qualification.Code == PoorCode || qualification.Code == StandardMinusCode ||
                    qualification.Code == GoodCode)
                {
                    await MessageService.ShowLineCheckReportDialog(question, question.QuestionTitle,
                        AppResources.DisplayAlert_Default_Button_Cancel,
                        () =>
                        {
                            question.Questions =
                                JsonConvert.DeserializeObject<ObservableCollection<LineCheckQuestion>>(
                                    previousSubQuestions);
                            // When a previous grade exists, the new grade stays selected only if
                            // its Title matches the previous one, which is the case when the same
                            // grade was pressed again. With no previous grade, the new one stays
                            // selected.
                            if (question.PreviousSelected != null)
                            {
                                qualification.IsSelected =
                                    question.PreviousSelected?.Title == qualification.Title;
                            }

                            // If the grade was rolled back, the sub-question answers from before
                            // the press are restored and the previous grade is selected again.
                            if (!qualification.IsSelected)
                            {
                                question.Questions =
                                    JsonConvert.DeserializeObject<ObservableCollection<LineCheckQuestion>>(
                                        oldPreviousSubQuestion);
                                qualification = question.PreviousSelected;
                                if (qualification != null)
                                {
                                    qualification.IsSelected = true;
                                }
                            }
                        }, AppResources.DisplayAlert_Default_Button_Confirm,
                        () => { question.PreviousSelected = qualification; });
                }
                else
                {
                    question.PreviousSelected = qualification;
                }
            }
            else
            {
                // No grade is selected, so PreviousSelected becomes null and the next press is not
                // compared with an older grade.
                question.PreviousSelected = qualification;
            }
        }

        /// <summary>
        /// Validates the current section together with all earlier ones. On success it records the
        /// current section's flag, moves to the next section (or marks the report finished at
        /// Remarks), stores the reports and, once the report is finished, switches to the other
        /// role's tab. If validation fails, a generic alert is shown and the section stays where it
        /// is.
        /// </summary>
        private async Task SaveAsync()
        {
            LoadingText = AppResources.Report_LC_Saving;
            IsBusy = true;

            if (Validate())
            {
                try
                {
                    // Runs before CurrentSection changes, so the validity flag goes to the section
                    // that was just completed.
                    CheckSectionValid();
                    
                    if (Report.CurrentSection == KnownLineCheckSection.Remarks)
                    {
                        Report.IsReportFinished = true;
                    }
                    else
                    {
                        Report.CurrentSection = Report.CurrentSection.Next();
                        // Loads the newly reached sector's questions and updates the flags and
                        // titles for the new section.
                        SetSections();
                    }

                    await SaveCurrentReportAsync();

                    if (Report.IsReportFinished)
                    {
                        if (Report.ReportRole == KnownLineCheckRole.CP)
                        {
                            // SaveOrSendAsync only calls this method at Remarks in double mode, so
                            // a finished report always has a partner report to switch to. CP goes
                            // to FO and FO goes back to CP.
                            ChangeReportCommand.Execute(KnownLineCheckRole.FO.ToString());
                        }
                        else if (Report.ReportRole == KnownLineCheckRole.FO)
                        {
                            ChangeReportCommand.Execute(KnownLineCheckRole.CP.ToString());
                        }
                    }
                }
                catch (Exception ex)
                {
                    // On any failure the overlay is cleared and the method returns straight away,
                    // so the section that was reached stays in memory.
                    await MessageService.ShowAlert(ex);
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic, null);
            }
            
            IsBusy = false;
        }

        /// <summary>
        /// Clears the local store and writes the complete set again. In double mode both reports
        /// are written in the order first, second, which InitializeAsync depends on to restore CP
        /// as the first tab and to switch double mode back on.
        /// </summary>
        private async Task SaveCurrentReportAsync()
        {
            await _managementLineCheckReport.DeleteAllAsync();
            if (IsDoubleReport)
            {
                await _managementLineCheckReport.ResetAsync(LineCheckReportMapper.Convert(new List<LineCheckReport> { _firstReport, _secondReport }));
            }
            else
            {
                await _managementLineCheckReport.ResetAsync(LineCheckReportMapper.Convert(new List<LineCheckReport> { Report }));
            }
            SnackBarService.ShowSnack(AppResources.Report_LC_SectionSaved);
        }
        
        /// <summary>
        /// Checks only the report on screen, then maps _firstReport and, in double mode,
        /// _secondReport into requests sent together in one call.
        /// </summary>
        private async Task SendAsync()
        {
            LoadingText = AppResources.Report_LC_Sending;
            IsBusy = true;

            if (Validate())
            {
                try
                {
                    var lineCheckReportRequests = new List<LineCheckReportRequest> { MapLineCheckReport(_firstReport) };
                    if (IsDoubleReport)
                    {
                        lineCheckReportRequests.Add(MapLineCheckReport(_secondReport));
                    }

                    await _managementLineCheckReport.SendAsync(lineCheckReportRequests);
                }
                catch (Exception ex)
                {
                    await MessageService.ShowAlert(ex);
                    IsBusy = false;
                }

                // Runs after the try block, so the page returns to root both after a successful
                // send and after the exception alert.
                await NavigationService.PopToRootPage(this);
            }
            else
            {
                await MessageService.ShowImageAlert(AppResources.Reports_Error_Message_Generic, null);
            }

            IsBusy = false;
        }

        /// <summary>
        /// Runs after CurrentSection has moved forward; LoadSectors needs the new section to decide
        /// which questions to clone.
        /// </summary>
        private void SetSections()
        {
            LoadSectors();

            SetCollapsed();
            SetSectionActive();
        }

        /// <summary>
        /// Saves the validity of the section being completed. CheckSections already stores the
        /// flags for earlier sections, but not for GeneralInformation, so this is where
        /// IsGeneralSectionValid is set that FirstSectorChanged relies on.
        /// </summary>
        private void CheckSectionValid()
        {
            switch (Report.CurrentSection)
            {
                case KnownLineCheckSection.GeneralInformation:
                    Report.IsGeneralSectionValid = CheckGeneralSection();
                    break;
                case KnownLineCheckSection.FirstSector:
                    Report.IsFirstSectionValid = CheckFirstSection();
                    break;
                case KnownLineCheckSection.SecondSector:
                    Report.IsSecondSectionValid = CheckSecondSection();
                    break;
                case KnownLineCheckSection.Remarks:
                    Report.IsRemarksSectionValid = CheckRemarksSection();
                    break;
            }
        }

        /// <summary>
        /// On reaching FirstSector, clones the template sections whose Sector string equals the
        /// chosen first sector. On reaching SecondSector, it copies the first sector's aircraft and
        /// clones the sections for FirstSector.Next(). Each report works on its own copies, so
        /// answers stay separate between reports and templates.
        /// </summary>
        private void LoadSectors()
        {
            if (Report.FirstSector.Value != null)
            {
                if (Report.CurrentSection == KnownLineCheckSection.FirstSector)
                {
                    Report.FirstSectorSections = LineCheckSectionMapper.Clone(QuestionsSections.
                        Where(s => s.Sector == ((KnownLineCheckSector)Report.FirstSector.Value).ToString()).
                        AsEnumerable()).ToObservableCollection();
                }
                LoadReportTexts();
            }

            if (Report.CurrentSection == KnownLineCheckSection.SecondSector)
            {
                Report.SecondSectorAircraft.Value = Report.FirstSectorAircraft.Value;
                Report.SecondSectorSections = LineCheckSectionMapper.Clone(QuestionsSections.
                    Where(s => s.Sector == ((KnownLineCheckSector)Report.FirstSector.Value).Next().ToString()).
                    AsEnumerable()).ToObservableCollection();
            }
        }

        /// <summary>
        /// Titles show the first sector and, for the second, the value of Next() on it, or an empty
        /// name when no sector is set. The Save/Send text only changes at Remarks: in double mode
        /// it becomes the send text once the other report is finished, and in single mode it is set
        /// to the save text.
        /// </summary>
        private void LoadReportTexts()
        {
            FirstSectorTitle = string.Format(AppResources.Report_LC_FirstSection_Title,
                Report.FirstSector.Value.HasValue ? Report.FirstSector.Value.Value.ToString() : string.Empty);
            SecondSectorTitle = string.Format(AppResources.Report_LC_SecondSection_Title,
                Report.FirstSector.Value.HasValue ? ((KnownLineCheckSector)Report.FirstSector.Value).Next().ToString() : string.Empty);

            if (Report.CurrentSection == KnownLineCheckSection.Remarks)
            {
                if (IsDoubleReport)
                {
                    if (Report == _firstReport && _secondReport.IsReportFinished)
                    {
                        SaveSendText = AppResources.Report_LC_Send;
                    }

                    if (Report == _secondReport && _firstReport.IsReportFinished)
                    {
                        SaveSendText = AppResources.Report_LC_Send;
                    }
                }
                else
                {
                    SaveSendText = AppResources.Report_LC_Save;
                }
            }
        }

        /// <summary>
        /// Marks sections active up to and including the current one. Example: at SecondSector,
        /// General, First and Second are active and Remarks is not.
        /// </summary>
        private void SetSectionActive()
        {
            switch (Report.CurrentSection)
            {
                case KnownLineCheckSection.GeneralInformation:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = false;
                    IsSecondSectorSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownLineCheckSection.FirstSector:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = false;
                    IsRemarksSectionActive = false;
                    break;
                case KnownLineCheckSection.SecondSector:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsRemarksSectionActive = false;
                    break;
                case KnownLineCheckSection.Remarks:
                    IsGeneralSectionActive = true;
                    IsFirstSectorSectionActive = true;
                    IsSecondSectorSectionActive = true;
                    IsRemarksSectionActive = true;
                    break;
            }
        }

        /// <summary>
        /// Expands only the current section and collapses the other three.
        /// </summary>
        private void SetCollapsed()
        {
            switch (Report.CurrentSection)
            {
                case KnownLineCheckSection.GeneralInformation:
                    IsGeneralSectionCollapsed = false;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownLineCheckSection.FirstSector:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = false;
                    IsSecondSectorSectionCollapsed = true;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownLineCheckSection.SecondSector:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = false;
                    IsRemarksSectionCollapsed = true;
                    break;
                case KnownLineCheckSection.Remarks:
                    IsGeneralSectionCollapsed = true;
                    IsFirstSectorSectionCollapsed = true;
                    IsSecondSectorSectionCollapsed = true;
                    IsRemarksSectionCollapsed = false;
                    break;
            }
        }
        
        /// <summary>
        /// Turns one report into a send request. Each sector question gives one answer holding the
        /// Id of its first selected qualification, and First throws if a question has none
        /// selected. Both sector section lists must have been loaded by LoadSectors.
        /// </summary>
        private static LineCheckReportRequest MapLineCheckReport(LineCheckReport report)
        {
            var sectorInfos = new List<SectorInfoRequest>();
            var answers = new List<AnswerRequest>();

            report.FirstSectorSections.SelectMany(s => s.Questions).ForEach(q =>
            {
                answers.Add(new AnswerRequest
                {
                    QuestionId = q.Id,
                    QualificationId = q.Qualifications.First(qua => qua.IsSelected).Id
                });
            });
            report.SecondSectorSections.SelectMany(s => s.Questions).ForEach(q =>
            {
                answers.Add(new AnswerRequest
                {
                    QuestionId = q.Id,
                    QualificationId = q.Qualifications.First(qua => qua.IsSelected).Id
                });
            });

            // Block time is written as hours:minutes without zero padding; for example 1 h 5 min
            // becomes "1:5".
            sectorInfos.Add(new SectorInfoRequest
            {
                Sector = report.FirstSector.Value?.ToString(),
                AircraftRegistration = report.FirstSectorAircraft.Value,
                Departure = report.FirstSectorFrom.Value,
                Arrival = report.FirstSectorTo.Value,
                FlightNumber = report.FirstSectorFlightNumber.Value,
                BlockTime = $"{report.FirstSectorBlockTime.Value?.Hours}:{report.FirstSectorBlockTime.Value?.Minutes}"
            });
            sectorInfos.Add(new SectorInfoRequest
            {
                Sector = report.FirstSector?.Value?.Next().ToString(),
                AircraftRegistration = report.SecondSectorAircraft.Value,
                Departure = report.SecondSectorFrom.Value,
                Arrival = report.SecondSectorTo.Value,
                FlightNumber = report.SecondSectorFlightNumber.Value,
                BlockTime = $"{report.SecondSectorBlockTime.Value?.Hours}:{report.SecondSectorBlockTime.Value?.Minutes}"
            });

            var lineCheckReport = new LineCheckReportRequest();            
            // Dates use the invariant culture so the text does not depend on the device's
            // language.
            lineCheckReport.OperationDate = report.ReportDate.Value?.ToString(CultureInfo.InvariantCulture);
            lineCheckReport.SupervisedName = report.PilotName.Value;
            // Crew ids and TotalOutcome go through int.Parse, and Valoration and Agree go through
            // bool.Parse, so they must hold digits and True/False text. A parse exception rises to
            // SendAsync, which shows it as an alert.
            lineCheckReport.SupervisedCrewId = int.Parse(report.PilotCrewId.Value);
            lineCheckReport.SupervisedBase = report.Base.Value;
            lineCheckReport.SupervisedLicenseNumber = report.PilotLicense.Value;
            lineCheckReport.SupervisedLicenseValidTo = report.PilotLicenseExpiry.Value?.ToString(CultureInfo.InvariantCulture);
            lineCheckReport.SupervisedSignature = report.SignatureSupervisedBase64.Value;
            lineCheckReport.SupervisorName = report.SupervisorName.Value;
            lineCheckReport.SupervisorCrewId = int.Parse(report.SupervisorCrewId.Value);
            lineCheckReport.SupervisorSignature = report.SignatureSupervisorBase64.Value;
            lineCheckReport.Satisfactory = bool.Parse(report.Valoration.Value);
            lineCheckReport.SatisfactionQualification =
                report.GlobalEvaluation.Qualifications.FirstOrDefault(q => q.IsSelected).Id;
            lineCheckReport.PilotAgree = bool.Parse(report.Agree.Value);
            lineCheckReport.TotalOutcome = int.Parse(report.TotalOutcome.Value);
            lineCheckReport.Observations = report.RemarksAndRecommendations.Value;
            lineCheckReport.SectorInfo = sectorInfos;
            lineCheckReport.Answers = answers;
            lineCheckReport.IsEBT = false;
            // True means the report belongs to the first officer; a CP report sends false.
            lineCheckReport.CaptainOrFirstOfficer = report.ReportRole == KnownLineCheckRole.FO;

            return lineCheckReport;
        }

        /// <summary>
        /// Handles the back command. If the report on screen has a date, pilot name or licence, the
        /// user chooses between saving and discarding; otherwise the page returns straight to
        /// ProceduresViewModel. Exceptions are only traced. A report made by CreateNewReport always
        /// has a date, so it always gets the dialog.
        /// </summary>
        private async Task CloseReportAsync()
        {
            if (HasValues())
            {
                try
                {
                    await SaveOrDiscardReportAsync();
                }
                catch (Exception e)
                {
                    Trace.TraceInformation(e.ToString());
                }
            }
            else
            {
                try
                {
                    await NavigationService.PopToViewModel<ProceduresViewModel>();
                }
                catch (Exception e)
                {
                    Trace.TraceInformation(e.ToString());
                }
            }
        }

        private async Task SaveOrDiscardReportAsync()
        {
            // Options and commands are matched by index: Discard leaves without storing, and Save
            // stores all reports through SaveCurrentReportAsync before leaving.
            var options = new List<string>
            {
                AppResources.Report_LC_SaveOrDiscardDialog_Discard,
                AppResources.Report_LC_SaveOrDiscardDialog_Save
            };
            var commands = new MvxObservableCollection<MvxAsyncCommand>
            {
                new MvxAsyncCommand(async () =>
                {
                    await NavigationService.PopToViewModel<ProceduresViewModel>();
                }),
                new MvxAsyncCommand(async () =>
                {
                    await SaveCurrentReportAsync();
                    await NavigationService.PopToViewModel<ProceduresViewModel>();
                })
            };
            
            await MessageService.ShowButtonsConfirmation(
                new ButtonsQuestionDialogParams(options, commands),
                AppResources.Report_LC_SaveOrDiscardDialog_Title,
                AppResources.Cancel,
                AppResources.Confirm);
        }
        #endregion

        #region Validations
        /// <summary>
        /// Validates the current section and every section before it, not only the one on screen.
        /// </summary>
        private bool Validate()
        {
            return CheckSections(Report.CurrentSection);
        }

        /// <summary>
        /// Every check is run into its own value before they are combined, so &amp;&amp;
        /// short-circuiting never skips a field's Validate call. For Remarks the remarks result is
        /// only used locally; CheckSectionValid stores it on the report.
        /// </summary>
        private bool CheckSections(KnownLineCheckSection section)
        {
            var valid = false;
            switch (section)
            {
                case KnownLineCheckSection.GeneralInformation:
                    valid = CheckGeneralSection();
                    break;
                case KnownLineCheckSection.FirstSector:
                    Report.IsFirstSectionValid = CheckFirstSection();
                    Report.IsGeneralSectionValid = CheckGeneralSection();
                    valid = Report.IsFirstSectionValid && Report.IsGeneralSectionValid;
                    break;
                case KnownLineCheckSection.SecondSector:
                    Report.IsSecondSectionValid = CheckSecondSection();
                    Report.IsFirstSectionValid = CheckFirstSection();
                    Report.IsGeneralSectionValid = CheckGeneralSection();
                    valid = Report.IsSecondSectionValid && Report.IsFirstSectionValid && Report.IsGeneralSectionValid;
                    break;
                case KnownLineCheckSection.Remarks:
                    var isRemarksSectionValidCheck = CheckRemarksSection();
                    Report.IsSecondSectionValid = CheckSecondSection();
                    Report.IsFirstSectionValid = CheckFirstSection();
                    Report.IsGeneralSectionValid = CheckGeneralSection();
                    valid = isRemarksSectionValidCheck && Report.IsSecondSectionValid && Report.IsFirstSectionValid && Report.IsGeneralSectionValid;
                    break;
            }

            return valid;
        }
        
        /// <summary>
        /// Each field is validated into a local first, so all nine Validate calls run even after
        /// one fails.
        /// </summary>
        private bool CheckGeneralSection()
        {
            var reportDate = Report.ReportDate.Validate();
            var pilotName = Report.PilotName.Validate();
            var pilotLicense = Report.PilotLicense.Validate();
            var pilotLicenseExpiry = Report.PilotLicenseExpiry.Validate();
            var pilotCrewId = Report.PilotCrewId.Validate();
            var @base = Report.Base.Validate();
            var supervisorName = Report.SupervisorName.Validate();
            var supervisorCrewId = Report.SupervisorCrewId.Validate();
            var firstSector = Report.FirstSector.Validate();

            return reportDate &&
                   pilotName &&
                   pilotLicense &&
                   pilotLicenseExpiry &&
                   pilotCrewId &&
                   @base &&
                   supervisorName &&
                   supervisorCrewId &&
                   firstSector;
        }

        /// <summary>
        /// The same pattern as the general section, for the five flight fields of the first sector.
        /// </summary>
        private bool CheckFirstSection()
        {
            var aircraft = Report.FirstSectorAircraft.Validate();
            var flightNumber = Report.FirstSectorFlightNumber.Validate();
            var from = Report.FirstSectorFrom.Validate();
            var to = Report.FirstSectorTo.Validate();
            var blockTime = Report.FirstSectorBlockTime.Validate();

            return aircraft && flightNumber && from && to && blockTime;
        }

        private bool CheckSecondSection()
        {
            var aircraft = Report.SecondSectorAircraft.Validate();
            var flightNumber = Report.SecondSectorFlightNumber.Validate();
            var from = Report.SecondSectorFrom.Validate();
            var to = Report.SecondSectorTo.Validate();
            var blockTime = Report.SecondSectorBlockTime.Validate();
            
            return aircraft && flightNumber && from && to && blockTime;
        }
        
        /// <summary>
        /// Covers the global result, total outcome, both signatures, the pilot's agreement and the
        /// remarks text.
        /// </summary>
        private bool CheckRemarksSection()
        {
            var valoration = _report.Valoration.Validate();
            var totalOutcome = Report.TotalOutcome.Validate();
            var signatureSupervisor = Report.SignatureSupervisorBase64.Validate();
            var signatureSupervised = Report.SignatureSupervisedBase64.Validate();
            var agree = Report.Agree.Validate();
            var remarksAndRecommendations = Report.RemarksAndRecommendations.Validate();

            return valoration &&
                   totalOutcome &&
                   signatureSupervisor &&
                   signatureSupervised &&
                   agree &&
                   remarksAndRecommendations;
        }

        /// <summary>
        /// Decides whether leaving needs the save-or-discard dialog. With no report loaded nothing
        /// can be lost, so it returns false.
        /// </summary>
        private bool HasValues()
        {
            if (Report == null) return false;
            
            return !string.IsNullOrEmpty(Report.ReportDate.Value?.ToString()) ||
                   !string.IsNullOrEmpty(Report.PilotName.Value) ||
                   !string.IsNullOrEmpty(Report.PilotLicense.Value);
        }
        #endregion
    }
}
