using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinCrewImprovementCheck.Services;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Entities.DataModel.Users;

namespace WelsaLin.UseCases.CabinCrewImprovementCheck
{
    /// <summary>
    /// Retries all stored improvement-check evaluations and e-mails the ones that fail again.
    /// </summary>
    public class SendPendingCcicEvaluationsApplicationService
    {
        private readonly ICabinCrewImprovementCheckRepository _ccicRepository;
        private readonly IUserRepository _userRepository;
        private readonly IEMailService _emailService;
        public SendPendingCcicEvaluationsApplicationService(ICabinCrewImprovementCheckRepository ccicRepository,
            IUserRepository userRepository, IEMailService emailService)
        {
            _ccicRepository = ccicRepository;
            _userRepository = userRepository;
            _emailService = emailService;
        }

        public async Task<OperationResult<bool>> ExecuteAsync()
        {

            var localCcicResult = await _ccicRepository.GetAllFromLocalAsync();

            // If the stored evaluations cannot be read, nothing is sent and the read errors are
            // returned.
            if (!localCcicResult.IsSuccess)
            {
                return OperationResult<bool>.Error(localCcicResult.Errors);
            }

            // Attempt to send each evaluation and return evaluations that failed to send
            var sendCcicResultsList = await Task.WhenAll(
                localCcicResult.Data.Select(async evaluation => await _ccicRepository.SendEvaluationAsync(evaluation))
            );

            // Keeps only failed sends. A failed result carries no data, so each is paired with the
            // evaluation it was sent for (WhenAll keeps the order) for the mail.
            var unsentCcicResults = sendCcicResultsList
                .Zip(localCcicResult.Data, (sendEvaluationResult, evaluation) => (sendEvaluationResult, evaluation))
                .Where(sent =>
                    !sent.sendEvaluationResult.IsSuccess)
                .Select(sent => sent.evaluation)
                .ToList();

            // If no evaluations failed, return success
            if (unsentCcicResults.IsNullOrEmpty())
            {
                // Also reached when nothing is stored, since Task.WhenAll over no tasks gives an
                // empty array.
                return OperationResult<bool>.Success(true);
            }

            // Otherwise, notify project devs of the evaluations that failed to send
            var rSendMail = await SendMail(unsentCcicResults);
            // The mail result decides the outcome; sends that failed but were mailed still count
            // as success.
            return rSendMail.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(rSendMail.Errors);

        }


        /// <summary>
        /// Send not sended evaluations by mail
        /// </summary>
        /// <param name="evaluations"></param>
        /// <returns></returns>
        private async Task<OperationResult<bool>> SendMail(IEnumerable<CabinCrewImprovementCheckEvaluation> evaluations)
        {
            // The list is built before the try so the input is enumerated only once.
            var evaluationsList = evaluations.ToList();

            try
            {
                var user = await _userRepository.GetCurrentUserAsync();

                // A null user or crew data throws here, and the catch turns it into an error
                // result.
                var subject = string.Format(AppResources.Report_SendByMail_GenericSubject, "CabinCrewImprovementCheckEvaluation", user.CrewData.CrewId, "Logout");

                // each evaluation in a json region
                var jsonEvaluations = evaluationsList.Select(JsonConvert.SerializeObject);

                //String.join reduces list into simple string
                var body = String.Join(Environment.NewLine + Environment.NewLine, jsonEvaluations.ToArray());

                // A false value from the mail service is returned as an error result.
                var mailSent = await _emailService.ForceSendMailAsync("failed-reports@mail.example", subject, body);
                return mailSent
                    ? OperationResult<bool>.Success(true)
                    : OperationResult<bool>.Error(new InvalidOperationException("The mail could not be sent."));

            }
            catch (Exception e)
            {
                return OperationResult<bool>.Error(e);
            }
        }
    }
}
