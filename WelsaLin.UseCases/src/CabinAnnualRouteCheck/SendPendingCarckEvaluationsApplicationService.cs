using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.CabinAnnualRouteCheck.Services;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Entities.DataModel.Users;

namespace WelsaLin.UseCases.CabinAnnualRouteCheck
{
    /// <summary>
    /// Retries every locally stored evaluation and e-mails the ones that still fail.
    /// </summary>
    public class SendPendingCarckEvaluationsApplicationService
    {
        private readonly ICabinAnnualRouteCheckRepository _carckRepository;
        private readonly IUserRepository _userRepository;
        private readonly IEMailService _emailService;

        public SendPendingCarckEvaluationsApplicationService(ICabinAnnualRouteCheckRepository carckRepository,
            IUserRepository userRepository, IEMailService emailService)
        {
            _carckRepository = carckRepository;
            _userRepository = userRepository;
            _emailService = emailService;
        }

        public async Task<OperationResult<bool>> ExecuteAsync()
        {

            var localCarckResult = await _carckRepository.GetAllFromLocalAsync();

            // If the stored evaluations cannot be read, nothing is sent and the read errors are
            // returned.
            if (!localCarckResult.IsSuccess)
            {
                return OperationResult<bool>.Error(localCarckResult.Errors);
            }

            // Attempt to send each evaluation and return evaluations that failed to send
            var sendCarckResultsList = await Task.WhenAll(
                localCarckResult.Data.Select(async evaluation => await _carckRepository.SendEvaluationAsync(evaluation))
            );

            // Only failed sends are kept. A failed result carries no data, so each is paired with
            // the evaluation it was sent for (WhenAll keeps the order), and the mail contains what
            // did not go out.
            var unsentCarckResults = sendCarckResultsList
                .Zip(localCarckResult.Data, (sendEvaluationResult, evaluation) => (sendEvaluationResult, evaluation))
                .Where(sent => !sent.sendEvaluationResult.IsSuccess)
                .Select(sent => sent.evaluation)
                .ToList();

            // If no evaluations failed, return success
            if (unsentCarckResults.IsNullOrEmpty())
            {
                // An empty local store also ends here, because Task.WhenAll over no tasks gives an
                // empty array.
                return OperationResult<bool>.Success(true);
            }

            // Otherwise, notify project devs of the evaluations that failed to send
            var rSendMail = await SendMail(unsentCarckResults);

            // A successful mail counts as overall success even though some evaluations were not
            // sent to the server.
            return rSendMail.IsSuccess
                ? OperationResult<bool>.Success(true)
                : OperationResult<bool>.Error(rSendMail.Errors);

        }


        /// <summary>
        /// Send not sended evaluations by mail
        /// </summary>
        /// <param name="evaluations"></param>
        /// <returns></returns>
        private async Task<OperationResult<bool>> SendMail(IEnumerable<CabinAnnualRouteCheckEvaluation> evaluations)
        {
            // The list is built outside the try so the sequence is enumerated once.
            var evaluationsList = evaluations.ToList();

            try
            {
                var user = await _userRepository.GetCurrentUserAsync();

                // Reading CrewId throws when the user or its crew data is null; the catch below
                // turns that into an error result.
                var subject = string.Format(AppResources.Report_SendByMail_GenericSubject, "CabinAnnualRouteCheckEvaluation", user.CrewData.CrewId, "Logout");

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
