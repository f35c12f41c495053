/*
 * Wraps a question entity in a free-text question model whose answer starts empty.
 */
using WelsaLin.Domain.CabinCrewImprovementCheck.ValueObject;

namespace Gardaria.Employee.Notify.MVVM.Models.CabinCrewImprovementCheckModels
{
    public static class FreeQuestionModelExtensions
    {
        public static FreeQuestionModel ToFreeQuestionModel(this Question context)
        {
            return new FreeQuestionModel(context);
        }
    }
}
