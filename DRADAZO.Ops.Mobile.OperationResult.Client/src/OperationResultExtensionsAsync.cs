/*
 * Awaits an OperationResult<T> and passes it on as IResult, rebuilding failures as new error
 * results.
 */
using System;
using System.Threading.Tasks;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public static class OperationResultExtensionsAsync
    {
        public static async Task<IResult<T>> OnErrorAsync<T>(this Task<OperationResult<T>> source)
        {
            var result = await source.ConfigureAwait(false);
            // A failure is rebuilt from the same errors, so the payload resets to default and
            // warnings are dropped.
            return !result.IsSuccess ? OperationResult<T>.Error(result.Errors) : result;
        }

        public static async Task<IResult<T>> OnSuccessAsync<T>(this Task<OperationResult<T>> source)
        {
            var result = await source.ConfigureAwait(false);
            return result.IsSuccess ? result : OperationResult<T>.Error(result.Errors);
        }

        public static async Task<IResult<TResult>> OnSuccessAsync<T, TResult>(this Task<OperationResult<T>> source,
            Func<T, TResult> continuation)
        {
            var result = await source.ConfigureAwait(false);
            if (!result.IsSuccess)
                return OperationResult<TResult>.Error(result.Errors);

            // Only the continuation is guarded; its exception becomes a failed result, while a
            // faulted source task still throws at the await.
            try
            {
                return OperationResult<TResult>.Success(continuation.Invoke(result.Result));
            }
            catch (Exception ex)
            {
                return OperationResult<TResult>.Error(ex);
            }
        }
    }
}
