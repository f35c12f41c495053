/*
 * Groups logging and operation options into one object, with presets that each change a single
 * setting from the defaults.
 */
namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public class ResultOptions
    {
        public ResultOptions()
        {
            // Each preset getter builds a fresh instance, so these option objects are not shared
            // with other ResultOptions.
            Log = LogOptions.Default;
            Operation = OperationOptions.Default;
        }

        /// <summary>
        /// True only when errors are traced, additional data is excluded and data is not restricted
        /// to success.
        /// </summary>
        public bool IsDefault => Log.IsDefault && Operation.IsDefault;

        public override string ToString()
        {
            // Reports only whether anything differs from the defaults, not which setting changed.
            if (IsDefault)
                return "Default";

            return "Modified";
        }


        public static ResultOptions Default => new ResultOptions();

        public static ResultOptions DefaultWithAdditionalData => new ResultOptions
        { Log = LogOptions.DefaultWithAdditionalData };

        public static ResultOptions DefaultWithoutTraceErrors => new ResultOptions
        { Log = LogOptions.DefaultWithoutTraceErrors };

        public static ResultOptions DefaultWithOnlyDataIfSuccess => new ResultOptions
        { Operation = OperationOptions.OnlyData };

        /// <summary>
        /// Opciones relacionas a la escritura de registros.
        /// </summary>
        public LogOptions Log { get; set; }

        /// <summary>
        /// Opciones relacionadas a la operación realizada.
        /// </summary>
        public OperationOptions Operation { get; set; }
    }
}
