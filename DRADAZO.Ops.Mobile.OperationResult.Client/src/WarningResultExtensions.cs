using System.Collections.Generic;
using System.Text;

namespace DRADAZO.Ops.Mobile.OperationResult.Client
{
    public static class WarningResultExtensions
    {
        /// <summary>
        /// Convierte una lista de <see cref="WarningResult"/>, en una variable <see cref="StringBuilder"/>.
        /// </summary>
        /// <param name="warnings">Advertencias a procesar.</param>
        /// <param name="includeWarningCode">Si se debe incluir el Código de Advertencia en el resultado final.</param>
        /// <returns>StringBuilder que lista las advertencias.</returns>
        public static StringBuilder AsStringBuilder(this IEnumerable<WarningResult> warnings,
            bool includeWarningCode = false)
        {
            var sb = new StringBuilder();

            // Throws when warnings is null; each entry is one line, with the message alone unless
            // codes are requested.
            foreach (var result in warnings)
            {
                // Example: code 3 and message "low" with includeWarningCode give "3: low".
                sb.AppendLine(includeWarningCode
                    ? $"{result.Code}: {result.Message}"
                    : result.Message);
            }

            return sb;
        }
    }
}
