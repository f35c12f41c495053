namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public class WarningResult
    {
        /// <summary>
        /// Crea una instancia de un mensaje de advertencia.
        /// </summary>
        /// <param name="code">Código de advertencia.</param>
        /// <param name="message">Mensaje de advertencia.</param>
        /// <param name="data">Información adicional de advertencia.</param>
        public WarningResult(int code, string message, object data = null)
        {
            Code = code;
            AdditionalData = data;
            // A null message is stored as empty, so formatting never receives a null Message; the
            // setter, though, can still assign null.
            Message = message ?? string.Empty;
        }

        public int Code { get; set; }
        public string Message { get; set; }
        public object AdditionalData { get; set; }
    }
}
