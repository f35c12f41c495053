/*
 * Wraps possible answers in answer models. The list form is materialized, so pressed state set on
 * an item stays on the same instance across enumerations.
 */
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class QuestionAnswerModelExtensions
    {
        public static QuestionAnswerModel ToModel(this PossibleAnswer context) => new QuestionAnswerModel(context);

        public static IEnumerable<QuestionAnswerModel> ToModel(this IEnumerable<PossibleAnswer> context) => context.Select(ToModel).ToList();
    }
}
