namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    /// <summary>
    /// Opciones de comportamiento de registro para un <see cref="OperationResult{TResult}"/>.
    /// </summary>
    public class LogOptions
    {
        public LogOptions()
        {
            // Tracing is on by default, so the plain constructor equals Default and IsDefault is
            // true.
            TraceErrors = true;
            IncludeAdditionalData = false;
        }

        /// <summary>
        /// True only for the constructor values: TraceErrors true and IncludeAdditionalData false.
        /// </summary>
        public bool IsDefault => TraceErrors && !IncludeAdditionalData;

        public override string ToString()
        {
            return $"TraceErrors = {TraceErrors}, IncludeAdditionalData = {IncludeAdditionalData}";
        }


        /// <summary>
        /// Each preset returns a new instance, so callers may change it without affecting other
        /// users.
        /// </summary>
        public static LogOptions Default => new LogOptions();

        public static LogOptions DefaultWithAdditionalData => new LogOptions
        { IncludeAdditionalData = true };

        public static LogOptions DefaultWithoutTraceErrors => new LogOptions
        { TraceErrors = false };

        /// <summary>
        /// Incluye el <see cref="ErrorResult.AdditionalData"/> en el log.
        /// </summary>
        public bool IncludeAdditionalData { get; set; }

        /// <summary>
        /// Indica si se debe realizar un log de errores.
        /// </summary>
        public bool TraceErrors { get; set; }
    }
}
