/*
 * Wraps a domain question in a new free-question model with an empty answer; each call creates a
 * separate model.
 */
using Gardaria.Employee.MVVM.Validation.Rules;
using Gardaria.Employee.Notify.MVVM.Extensions;
using Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels;
using WelsaLin.Domain.CabinAnnualRouteCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinAnnualRouteCheckModels
{
    public static class FreeQuestionModelExtensions
    {
        public static FreeQuestionModel ToFreeQuestionModel(this Question context) => new FreeQuestionModel(context);
    }
}
