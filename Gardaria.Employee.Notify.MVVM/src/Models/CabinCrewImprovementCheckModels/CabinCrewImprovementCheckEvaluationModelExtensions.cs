/*
 * Converts the evaluation screen's models into the domain evaluation that gets stored or sent,
 * with one report per model. ToEntity builds the evaluation from the sequence and calls
 * ToReportEntity on every model; that call flattens the model's answered questions and attaches
 * both signatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.Helpers;
using Gardaria.Employee.Notify.MVVM.Extensions;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public static class CabinCrewImprovementCheckEvaluationModelExtensions
    {
        public static CabinCrewImprovementCheckEvaluation ToEntity(this IEnumerable<CabinCrewImprovementCheckEvaluationModel> models)
        {
            // The sequence is materialized once so it is read a single time. The flight key and
            // trainer come from the first model only, so the sequence must hold at least one
            // model, and the flight and supervisor of the other models are never read.
            var modelList = models.ToList();
            var firstModel = modelList.FirstOrDefault();
            return new CabinCrewImprovementCheckEvaluation
            {
                FlightKeys = firstModel.Flight.ToEntity(),
                TrainerId = firstModel.Supervisor.CrewData.CrewId,
                Reports = modelList.Select(model => model.ToReportEntity()).ToList(),
                CreatedOn = DateTime.UtcNow
            };
        }

        public static CabinCrewImprovementCheckReport ToReportEntity(this CabinCrewImprovementCheckEvaluationModel model)
        {
            // Answers are ordered with the competences first, then the final result, then the
            // values questions. Each question group is flattened with SelectMany before
            // conversion.
            var answers = model.CompetencesQuestions.SelectMany(q => q).ToEntity().ToList();
            answers.Add(model.FinalResult.ToEntity());
            answers.AddRange(model.ValuesQuestions.SelectMany(q => q).ToEntity());

            // A null or empty comment produces no free answer. Both signatures are attached as
            // base64 content tagged by file type, supervisor first and supervised second.
            return new CabinCrewImprovementCheckReport
            {
                TraineeId = model.Crew.Id.Value.Value,
                Answers = answers,
                FreeAnswers = string.IsNullOrEmpty(model.CommentsQuestion.Answer.Value) ? Enumerable.Empty<ReportQuestionFreeAnswer>() : model.CommentsQuestion.ToEntity().Yield(),
                Files = new List<ReportFiles>
                {
                    new ReportFiles
                    {
                        Content = model.SupervisorSignature.Value.ContentBase64,
                        FileTypeId = FileType.Supervisor
                    },
                    new ReportFiles
                    {
                        Content = model.SupervisedSignature.Value.ContentBase64,
                        FileTypeId = FileType.Supervised
                    }
                }
            };
        }
    }
}
