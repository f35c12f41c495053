using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelsaLin.CrossCutting.ComponentModel;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public class OperationResult<TResult> : IResult<TResult>
    {
        /// <summary>
        /// Constructor por defecto que permite a PCL utilizar <see cref="OperationResult{TResult}"/> como restricción en sus genéricos.
        /// </summary>
        public OperationResult()
        {
            Errors = new List<ErrorResult>();
            Result = default(TResult);
            Warnings = new List<WarningResult>();
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> exitoso, pudiendo retornar un valor de
        /// operación y mensajes de adventencia en el proceso.
        /// </summary>
        /// <param name="result">El valor de retorno resultado de la operación exitosa</param>
        /// <param name="warnings"><see cref="WarningResult"/></param>
        protected OperationResult(TResult result, IEnumerable<WarningResult> warnings)
        {
            Errors = new List<ErrorResult>();
            Result = result;
            // A null warnings sequence becomes an empty list, so HasWarnings never dereferences
            // null when built through this constructor.
            Warnings = warnings?.ToList() ?? new List<WarningResult>();
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> de operación no exitosa,
        /// incluyendo uno o más <see cref="ErrorResult"/> asociados al intento de ejecución de
        /// una operación.
        /// </summary>
        /// <param name="result">Valor de retorno de la operación.</param>
        /// <param name="errors">Colección de mensajes de error.</param>
        protected OperationResult(TResult result, IEnumerable<ErrorResult> errors)
        {
            // A null or empty error sequence gives an empty list, and the result then reports
            // IsSuccess = true even though it came from an Error factory.
            Errors = errors?.ToList() ?? new List<ErrorResult>();
            Result = result;
            Warnings = new List<WarningResult>();
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> con un error de tipo excepción.
        /// </summary>
        /// <param name="exception">Excepción encontrada.</param>
        protected OperationResult(TResult result, Exception exception)
        {
            // Needs a non-null exception, since Message and HResult are read directly; HResult is
            // kept as the error code.
            Errors = new[] { new ErrorResult(exception.Message, exception.HResult, exception) }.ToList();
            Result = result;
            Warnings = new List<WarningResult>();
        }

        /// <summary>
        /// Crea una instancia de una operación exitosa, retorna <b>IsSuccess = true</b>
        /// </summary>
        /// <returns>Retorna una instancia de OperationResult.</returns>
        public static OperationResult<TResult> Success(TResult data, IEnumerable<WarningResult> warnings = null,
            bool traceWarnings = false)
        {
            // No agregar mediante yield return warnings y retornar directamente warnings.
            // El motivo de esto, es para no ejecutar dos veces el mismo código IEnumerable<T> 
            // si se ejecutan las warnings para mostrar en los log.
            if (warnings == null) return new OperationResult<TResult>(data, warnings);
            // Without tracing, the sequence is passed through untouched and is enumerated once, by
            // ToList in the constructor.
            if (!traceWarnings) return new OperationResult<TResult>(data, warnings);

            // Materialised once here so that the trace and the stored list come from the same
            // single enumeration.
            var traceWarning = warnings.ToList();
            // An empty list writes no trace entry at all, not a blank one.
            if (traceWarning.Count != 0)
                Trace.TraceWarning(traceWarning.AsStringBuilder().ToString());

            return new OperationResult<TResult>(data, traceWarning);
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> de operación no exitosa,
        /// incluyendo un error <see cref="ErrorResult"/> asociado.
        /// </summary>
        /// <param name="error">Mensaje de error.</param>
        public static OperationResult<TResult> Error(ErrorResult error, bool traceError = false)
        {
            // A null error leaves errors null, which the constructor turns into an empty list,
            // giving a successful result.
            var errors = error != null ? new[] { error }.ToList() : null;

            // With a null error this passes null to TraceError.
            if (traceError) Trace.TraceError(errors?.AsStringBuilder().ToString());

            return new OperationResult<TResult>(default(TResult), errors);
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> de operación no exitosa,
        /// incluyendo uno o más errores <see cref="ErrorResult"/> asociados.
        /// </summary>
        /// <param name="errors">Colección de mensajes de error.</param>
        public static OperationResult<TResult> Error(IEnumerable<ErrorResult> errors, bool traceErrors = false)
        {
            // Unlike the warnings overload, null errors are only accepted on this path; with
            // tracing on, ToList below needs a non-null sequence.
            if (!traceErrors) return new OperationResult<TResult>(default(TResult), errors);

            var traceError = errors.ToList();
            if (traceError.Count != 0)
                Trace.TraceError(traceError.AsStringBuilder().ToString());

            return new OperationResult<TResult>(default(TResult), traceError);
        }

        /// <summary>
        /// Crea una instancia de un <see cref="OperationResult{TResult}"/> de operación no exitosa,
        /// incluyendo un error <see cref="ErrorResult"/> asociados a una excepción.
        /// </summary>
        /// <param name="exception">Excepción a incluir.</param>
        public static OperationResult<TResult> Error(Exception exception, bool traceError = false)
        {
            var error = new OperationResult<TResult>(default(TResult), exception);

            // Traces the single error built from the exception; AsStringBuilder for errors is
            // defined elsewhere.
            if (traceError) Trace.TraceError(error.Errors.AsStringBuilder().ToString());

            return error;
        }

        /// <summary>
        /// Success is defined only by the absence of errors; warnings never affect it.
        /// </summary>
        public bool IsSuccess => Errors.IsNullOrEmpty();
        public List<ErrorResult> Errors { get; set; }
        public List<WarningResult> Warnings { get; set; }
        /// <summary>
        /// These read Errors and Warnings directly and assume the setters were never given null.
        /// </summary>
        public bool HasErrors => Errors.Count != 0;
        public bool HasExceptions => Errors.Exists(x => x.Exception != null);
        public bool HasWarnings => Warnings.Count != 0;

        public TResult Result { get; set; }
    }
}
