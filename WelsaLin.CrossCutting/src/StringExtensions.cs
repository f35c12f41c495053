using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WelsaLin.CrossCutting
{
    public static class StringExtensions
    {
        /// <summary>
        /// Removes diacritics ("Cádiz" gives "Cadiz", "ñ" gives "n"); null gives null.
        /// </summary>
        public static string RemoveAccents(this string value)
        {
            if (value == null)
                return null;

            var letters = value.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
                .ToArray();

            return new string(letters).Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Splits a PascalCase word with spaces: "ObserverInstructor" gives "Observer Instructor"
        /// and "UnderSVInstructor" gives "Under SV Instructor" (a run of capitals stays together).
        /// </summary>
        public static string WhiteSpaceBeforeCapitalLetters(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            return Regex.Replace(value, "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
        }

        /// <summary>
        /// Upper-cases the first character and leaves the rest as it is ("enero" gives "Enero").
        /// </summary>
        public static string FirstLetterToUpper(this string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            return char.ToUpper(value[0], CultureInfo.CurrentCulture) + value.Substring(1);
        }
    }
}
