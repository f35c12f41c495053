using System.Collections.Generic;
using System.Text;

namespace WelsaLin.CrossCutting.ComponentModel
{
    public static class ErrorResultExtensions
    {
        /// <summary>
        /// Turns a list of <see cref="ErrorResult"/> into a <see cref="StringBuilder"/>, one line per error.
        /// </summary>
        /// <param name="errors">Errors to list.</param>
        /// <param name="includeErrorCode">Whether each line starts with the error code.</param>
        /// <returns>StringBuilder listing the errors.</returns>
        public static StringBuilder AsStringBuilder(this IEnumerable<ErrorResult> errors,
            bool includeErrorCode = false)
        {
            var sb = new StringBuilder();

            foreach (var result in errors)
            {
                sb.AppendLine(includeErrorCode
                    ? $"{result.Code}: {result.Message}"
                    : result.Message);
            }

            return sb;
        }
    }
}
