/*
 * Shows the evaluations of one improvement check and lets the supervisor open each competence
 * question. The evaluations can then be sent, queued on the device, or saved as a draft.
 * InitializeAsync either rewires a draft that was restored or fills fresh models from locally
 * stored sections. SendEvaluationAsync validates every model, then sends when online or stores
 * locally when offline, and both successful paths delete the draft and return to the root page.
 * Close offers discard or save-as-draft. NavigateToQuestion opens a question in the competence
 * screen and refreshes the status of CurrentEvaluation afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IModels;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using WelsaLin.Services.CronServices.Senders;
using WelsaLin.UseCases.CabinCrewImprovementCheck;
using WelsaLin.UseCases.Draft;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinCrewImprovementCheck;
public class CabinCrewImprovementCheckEvaluationViewModel : BaseViewModel, IMvxViewModel<IEnumerable<CabinCrewImprovementCheckEvaluationModel>>
{
    private const int FlightNotFoundErrorCode = -701;
    private const int OwnCrewMemberEvaluatedErrorCode = -801;

    /// <summary>
    /// Set by InitializeAsync when the models arrive already loaded from a draft.
    /// </summary>
    private bool _isDraf;
    private readonly SendPendingCabinCrewImprovementCheckEvaluationsCronService _cron;
    private readonly SendCcicEvaluationsApplicationService _sendCcicEvaluationsApplicationService;
    private readonly SaveEvaluationLocalApplicationService _saveEvaluationLocalApplicationService;
    private readonly GetCcicSectionsFromLocalApplicationService _getLocalSections;
    private readonly SaveDraftReportApplicationService _saveDraft;
    private readonly DeleteDraftReportApplicationService _deleteDraft;
    public IMvxCommand SendEvaluationCommand => new MvxCommand(SendEvaluationAsync);
    public IMvxCommand<QuestionModel> NavigateToQuestionCommand => new MvxCommand<QuestionModel>(NavigateToQuestion);
    public IMvxCommand CloseCommand => new MvxCommand(Close);

    public CabinCrewImprovementCheckEvaluationViewModel(
        GetCcicSectionsFromLocalApplicationService getLocalSections,
        SendCcicEvaluationsApplicationService sendCcicEvaluationsApplicationService,
        SaveEvaluationLocalApplicationService saveEvaluationLocalApplicationService,
        SendPendingCabinCrewImprovementCheckEvaluationsCronService cron,
        SaveDraftReportApplicationService saveDraft,
        DeleteDraftReportApplicationService deleteDraft)
    {
        _sendCcicEvaluationsApplicationService = sendCcicEvaluationsApplicationService;
        _saveEvaluationLocalApplicationService = saveEvaluationLocalApplicationService;
        _cron = cron;
        _deleteDraft = deleteDraft;
        _saveDraft = saveDraft;
        _getLocalSections = getLocalSections;
    }

    private IEnumerable<CabinCrewImprovementCheckEvaluationModel> _cabinCrewImprovementCheckModel;

    public IEnumerable<CabinCrewImprovementCheckEvaluationModel>
        CabinCrewImprovementCheckModels
    {
        get => _cabinCrewImprovementCheckModel;
        set => SetProperty(ref _cabinCrewImprovementCheckModel, value);
    }
        
    public CabinCrewImprovementCheckEvaluationModel CurrentEvaluation { get; set; }


    public void Prepare(IEnumerable<CabinCrewImprovementCheckEvaluationModel> param)
    {
        CabinCrewImprovementCheckModels = param;
    }


    public override async Task InitializeAsync()
    {
        await base.InitializeAsync();
            
        // When any model is already loaded, the sections step is skipped and only the navigation
        // command is attached again.
        if (CabinCrewImprovementCheckModels.Any(a => a.IsLoaded))
        {
            _isDraf = true;
            CabinCrewImprovementCheckModels.ForEach(c =>
            {
                c.NavigateToQuestionCommand = this.NavigateToQuestionCommand;
            });
            return;
        }
        var sections = await _getLocalSections.ExecuteAsync();
        if (!sections.IsSuccess)
        {
            // Without sections the models cannot be configured, so initialization stops after the
            // error and the models stay unconfigured.
            ShowGenericError();
            return;
        }

        CabinCrewImprovementCheckModels.ForEach(c =>
        {
            // Each model gets the signed-in user as supervisor, and its competences, remarks and
            // values are built from the same section data.
            c.Supervisor = User;
            c.ConfigureCompetences(sections.Data);
            c.NavigateToQuestionCommand = NavigateToQuestionCommand;
            c.ConfigureRemarks(sections.Data);
            c.ConfigureValues(sections.Data);
        });
    }

    public async void SendEvaluationAsync()
    {
        // Ignores taps while an earlier send or save is still running.
        if (IsBusy)
        {
            return;
        }

        // Every model is validated first, so each model's IsValid reflects its current answers and
        // not just the first invalid one.
        CabinCrewImprovementCheckModels.ForEach(m => m.Validate());

        if (CabinCrewImprovementCheckModels.Any(m => !m.IsValid))
        {
            // Section statuses are refreshed on all models so the view can mark the sections that
            // failed.
            CabinCrewImprovementCheckModels.ForEach(c => c.CheckAllSectionsStatus());
            ShowSnackError(AppResources.CabinAnnualRouteCheck_Check_Red_Fields);
            return;
        }
            
        IsBusy = true;
        // No dialog is shown when offline; the evaluation is queued on the device instead of being
        // sent.
        if (!await CheckConnection(hasToShowDialog: false))
        {
            var evaluation = CabinCrewImprovementCheckModels.ToEntity();
            await SaveInLocal(evaluation);
        }
        else
        {
            var evaluation = CabinCrewImprovementCheckModels.ToEntity();
            await SendEvaluation(evaluation);
        }

        // Reset after either path, whether it succeeded or reported an error.
        IsBusy = false;
    }

    public async Task SaveInLocal(CabinCrewImprovementCheckEvaluation evaluation)
    {
        var result =
            await _saveEvaluationLocalApplicationService
                .ExecuteAsync(evaluation);

        // On failure the screen and the draft are left as they are so the user can retry.
        if (!result.IsSuccess)
        {
            ShowSnackError(AppResources.SnackBar_Generic_Error);
            FirebaseAnalyticsService.TrackNotifyErrorEvent("cabin_crew_improvement_check_save_local", result.Errors);
            return;
        }

        ShowSnackInfo(AppResources.CabinAnnualRouteCheck_Saved_For_Later);
        FirebaseAnalyticsService.TrackNotifySuccessEvent("cabin_crew_improvement_check_save_local");
        // Started without waiting, so the queued evaluation can be sent later in the background
        // while this screen navigates away.
        _cron.StartCronIfNeededAndForget();
        // The draft is removed only after the evaluation was stored locally, so a failure above
        // keeps the draft.
        await _deleteDraft.Execute<IEnumerable<CabinCrewImprovementCheckEvaluationModel>>();
        await NavigationService.PopToRootPage(this);
    }

    public async Task SendEvaluation(
        CabinCrewImprovementCheckEvaluation evaluation)
    {
        var result =
            await _sendCcicEvaluationsApplicationService.ExecuteAsync(evaluation);
        // On failure nothing is deleted and the user stays here with the error shown.
        if (!result.IsSuccess)
        {
            ShowError(evaluation,result);
            return;
            }
        ShowSnackSuccess(AppResources.CabinAnnualRouteCheck_Evaluation_Sent);
        FirebaseAnalyticsService.TrackNotifySuccessEvent("cabin_crew_improvement_check_save_send");
            
        await _deleteDraft.Execute<IEnumerable<CabinCrewImprovementCheckEvaluationModel>>();
        await NavigationService.PopToRootPage(this);
    }
    private void ShowError(
        CabinCrewImprovementCheckEvaluation evaluation,
        OperationResult<CabinCrewImprovementCheckEvaluation> result)
    {
        // The checks run in order, so a flight-not-found error wins even when own-crew-member
        // errors are also present.
        if (result.Errors.Any(e => e.Code == FlightNotFoundErrorCode))
        {
            ShowSnackError(string.Format(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error_Flight_Not_Found,
                evaluation.FlightKeys.FlightNumber));
        }
        else if (result.Errors.Any(e => e.Code == OwnCrewMemberEvaluatedErrorCode))
        {
            // Each own-crew-member error carries an id in AdditionalData; for example, two such
            // errors with ids A1 and B2 produce the text "A1, B2" in the message.
            var crewIds = result.Errors.Where(w => w.Code == OwnCrewMemberEvaluatedErrorCode)
                .Select(w => w.AdditionalData?.ToString());
            if (crewIds.IsNullOrEmpty())
            {
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error);
            }
            else
            {
                ShowSnackError(String.Format(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error_CrewIds,
                    String.Join(", ", crewIds)));
            }
        } 
        else
        {
            ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error);
        }
            
        // Tracked for every kind of error, with the full error list.
        FirebaseAnalyticsService.TrackNotifyErrorEvent("cabin_crew_improvement_check_save_send",
            result.Errors);
    }
    private async void NavigateToQuestion(QuestionModel model)
    {
        // Waits until the competence screen closes, and its bool result is not used.
        // CurrentEvaluation must be set beforehand, because its crew check value is passed as the
        // evaluated name.
        await NavigationService.Navigate<CabinCrewImprovementCheckCompetenceViewModel, (string, QuestionModel), bool>(
            (CurrentEvaluation.Crew.Check.Value, model));
        // Runs after the competence screen has written any accepted answers back, so the status
        // reflects them.
        CurrentEvaluation.CheckCompetencesStatus();
    }
    private void Close()
    {
        // The option labels and the commands below are matched by position, so discard comes first
        // and save second in both lists.
        var optionsList = new List<string>()
        {
            AppResources.Report_LC_SaveOrDiscardDialog_Discard,
            AppResources.Report_LC_SaveOrDiscardDialog_Save
        };
        var functionsList = new MvxObservableCollection<MvxAsyncCommand>()
        {
            new(async () =>
            {
                // Discard closes this screen without saving any draft.
                await this.NavigationService.Close(this);
            }),
            new(async () =>
            {
                await SaveCurrentReport();
            })
        };
        var answerButtonsQuestionDialogParams = new ButtonsQuestionDialogParams(optionsList, functionsList);
        this.MessageService.ShowButtonsConfirmation(answerButtonsQuestionDialogParams, AppResources.Report_LC_SaveOrDiscardDialog_Title, AppResources.Cancel, AppResources.Confirm);
    }

    private async Task SaveCurrentReport()
    {
        // Saves all models of this screen together as one draft.
        var result = await _saveDraft.Execute(this.CabinCrewImprovementCheckModels);

        if (!result.IsSuccess)
        {
            ShowGenericError();
            return;
        }

        ShowSnackSuccess(AppResources.DraftReport_Saved);
        // On success the app returns to the procedures screen; on failure the user stays here.
        await NavigationService.PopToViewModel<ProceduresViewModel>();
    }
}
