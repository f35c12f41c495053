/*
 * Converts a set of filled-in evaluation models into one domain evaluation, making one report per
 * model and taking the shared flight and trainer from the first model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Extensions;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class CabinAnnualRouteCheckEvaluationModelExtensions
    {
        /// <summary>
        /// The sequence is materialized once and must hold at least one model, because the flight
        /// and trainer come from the first one; later models' flights and supervisors are not read.
        /// Three models give one evaluation with three reports, stamped with the current UTC time.
        /// </summary>
        public static CabinAnnualRouteCheckEvaluation ToEntity(this IEnumerable<CabinAnnualRouteCheckEvaluationModel> models)
        {
            var modelList = models.ToList();
            var firstModel = modelList.FirstOrDefault();
            return new CabinAnnualRouteCheckEvaluation
            {
                Flight = firstModel.Flight.ToEntity(),
                TrainerId = firstModel.Supervisor.CrewData.CrewId,
                Reports = modelList.Select(model => model.ToReportEntity()).ToList(),
                CreatedOn = DateTime.UtcNow
            };
        }

        public static CabinAnnualRouteCheckReport ToReportEntity(this CabinAnnualRouteCheckEvaluationModel model)
        {
            // Competence questions arrive grouped, so they are flattened and converted, then
            // copied into a list so the final result can be appended as the last answer.
            var answers = model.CompetencesQuestions.SelectMany(q => q).ToEntity().ToList();
            answers.Add(model.FinalResult.ToEntity());
            return new CabinAnnualRouteCheckReport
            {
                Trainee = model.Crew.ToEntity(),
                Answers = answers,
                FreeAnswers = model.CommentsQuestion.ToEntity().Yield(),
                Files = new List<ReportFiles>
                {
                    new ReportFiles
                    {
                        // Both signatures are dereferenced here, so each must hold a value before
                        // conversion.
                        Content = model.SupervisorSignature.Value.ContentBase64,
                        Type = FileType.SupervisorSignature
                    },
                    new ReportFiles
                    {
                        Content = model.SupervisedSignature.Value.ContentBase64,
                        Type = FileType.SupervisedSignature
                    }
                }
            };
        }
    }
}
