using System;

// ErrorResult is shared by this client and WelsaLin.CrossCutting: its OperationResult<T> derives
// from the one here, and its callers name ErrorResult through WelsaLin.CrossCutting.ComponentModel,
// so the single type lives in that namespace.
namespace WelsaLin.CrossCutting.ComponentModel
{
    public class ErrorResult
    {
        /// <summary>
        /// Creates an error message.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="code">Error code (for an exception, its HResult).</param>
        /// <param name="exception">Exception that caused the error, if any.</param>
        /// <param name="additionalData">Additional error information.</param>
        public ErrorResult(string message, int code, Exception exception, object additionalData = null)
        {
            Code = code;
            Exception = exception;
            AdditionalData = additionalData;
            // As for warnings, a null message is stored as empty.
            Message = message ?? string.Empty;
        }

        public int Code { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
        public object AdditionalData { get; set; }
    }
}
