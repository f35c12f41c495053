/*
 * Shows a vertical list of Selector rows, built either from plain strings or from
 * PopUpRadioValues, and reports the user's choice through the result callback. Each constructor
 * stores its inputs, then builds the rows later on the main thread, so Content stays empty until
 * that runs. Taps go to Check_Clicked or Radio_Check_Clicked, which update the shared
 * selectedValues list, repaint the rows when the selection is replaced, and call result with a
 * value string and an id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector.Cell;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector
{
    public class VerticalList : ContentView
    {
        IEnumerable<string> optionsValues;
        IEnumerable<PopUpRadioValues> radioValues;
        Action<string, string> result;
        readonly TypeOfSelection typeSelection;
        readonly string questionId;
        readonly string format;
        readonly bool isSelected;
        /// <summary>
        /// Holds the selected option texts shared by both click handlers and RepaintElements; each
        /// constructor replaces it with a copy of defaultValues, or an empty list.
        /// </summary>
        IList<string> selectedValues = new List<string>();
        /// <summary>
        /// Filled while the rows are built, so RepaintElements only reaches rows that already
        /// exist.
        /// </summary>
        IList<Selector> options = new List<Selector>();

        public VerticalList(string questionId, IEnumerable<string> optionsValues, Action<string, string> result,
            TypeOfSelection typeSelection, string format,
            IEnumerable<string> defaultValues = null, bool IsSelected = false)
        {
            this.optionsValues = optionsValues;
            this.result = result;
            this.selectedValues = defaultValues?.ToList() ?? new List<string>();
            this.typeSelection = typeSelection;
            this.questionId = questionId;
            this.format = format;
            this.isSelected = IsSelected;
            // The rows are built after the constructor returns: a background task waits briefly,
            // then sets Content on the UI thread.
            Task.Run(async () =>
            {
                await Task.Delay(1);

                Device.BeginInvokeOnMainThread(() =>
                {
                    StackLayout layout = CreateOptions(this.optionsValues);
                    Content = layout;
                });
            });
        }

        public VerticalList(string questionId, IEnumerable<PopUpRadioValues> radioValues, Action<string, string> result,
            TypeOfSelection typeSelection, string format,
            IEnumerable<string> defaultValues = null)
        {
            this.questionId = questionId;
            this.radioValues = radioValues;
            this.result = result;
            this.selectedValues = defaultValues?.ToList() ?? new List<string>();
            this.typeSelection = typeSelection;
            this.format = format;
            Task.Run(async () =>
            {
                await Task.Delay(1);

                Device.BeginInvokeOnMainThread(() =>
                {
                    StackLayout layout = CreateRadioOptions(this.radioValues);
                    Content = layout;
                });
            });
        }

        StackLayout CreateOptions(IEnumerable<string> optionsValues)
        {
            StackLayout layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(7, 0)
            };

            foreach (var item in optionsValues)
            {
                Selector selector = CreateOneOption(item);
                layout.Children.Add(selector);
                options.Add(selector);
            }

            return layout;
        }

        StackLayout CreateRadioOptions(IEnumerable<PopUpRadioValues> optionsValues)
        {
            StackLayout layout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(7, 0)
            };

            foreach (var item in optionsValues)
            {
                // Each pre-checked item fires the callback before its row is added, sending the
                // joined defaults and the item's Id; defaults ["A","B"] with a checked item "q1"
                // give ("A;B", "q1").
                if (item.IsChecked)
                    result?.Invoke(string.Join(";", selectedValues), item.Id);
                Selector selector = CreateOneRadioOption(item);
                layout.Children.Add(selector);
                options.Add(selector);
            }

            return layout;
        }

        /// <summary>
        /// Every plain row starts with the same isSelected flag, whatever defaultValues holds.
        /// </summary>
        Selector CreateOneOption(string item)
            => new Selector(Check_Clicked, item, isSelected, typeSelection);

        Selector CreateOneRadioOption(PopUpRadioValues item)
            => new Selector(Radio_Check_Clicked, item, item.IsChecked, typeSelection);

        void Check_Clicked(object sender, EventArgs e)
        {
            // The sender must be the tapped row's StackLayout, and its option text is read from
            // the label named "OptionValue".
            var text = ((StackLayout)sender).FindByName<Label>("OptionValue").Text;
            // A numeric questionId or a "bool" format sends "True" or "False" instead of the
            // joined list; for questionId "12", selecting an option sends ("True", "12").
            var calculateByOnlyOnQuestion = int.TryParse(this.questionId, out int x) || format.Equals("bool");
            // Tapping an option that is already selected deselects it, in both Multi and single
            // mode.
            if (selectedValues.Contains(text))
            {
                selectedValues.Remove(text);
                if (calculateByOnlyOnQuestion)
                    result?.Invoke(false.ToString(), questionId);
                else
                    result?.Invoke(string.Join(";", selectedValues), questionId);
            }
            else if (typeSelection == TypeOfSelection.Multi)
            {
                // Multi mode adds to the selection without clearing it, and no repaint is needed
                // because only the tapped row changes.
                selectedValues.Add(text);
                if (calculateByOnlyOnQuestion)
                    result?.Invoke(true.ToString(), questionId);
                else
                    result?.Invoke(string.Join(";", selectedValues), questionId);
            }
            else
            {
                // Single mode replaces the selection, so with ["A"] selected, tapping "B" leaves
                // ["B"] and sends "B"; the repaint clears the old row's look.
                selectedValues.Clear();
                selectedValues.Add(text);
                RepaintElements();
                if (calculateByOnlyOnQuestion)
                    result?.Invoke(true.ToString(), questionId);
                else
                    result?.Invoke(string.Join(";", selectedValues), questionId);
            }
        }

        /// <summary>
        /// Works like Check_Clicked without the true/false mode, and reports the clicked radio
        /// item's Id instead of questionId; deselecting the only option sends an empty string.
        /// </summary>
        void Radio_Check_Clicked(object sender, EventArgs e, PopUpRadioValues radioElementClicked)
        {
            var text = ((StackLayout)sender).FindByName<Label>("OptionValue").Text;
            if (selectedValues.Contains(text))
            {
                selectedValues.Remove(text);
                result?.Invoke(string.Join(";", selectedValues), radioElementClicked.Id);
            }
            else
            {
                selectedValues.Clear();
                selectedValues.Add(text);
                RepaintElements();
                result?.Invoke(string.Join(";", selectedValues), radioElementClicked.Id);
            }
        }

        /// <summary>
        /// Paints each row by whether its Text is in selectedValues, so the rows on screen match
        /// the selection after it has been replaced.
        /// </summary>
        void RepaintElements()
        {
            foreach (var item in options)
                item.PaintIfRequiered(selectedValues.Contains(item.Text));
        }
    }
}
