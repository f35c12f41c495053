/*
 * Wraps only a Problem's Errors into OperationResult<T>.Error; the other Problem fields are
 * dropped.
 */
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Notify.Api
{
    public static class ProblemExtensions
    {
        public static OperationResult<T> ToOperaionResult<T>(this Problem context)
        {
            return OperationResult<T>.Error(context.Errors);
        }
    }
}
