/*
 * Shows one or more crew evaluations and submits them together, either to the server or to local
 * storage for later sending. InitializeAsync loads the locally stored sections and configures each
 * evaluation model with the current user as supervisor, its competences and remarks, and this view
 * model's commands. SendEvaluationAsync validates every model, converts the whole collection to
 * one entity, and calls SendEvaluation when CheckConnection succeeds or SaveInLocal when it does
 * not. Competence questions are edited on the competence page via NavigateToQuestion, which reads
 * CurrentEvaluation, so that property must be set before the command runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities;
using Gardaria.Employee.MVVM.Utils;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.Extensions;
using Gardaria.Employee.Services.IServices;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using WelsaLin.Services.CronServices.Base;
using WelsaLin.Services.CronServices.Senders;
using WelsaLin.UseCases.CabinAnnualRouteCheck;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.CabinAnnualRouteCheck
{
    public class CabinAnnualRouteCheckEvaluationViewModel : BaseViewModel, IMvxViewModel<IEnumerable<CabinAnnualRouteCheckEvaluationModel>>
    {
        /// <summary>
        /// Started after a local save so that stored evaluations are sent later.
        /// </summary>
        private readonly SendPendingCabinAnnualRouteCheckEvaluationsCronService _cron;
        private readonly SendCarckEvaluationsApplicationService _sendCarckEvaluationsApplicationService;
        private readonly SaveEvaluationLocalApplicationService _saveEvaluationLocalApplicationService;
        private readonly GetCarckSectionsFromLocalApplicationService _getLocalSections;

        private IEnumerable<CabinAnnualRouteCheckEvaluationModel> _cabinAnnualRouteCheckModel;
        public IMvxCommand SendEvaluationCommand
        {
            get => new MvxCommand(SendEvaluationAsync);
        }
        public IMvxCommand<QuestionModel> NavigateToQuestionCommand
        {
            get => new MvxCommand<QuestionModel>(NavigateToQuestion);
        }
        public IMvxCommand<QuestionModel> ShowFinalCompetenceChangeDialogCommand
        {
            get => new MvxCommand<QuestionModel>(OnFinalResultAnswerChange);
        }
        public IMvxCommand CloseCommand
        {
            get => new MvxCommand(Close);
        }
        public CabinAnnualRouteCheckEvaluationViewModel(SendCarckEvaluationsApplicationService sendCarckEvaluationsApplicationService,
            GetCarckSectionsFromLocalApplicationService getLocalSections,
            SaveEvaluationLocalApplicationService saveEvaluationLocalApplicationService,
            SendPendingCabinAnnualRouteCheckEvaluationsCronService cron)
        {
            _sendCarckEvaluationsApplicationService = sendCarckEvaluationsApplicationService;
            _saveEvaluationLocalApplicationService = saveEvaluationLocalApplicationService;
            _cron = cron;
            _getLocalSections = getLocalSections;
        }

        public IEnumerable<CabinAnnualRouteCheckEvaluationModel> CabinAnnualRouteCheckModels
        {
            get => _cabinAnnualRouteCheckModel;
            set => SetProperty(ref _cabinAnnualRouteCheckModel, value);
        }

        /// <summary>
        /// A plain auto-property with no change notification. The view sets it, and
        /// NavigateToQuestion reads its crew name and refreshes its status.
        /// </summary>
        public CabinAnnualRouteCheckEvaluationModel CurrentEvaluation { get; set; }

        public void Prepare(IEnumerable<CabinAnnualRouteCheckEvaluationModel> cabinAnnualRouteCheckModel)
        {
            CabinAnnualRouteCheckModels = cabinAnnualRouteCheckModel;
        }


        public override async Task InitializeAsync()
        {
            await base.InitializeAsync();
            var sections = await _getLocalSections.ExecuteAsync();

            // If sections fail to load, an error is shown and no model is configured, so
            // competences and remarks stay empty.
            if (!sections.IsSuccess)
            {
                ShowGenericError();
                return;
            }

            // The commands are handed to each model so that item templates can call handlers in
            // this view model.
            CabinAnnualRouteCheckModels.ForEach(c =>
            {
                c.Supervisor = User;
                c.ConfigureCompetences(sections.Data);
                c.NavigateToQuestionCommand = NavigateToQuestionCommand;
                c.ShowFinalCompetenceChangeDialogCommand = ShowFinalCompetenceChangeDialogCommand;
                c.ConfigureRemarks(sections.Data);
            });

        }

        public async void SendEvaluationAsync()
        {
            // IsBusy blocks a second submission while one is still awaiting.
            if (IsBusy)
            {
                return;
            }

            // Validate runs on every model before Any checks IsValid, so each model updates its
            // own state. For example, with three models where only the second is invalid, all
            // three are validated, all refresh their section status, and one snack is shown.
            CabinAnnualRouteCheckModels.ForEach((m) => { m.Validate(); });

            if (CabinAnnualRouteCheckModels.Any(m => !m.IsValid))
            {
                CabinAnnualRouteCheckModels.ForEach((c) => { c.CheckAllSectionsStatus(); });
                ShowSnackError(AppResources.CabinAnnualRouteCheck_Check_Red_Fields);
                return;
            }
            // IsBusy is set only after validation passes. Both branches are awaited before it is
            // cleared.
            IsBusy = true;
            CabinAnnualRouteCheckEvaluation evaluation = CabinAnnualRouteCheckModels.ToEntity();
            if (!await CheckConnection(false))
            {
                await SaveInLocal(evaluation);
            }
            else
            {
                await SendEvaluation(evaluation);
            }
            IsBusy = false;
        }

        /// <summary>
        /// On failure the page stays open and the errors are tracked. On success the cron is
        /// started and navigation returns to the root page.
        /// </summary>
        public async Task SaveInLocal(CabinAnnualRouteCheckEvaluation evaluation)
        {
            var saveLocal = await _saveEvaluationLocalApplicationService.ExecuteAsync(evaluation);

            if (!saveLocal.IsSuccess)
            {
                ShowSnackError(AppResources.SnackBar_Generic_Error);
                FirebaseAnalyticsService.TrackNotifyErrorEvent("cabin_anual_route_check_save_local",
                    saveLocal.Errors);
                return;
            }

            ShowSnackInfo(AppResources.CabinAnnualRouteCheck_Saved_For_Later);
            FirebaseAnalyticsService.TrackNotifySuccessEvent("cabin_anual_route_check_save_local");
            _cron.StartCronIfNeededAndForget();
            await NavigationService.PopToRootPage(this);
        }

        public async Task SendEvaluation(CabinAnnualRouteCheckEvaluation evaluation)
        {
            var resultEndpoint = await _sendCarckEvaluationsApplicationService.ExecuteAsync(evaluation);

            if (!resultEndpoint.IsSuccess)
            {
                // An error with code 400 produces the flight-not-found message with the flight
                // number. Any other error produces the generic send error.
                if (resultEndpoint.Errors.Any(e => e.Code == 400))
                {
                    ShowSnackError(string.Format(
                            AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error_Flight_Not_Found,
                            evaluation.Flight.FlightNumber));
                }
                else
                {
                    ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error);
                }


                FirebaseAnalyticsService.TrackNotifyErrorEvent("cabin_anual_route_check_save_send",
                    resultEndpoint.Errors);
                return;
            }

            // A result with warnings still counts as a failure on this screen: an error snack is
            // shown and the page stays open. Warnings with code 0 supply crew ids through
            // AdditionalData. For example, two such warnings show their ids joined by a comma and
            // space; with none, the generic send error is shown.
            if (resultEndpoint.HasWarnings)
            {
                var warningsCrewIds = resultEndpoint.Warnings.Where(w => w.Code == 0).Select(w => w.AdditionalData.ToString());
                if (warningsCrewIds.IsNullOrEmpty())
                {
                    ShowSnackError(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error);
                }
                else
                {
                    ShowSnackError(string.Format(AppResources.CabinAnnualRouteCheck_Evaluation_Sent_Error_CrewIds, string.Join(", ", warningsCrewIds)));
                }

                FirebaseAnalyticsService.TrackNotifyErrorEvent("cabin_anual_route_check_save_send",
                    !warningsCrewIds.IsNullOrEmpty() ? string.Join(", ", warningsCrewIds) : string.Empty);
                return;
            }

            // Only reached when the send succeeded with no warnings.
            ShowSnackSuccess(AppResources.CabinAnnualRouteCheck_Evaluation_Sent);
            FirebaseAnalyticsService.TrackNotifySuccessEvent("cabin_anual_route_check_save_send");
            await NavigationService.PopToRootPage(this);
        }
        private async void NavigateToQuestion(QuestionModel model)
        {
            // The competence page edits this same QuestionModel instance, so after its bool result
            // arrives the evaluation's competence status is recomputed from the updated answers.
            await NavigationService.Navigate<CabinAnnualRouteCheckCompetenceViewModel, (string EvaluatedName, QuestionModel model), bool>((CurrentEvaluation.Crew.Check.Value, model));
            CurrentEvaluation.CheckCompetencesStatus();
        }

        /// <summary>
        /// Leaves without saving, but only after the user confirms.
        /// </summary>
        private void Close()
        {
            MessageService.ShowConfirmation(AppResources.Report_Exit_Without_Save_Title, null, AppResources.Report_Exit_Without_Save_LeftButton, null, AppResources.Confirm,
                    () =>
                    {
                        NavigationService.Close(this);
                    });
        }


        /// <summary>
        /// Applies the override prompt to the final-result question passed as the command
        /// parameter. Cancel restores the calculated answer, while Confirm sets
        /// IsCalculatedAnswerAvoided so that later changes return at the first check.
        /// </summary>
        public async void OnFinalResultAnswerChange(QuestionModel finalQuestion)
        {
            if (finalQuestion.IsCalculatedAnswerAvoided)
            {
                return;
            }
            if (finalQuestion.CalculatedAnswer == null)
            {
                return;
            }
            if (finalQuestion.CalculatedAnswer.Entity.Id == finalQuestion.SelectedAnswer.Value.Entity.Id)
            {
                return;
            }
            await MessageService.ShowConfirmationImage(AppResources.CabinAnnualRouteCheck_Evaluation_Override_Answer, string.Empty, AppResources.Cancel,
                () =>
                {
                    finalQuestion.SelectedAnswer.Value = finalQuestion.CalculatedAnswer;
                },
                AppResources.Confirm,
                () =>
                {
                    finalQuestion.IsCalculatedAnswerAvoided = true;
                });
        }
    }
}
