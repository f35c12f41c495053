using ClientResult = DRADAZO.Ops.Mobile.OperationResult.Client;

namespace WelsaLin.CrossCutting.ComponentModel.OperationResult.Mapping
{
    public static class OperationResultMappingExtensions
    {
        /// <summary>
        /// Converts a result in the client's wire format (value in Result) into the application's
        /// <see cref="ComponentModel.OperationResult{T}"/> (value in Data), keeping its errors and
        /// warnings. A null source throws NullReferenceException.
        /// </summary>
        public static OperationResult<T> ToFrameworkModel<T>(this ClientResult.OperationResult<T> source)
        {
            return new OperationResult<T>
            {
                Errors = source.Errors,
                Warnings = source.Warnings,
                Result = source.Result
            };
        }
    }
}
