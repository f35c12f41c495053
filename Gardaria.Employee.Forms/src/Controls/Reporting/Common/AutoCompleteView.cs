using System;
using System.Collections.Generic;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    /// <summary>
    /// A report question answered by free text with suggestions taken from a fixed list of
    /// values.
    /// </summary>
    public static class AutoCompleteView
    {
        /// <summary>
        /// Builds the question: its title (marked when mandatory), the entry starting at
        /// <paramref name="defaultValue"/>, suggesting the <paramref name="values"/>, and, when
        /// <paramref name="maxLength"/> is above 0, cut to that length. Each change of the text
        /// goes to <paramref name="result"/> as (text, questionId).
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, string defaultValue, List<string> values, int maxLength = 0, bool hasHelp = false, string help = null)
        {
            var baseControl = new FieldControlBase(hasHelp, help);

            var title = new Label
            {
                Text = isMandatory ? FieldControlBase.MarkQuestionAsMandatory(question) : question,
                FontSize = 12,
                TextColor = Color.FromHex("#999999")
            };

            var entry = new AutoCompleteEntry
            {
                Suggestions = values ?? new List<string>(),
                MaxSuggestions = 7,
                Text = defaultValue
            };
            entry.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != nameof(AutoCompleteEntry.Text))
                {
                    return;
                }

                if (maxLength > 0 && entry.Text != null && entry.Text.Length > maxLength)
                {
                    entry.Text = entry.Text.Substring(0, maxLength);
                    return;
                }

                result?.Invoke(entry.Text, questionId);
            };

            baseControl.Container.Children.Add(title);
            baseControl.Container.Children.Add(entry);
            return baseControl;
        }
    }
}
