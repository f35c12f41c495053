/*
 * Wraps possible answers in answer models for display and selection. The list form materializes
 * the models so that repeated reads return the same instances, which keeps state such as Pressed
 * that QuestionModel sets on them.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public static class QuestionAnswerModelExtensions
    {
        public static QuestionAnswerModel ToModel(this PossibleAnswer context)
        {
            return new QuestionAnswerModel(context);
        }

        public static IEnumerable<QuestionAnswerModel> ToModel(this IEnumerable<PossibleAnswer> context)
        {
            return context.Select(ToModel).ToList();
        }
    }
}
