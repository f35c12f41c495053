/*
 * Turns a list of option sections into a dialog and collects the user's answer as one string. Each
 * field built by BuildField adds a closure to _answers that reads its control when asked. Answer
 * is therefore computed on demand, in field order, and skips fields that yield null or empty. The
 * OK command reads the answer, then closes the popup, then passes the answer on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Modals.Dialogs.QuestionDialogs.Base;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Resources;
using MvvmCross.Commands;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Modals.Dialogs.Alerts.Base
{
    /// <summary>
    /// A dialog built from option sections (a search box, check boxes, radio choices, dates).
    /// OK closes it and gives the affirmative action the answer: the parts of the fields that
    /// hold a value, joined by ";" — a text or a date as "&lt;field id&gt;_&lt;value&gt;", a
    /// checked box as its id, a radio choice as the chosen value's id. Cancel closes it and runs
    /// the negative action.
    /// </summary>
    public class DynamicDialog : BaseQuestionDialog
    {
        public const string PartSeparator = ";";
        public const string ValueSeparator = "_";

        /// <summary>
        /// Holds one getter per answer-giving field, in the order the fields were built. Unknown
        /// field types add none.
        /// </summary>
        private readonly List<Func<string>> _answers = new List<Func<string>>();

        public DynamicDialog(string title, IEnumerable<PopUpSections> sections, Action<string> affirmativeAction, Action<object, EventArgs> negativeAction = null, string cancelButton = null, string okButton = null)
        {
            Header = new Label
            {
                Text = title,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                TextColor = Color.FromHex("#333333")
            };

            var body = new StackLayout { Spacing = 12 };
            // A null section list or null field list is treated as empty; with no fields at all
            // the dialog shows just the title and buttons.
            foreach (var section in sections ?? Enumerable.Empty<PopUpSections>())
            {
                if (!string.IsNullOrEmpty(section.SectionName))
                {
                    body.Children.Add(new Label { Text = section.SectionName, FontAttributes = FontAttributes.Bold, TextColor = Color.FromHex("#4D4D4D") });
                }

                foreach (var field in section.Fields ?? Enumerable.Empty<IPopUpFields>())
                {
                    body.Children.Add(BuildField(field));
                }
            }

            Body = body;
            ButtonLeftText = cancelButton ?? AppResources.Dialog_CancelButton;
            ButtonRightText = okButton ?? AppResources.Dialog_AcceptButton;
            ButtonLeftCommand = new MvxAsyncCommand(async () =>
            {
                await PopupNavigation.Instance.PopAsync();
                negativeAction?.Invoke(this, EventArgs.Empty);
            });
            ButtonRightCommand = new MvxAsyncCommand(async () =>
            {
                // Taken before PopAsync, so the value handed on is what the controls held when OK
                // was tapped.
                var answer = Answer;
                await PopupNavigation.Instance.PopAsync();
                affirmativeAction?.Invoke(answer);
            });
        }

        /// <summary>
        /// The answer as it stands.
        /// </summary>
        public string Answer => string.Join(PartSeparator, _answers.Select(a => a()).Where(a => !string.IsNullOrEmpty(a)));

        private View BuildField(IPopUpFields field)
        {
            switch (field)
            {
                case PopUpTextFields text:
                    // The entry is built even when IsVisible is false, and its prefilled
                    // TextToSearch still counts toward the answer.
                    var entry = new Entry { Placeholder = text.TextToShow, Text = text.TextToSearch, IsVisible = text.IsVisible };
                    // Blank or whitespace text gives no part; otherwise the text is trimmed.
                    // Example: a field with id q and text "  abc " yields "q_abc", and with a
                    // checked box c1 after it the answer is "q_abc;c1".
                    _answers.Add(() => string.IsNullOrWhiteSpace(entry.Text) ? null : $"{text.Id}{ValueSeparator}{entry.Text.Trim()}");
                    return entry;

                case PopUpCheckFields check:
                    var checkBox = new CheckBox { IsChecked = check.IsChecked };
                    _answers.Add(() => checkBox.IsChecked ? check.Id : null);
                    return Row(checkBox, check.TextToShow);

                case PopUpRadioFields radio:
                    // A fresh Guid is appended to the group name, so two radio fields with the
                    // same Id, or two open dialogs, never share one button group.
                    var group = $"{radio.Id}{Guid.NewGuid():N}";
                    var choices = new StackLayout { Spacing = 4 };
                    var buttons = new List<(RadioButton Button, PopUpRadioValues Value)>();
                    // Hidden values get no button, so they can never be the answer. A null Values
                    // list gives an empty choice.
                    foreach (var value in (radio.Values ?? Enumerable.Empty<PopUpRadioValues>()).Where(v => v.IsVisible))
                    {
                        var button = new RadioButton { Content = value.TextToShow, GroupName = group, IsChecked = value.IsChecked };
                        buttons.Add((button, value));
                        choices.Children.Add(button);
                    }

                    // When nothing is checked, FirstOrDefault yields the default tuple, whose
                    // Value is null, so the field gives no part. Otherwise the first checked
                    // button in list order wins.
                    _answers.Add(() => buttons.FirstOrDefault(b => b.Button.IsChecked).Value?.Id);
                    return new StackLayout { Spacing = 4, Children = { new Label { Text = radio.TextToShow }, choices } };

                case PopUpDateFields date:
                    var picker = new DatePicker();
                    var dateChecked = new CheckBox { IsChecked = date.IsChecked };
                    // The date counts only while its check box is ticked, and it is written in the
                    // yyyy-MM-dd format from the picker's current Date.
                    _answers.Add(() => dateChecked.IsChecked ? $"{date.Id}{ValueSeparator}{picker.Date:yyyy-MM-dd}" : null);
                    return new StackLayout { Spacing = 4, Children = { Row(dateChecked, date.TextToShow), picker } };

                default:
                    // An unknown field is shown as its ToString text and adds no getter, so it
                    // never contributes to the answer. A null field shows an empty label.
                    return new Label { Text = field?.ToString() };
            }
        }

        private static View Row(View control, string text)
        {
            return new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 8,
                Children = { control, new Label { Text = text, VerticalTextAlignment = TextAlignment.Center } }
            };
        }
    }
}
