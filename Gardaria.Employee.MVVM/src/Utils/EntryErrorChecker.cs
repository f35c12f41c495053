/*
 * Validates text entries by entry type, returning true when the entry has an error. Only string
 * values are examined: a non-string value counts as empty and, for date and numeric types, as an
 * error. Dates must be in exact dd/MM/yyyy form within optional inclusive bounds. Numbers must
 * match a pattern of digits with optional comma or dot groups.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.MVVM.Utils
{
    public static class EntryErrorChecker
    {
        private const string DateFormat = "dd/MM/yyyy";

        public static bool CheckForEmpty<T>(ref T value)
        {
            return string.IsNullOrWhiteSpace(value as string);
        }

        public static bool CheckForError<T>(EntryType entryType, ref T value)
        {
            // Starts as an error, so any entry type not handled below is reported as one.
            var hasError = true;

            if (entryType == EntryType.Unused)
            {
                hasError = false;
            }

            if (entryType == EntryType.Date && value is string)
            {
                // Dates from three months before today through today pass. Both ends are inclusive
                // because parsed dates and Today both fall at midnight.
                var initialDate = DateTime.Today.AddMonths(-3);
                hasError = !ValidateDate(value as string, initialDate, DateTime.Today);
            }

            // A null value here is reported as an error.
            if (entryType == EntryType.Numeric && value is string)
            {
                hasError = !ValidateNumeric(value as string);
            }

            return hasError;
        }

        public static bool ValidateDate(string value, DateTime? initialDate = null, DateTime? finalDate = null)
        {
            // Exact invariant-culture parsing means a day or month without its leading zero fails.
            var result = DateTime.TryParseExact(value, EntryErrorChecker.DateFormat, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date);

            if (result)
            {
                if (initialDate != null || finalDate != null)
                {
                    if (initialDate != null && finalDate == null)
                    {
                        return date >= initialDate;
                    }
                    else if (initialDate == null && finalDate != null)
                    {
                        return date <= finalDate;
                    }
                    else if (initialDate != null && finalDate != null)
                    {
                        if (initialDate <= date)
                        {
                            return date <= finalDate;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }

            return result;
        }
        public static bool ValidateNumeric(string value)
        {
            // For example "1234", "12,5" and "1.234,56" match, while a leading sign or an empty
            // string does not.
            return Regex.IsMatch(value, @"^[0-9]\d{0,2}(\d{3})*((([,]\d+)*([.]\d+)?)|(([.]\d+)*([,]\d+)?))$");
        }
    }
}
