namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    /// <summary>
    /// Opciones de comportamiento de una operación en un <see cref="OperationResult{TResult}"/>
    /// </summary>
    public class OperationOptions
    {
        public OperationOptions()
        {
            OnlyDataIfSuccess = false;
        }

        /// <summary>
        /// Default means OnlyDataIfSuccess is false, which matches the constructor.
        /// </summary>
        public bool IsDefault => !OnlyDataIfSuccess;

        /// <summary>
        /// Omitir mensajes de error y advertencia, si la operación realizada ha sido exitosa.
        /// </summary>
        public bool OnlyDataIfSuccess { get; set; }

        public override string ToString()
        {
            return $"OnlyData = {OnlyDataIfSuccess}";
        }


        public static OperationOptions Default => new OperationOptions();

        /// <summary>
        /// A new instance on each access, so changing it cannot leak into other options.
        /// </summary>
        public static OperationOptions OnlyData => new OperationOptions
        { OnlyDataIfSuccess = true };
    }
}
