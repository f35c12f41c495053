using System;
using System.Collections.Generic;
using WelsaLin.CrossCutting.ComponentModel.OperationResult.Mapping;
using ClientResult = DRADAZO.Ops.Mobile.OperationResult.Client;

namespace WelsaLin.CrossCutting.ComponentModel
{
    /// <summary>
    /// The application's operation result: the client's <see cref="ClientResult.OperationResult{TResult}"/>
    /// (success means no errors; warnings never affect it) whose value is read and written as Data.
    /// </summary>
    public class OperationResult<T> : ClientResult.OperationResult<T>
    {
        /// <summary>
        /// The value of the operation; the same storage as Result, so a JSON "data" or "result"
        /// member fills it.
        /// </summary>
        public T Data
        {
            get => Result;
            set => Result = value;
        }

        /// <summary>
        /// A successful result carrying data and, optionally, warnings.
        /// </summary>
        public static new OperationResult<T> Success(T data, IEnumerable<ClientResult.WarningResult> warnings = null,
            bool traceWarnings = false)
        {
            return ClientResult.OperationResult<T>.Success(data, warnings, traceWarnings).ToFrameworkModel();
        }

        /// <summary>
        /// A failed result holding one error.
        /// </summary>
        public static new OperationResult<T> Error(ErrorResult error, bool traceError = false)
        {
            return ClientResult.OperationResult<T>.Error(error, traceError).ToFrameworkModel();
        }

        /// <summary>
        /// A failed result holding the given errors.
        /// </summary>
        public static new OperationResult<T> Error(IEnumerable<ErrorResult> errors, bool traceErrors = false)
        {
            return ClientResult.OperationResult<T>.Error(errors, traceErrors).ToFrameworkModel();
        }

        /// <summary>
        /// A failed result holding one error built from the exception.
        /// </summary>
        public static new OperationResult<T> Error(Exception exception, bool traceError = false)
        {
            return ClientResult.OperationResult<T>.Error(exception, traceError).ToFrameworkModel();
        }

        /// <summary>
        /// Attaches the given data to every error of this result, so a caller can see what the
        /// failed operation was working on; returns this same result.
        /// </summary>
        public OperationResult<T> WithAdditionalData(object additionalData)
        {
            foreach (var error in Errors)
            {
                error.AdditionalData = additionalData;
            }
            return this;
        }
    }
}
