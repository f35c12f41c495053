/*
 * Static helpers for entry text changes: two strip characters outside an allowed set, and one
 * shortens text that is longer than a maximum length.
 */
using System;
using System.Text.RegularExpressions;
using WelsaLin.CrossCutting;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Collections.Generic;


namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public class BaseEntry : BaseControlWithParametersAndBindings
    {
        #region Public static methods

        public static void OnlyDate(Entry entry, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null) return;

            // Text made only of allowed characters is left alone; otherwise the rewrite, for
            // example "12a/05" to "12/05", raises TextChanged again with the cleaned text.
            if (!Regex.IsMatch(e.NewTextValue, @"^[0-9/ ]+$", RegexOptions.CultureInvariant))
                entry.Text = Regex.Replace(e.NewTextValue, @"[^0-9/ ]", string.Empty);
        }

        public static void OnlyAlphaNumeric(Entry entry, TextChangedEventArgs e)
        {
            if (e.NewTextValue == null) return;

            // \w accepts Unicode letters, digits and underscore, so accented letters pass.
            if (!Regex.IsMatch(e.NewTextValue, @"^[\w ,.'_-]+$", RegexOptions.CultureInvariant))
                entry.Text = Regex.Replace(e.NewTextValue, @"[^\w ,.'_-]", string.Empty);
        }

        /// <summary>
        /// Limits the size of the text field.
        /// </summary>
        /// <param name="entry">Entry.</param>
        /// <param name="maxLenght">Max lenght.</param>
        public static void LimitTextField(Entry entry, int maxLenght)
        {
            if (!string.IsNullOrWhiteSpace(entry.Text))
                if (entry.Text?.Length > maxLenght)
                {
                    var entryText = entry.Text;
                    // Removes one character per call, so with maxLenght 10 an 11-character text
                    // becomes 10 characters.
                    entryText = entryText.Remove(entryText.Length - 1);
                    entry.Text = entryText;
                }

        }

        #endregion
    }
}
