/*
 * Parses a non-blank string into a DateTime with exact formats from AppResources. It uses either
 * the date and time patterns joined together, or the date pattern with the custom label pattern as
 * a fallback. Blank input throws ArgumentException, and the two methods run the same steps,
 * differing only in which flag value picks the joined pattern.
 */
using System;
using System.Globalization;
using Gardaria.Employee.Notify.Resources;

namespace Gardaria.Employee.Notify.MVVM.Converters
{
    public static class StringExtension
    {
        public static DateTime ParseToDateTime(this string dateAsString, CultureInfo cultrure = null, bool parseTime = false)
        {
            if (string.IsNullOrWhiteSpace(dateAsString))
                throw new ArgumentException("Pass a string to be parsed to datetime", nameof(dateAsString));

            // A null culture falls back to the current culture, which governs the
            // culture-sensitive parts of the patterns.
            if (cultrure == null)
                cultrure = CultureInfo.CurrentCulture;

            DateTime parsedDatetime;

            // The time pattern is appended to the date pattern as is, so the input must match both
            // joined with nothing added between them; this path has no fallback.
            if (parseTime)
                DateTime.TryParseExact(dateAsString, AppResources.DateTimeDefaultFormat + AppResources.TimeDefaultFormat, cultrure, DateTimeStyles.None, out parsedDatetime);
            else if (!DateTime.TryParseExact(dateAsString, AppResources.DateTimeDefaultFormat, cultrure, DateTimeStyles.None, out parsedDatetime))
                DateTime.TryParseExact(dateAsString, AppResources.DateTimeCustomLabelFormat, cultrure, DateTimeStyles.None, out parsedDatetime);

            // A failed parse leaves DateTime.MinValue in the out variable, so unmatched input
            // returns that value instead of throwing.
            return parsedDatetime;
        }

        /// <summary>
        /// Unlike ParseToDateTime, false for dateOnly requires date plus
        /// time, and true tries the date-only formats.
        /// </summary>
        public static DateTime ParseToDateTimeISO(this string dateAsString, CultureInfo cultrure = null, bool dateOnly = false)
        {
            if (string.IsNullOrWhiteSpace(dateAsString))
                throw new ArgumentException("Pass a string to be parsed to datetime", nameof(dateAsString));

            if (cultrure == null)
                cultrure = CultureInfo.CurrentCulture;

            DateTime parsedDatetime;

            if (!dateOnly)
                DateTime.TryParseExact(dateAsString, AppResources.DateTimeDefaultFormat + AppResources.TimeDefaultFormat, cultrure, DateTimeStyles.None, out parsedDatetime);
            else if (!DateTime.TryParseExact(dateAsString, AppResources.DateTimeDefaultFormat, cultrure, DateTimeStyles.None, out parsedDatetime))
                DateTime.TryParseExact(dateAsString, AppResources.DateTimeCustomLabelFormat, cultrure, DateTimeStyles.None, out parsedDatetime);

            return parsedDatetime;
        }
    }
}
