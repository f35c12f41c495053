/*
 * Shows a row of rounded, tappable text tiles, one per option, and reports the chosen options to a
 * callback together with the question id. The constructor stores the options, the starting
 * selection and the callback, then builds the tiles on the main thread about 100 ms later, so
 * Content stays null until then. Every tap and every SetValue edits the shared selectedValues list
 * and then repaints all tiles from it, so the list, not the tiles, holds the state. Single
 * selection replaces the list, multiple selection toggles entries in it, and a "bool" format turns
 * the answer into "True" or "False" depending on whether it is the first option.
 */
using MvvmCross.Forms.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector
{
    public class HorizontalList : ContentView, IReportControl
    {
		TypeOfSelection typeSelection;
		IEnumerable<string> optionsValues;
		IList<string> selectedValues;

		/// <summary>
		/// Receives the answer text first and the questionId second.
		/// </summary>
		Action<string, string> result;
        /// <summary>
        /// Only the exact text "bool" changes behaviour; any other value, including null, makes
        /// taps report the ";"-joined selection.
        /// </summary>
        private string format;

        private readonly System.String questionId;
        private readonly System.String defaultValue;

        /// <summary>
        /// Questions with this id get the yellow selected style and, when single-select, a tap
        /// handler that never deselects.
        /// </summary>
        private const string LineCheckRoleSelector = "077073b1-7d3c-4222-a9cd-efba9ab01548";

        public HorizontalList(string questionId, string defaultValue, IEnumerable<string> optionsValues, Action<string, string> result, TypeOfSelection typeSelection, string format, IEnumerable<string> defaultValues = null)
        {
            this.optionsValues = optionsValues;
            this.result = result;
            this.typeSelection = typeSelection;
            this.questionId = questionId;
            this.defaultValue = defaultValue;
            // The control gets its own list, so it can add to and clear the selection without
            // touching the caller's defaults. Preselected tiles not yet in it are appended while the
            // tiles are built.
            this.selectedValues = defaultValues?.ToList() ?? Enumerable.Empty<string>().ToList();
            this.format = format;

            // Content is null until this posted work runs, so a repaint before then, such as one
            // from SetValue, returns early. The selection it set still shows, because
            // CreateOptions paints from selectedValues when it builds the stack.
            Task.Run(async () =>
            {
                await Task.Delay(100);

                // This runs on a background thread
                Device.BeginInvokeOnMainThread(() =>
                {
                    var content = this.CreateOptions(optionsValues, typeSelection);
                    this.Content = content;
                    // This will run on the main thread
                });
            });
        }

        private StackLayout CreateOptions(IEnumerable<string> optionsValues, TypeOfSelection typeSelection)
        {
            var stack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            // The count is taken once, but ElementAt is then called for each index, which walks
            // the sequence again each time if it is not a list.
            var optionsCount = optionsValues.Count();

            for (int i = 0; i < optionsCount; i++)
            {
                stack.Children.Add(CreateOneOption(optionsValues.ElementAt(i), i == optionsCount - 1, typeSelection));
            }
            // Painting happens before the stack becomes Content, so entries from defaultValues
            // that match an option show as selected from the start, alongside any tile
            // CreateOneOption already marked.
            this.PaintIfRequiered(stack);
            return stack;
        }

        private View CreateOneOption(string item, bool lastElement, TypeOfSelection typeSelection)
        {
            var textValue = new Label
            {
                Text = item,
                TextColor = Color.FromHex("#999999"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.Transparent
            };

            // Android uses the platform Micro size and, further down, gets a shadow; other
            // platforms use a fixed size of 14.
            if (Device.RuntimePlatform.Equals("Android"))
            {
                textValue.FontSize = Device.GetNamedSize(NamedSize.Micro, textValue);
            }
            else
            {
                textValue.FontSize = 14;
            }

            var optionFrame = new Frame
            {
                OutlineColor = Color.FromHex("#dddddd"),
                CornerRadius = 10,
                Padding = new Thickness(5, 15, 5, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Content = textValue,
                HasShadow = false
            };

            // Both the parse success and the parsed value feed the "bool" default check below.
            Boolean parsedDefaultValue = Boolean.TryParse(this.defaultValue, out bool booleanValue);

            // & binds tighter than ||, so this reads as: item equals defaultValue, or ("bool"
            // format and whether item is the first option equals the parse success) and the parsed
            // value. Example: defaultValue "True" parses to true, so the first option is marked.
            // With "False" or unparsable text, only an option whose text equals defaultValue is
            // marked.
            if (item.Equals(this.defaultValue) || (this.format != null && this.format.Equals("bool") && item.Equals(this.optionsValues.FirstOrDefault()) == parsedDefaultValue) & booleanValue)
            {
                if (this.questionId.Equals(LineCheckRoleSelector))
                {
                    this.PaintAsSelectedLineCheckRoleSelector(optionFrame, textValue);
                }
                else
                {
                    this.PaintAsSelected(optionFrame, textValue);
                }

                // Avoids a duplicate entry when the same text already came in through
                // defaultValues.
                if (!this.selectedValues.Contains(item)) this.selectedValues.Add(item);
            }

            if (Device.RuntimePlatform.Equals("Android")) optionFrame.HasShadow = true;

            var tapGestureRecognizer = new TapGestureRecognizer();

            // Any type other than Single uses the multi handler.
            if (typeSelection == TypeOfSelection.Single)
            {
                // "LineCheck_Sector" shares the non-deselecting handler, but painting checks only
                // LineCheckRoleSelector, so its tiles keep the grey selected style.
                if (this.questionId.Equals(LineCheckRoleSelector) || this.questionId.Equals("LineCheck_Sector"))
                {
                    tapGestureRecognizer.Tapped += this.ClickedAsSingleRoleSelector;
                }
                else
                {
                    tapGestureRecognizer.Tapped += this.ClickedAsSingle;
                }
            }
            else
            {
                tapGestureRecognizer.Tapped += this.ClickedAsMulti;
            }

            optionFrame.GestureRecognizers.Add(tapGestureRecognizer);
            return optionFrame;
        }

        private void ClickedAsSingle(object obj, EventArgs e)
        {
            // The recognizer is attached to the Frame, so the sender is the tile and its Content
            // is the Label made in CreateOneOption.
            var label = (Label)((Frame)obj).Content;

            // Tapping the selected tile clears the selection and tapping another replaces it, so
            // at most one value remains.
            if (!this.selectedValues.Contains(label.Text))
            {
                this.selectedValues.Clear();
                this.selectedValues.Add(label.Text);
            }
            else
            {
                this.selectedValues.Clear();
            }

            this.PaintIfRequiered();

            if (this.format != null && this.format.Equals("bool"))
            {
                if (this.selectedValues.Any())
                {
                    // Example: with options "Yes" and "No", tapping "No" sends "False" and tapping
                    // "Yes" sends "True"; clearing the selection sends "".
                    this.result?.Invoke(label.Text.Equals(this.optionsValues.FirstOrDefault()).ToString(), this.questionId);
                }
                else
                {
                    this.result?.Invoke(string.Empty, this.questionId);
                }
            }
            else
            {
                // Sends the single selected text, or "" after a clear.
                this.result?.Invoke(string.Join(";", this.selectedValues), this.questionId);
            }
        }

        private void ClickedAsSingleRoleSelector(object obj, EventArgs e)
        {
            var label = (Label)((Frame)obj).Content;

            // Tapping the tile that is already selected does nothing: no repaint and no callback.
            if (!this.selectedValues.Contains(label.Text))
            {
                this.selectedValues.Clear();
                this.selectedValues.Add(label.Text);
                this.PaintIfRequiered();

                if (this.format != null && this.format.Equals("bool"))
                {
                    if (this.selectedValues.Any())
                    {
                        this.result?.Invoke(label.Text.Equals(this.optionsValues.FirstOrDefault()).ToString(), this.questionId);
                    }
                    else
                    {
                        this.result?.Invoke(string.Empty, this.questionId);
                    }
                }
                else
                {
                    this.result?.Invoke(string.Join(";", this.selectedValues), this.questionId);
                }
            }
        }

        private void ClickedAsMulti(object obj, EventArgs e)
        {
            var label = (Label)((Frame)obj).Content;

            // Toggles membership while the list keeps insertion order. Example: tapping "A" and
            // then "C" reports "A;C"; tapping "A" again reports "C".
            if (this.selectedValues.Contains(label.Text))
            {
                this.selectedValues.Remove(label.Text);
            }
            else
            {
                this.selectedValues.Add(label.Text);
            }

            this.PaintIfRequiered();

            this.result?.Invoke(string.Join(";", this.selectedValues), this.questionId);
        }

        private void PaintIfRequiered(StackLayout content = null)
        {
            // Falls back to the live Content, and returns while the deferred build has not yet set
            // it.
            if (content == null) content = (StackLayout)this.Content;
            if (content == null) return;
            Label textValue = null;
            // The cast to Frame holds because CreateOptions adds only tiles made by
            // CreateOneOption.
            foreach (Frame item in content.Children)
            {
                textValue = (Label)item.Content;
                if (this.selectedValues.Contains(textValue.Text))
                {
                    if (this.questionId.Equals(LineCheckRoleSelector))
                    {
                        this.PaintAsSelectedLineCheckRoleSelector(item, textValue);
                    }
                    else
                    {
                        this.PaintAsSelected(item, textValue);
                    }
                }
                else
                {
                    this.PaintAsUnSelected(item, textValue);
                }
            }
        }

        /// <summary>
        /// Restores the grey text and light outline a tile has when it is created, and sets an
        /// explicit white background.
        /// </summary>
        private void PaintAsUnSelected(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#999999");
            item.BackgroundColor = Color.White;
            item.OutlineColor = Color.FromHex("#dddddd");
        }
        private void PaintAsSelected(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#666666");
            item.BackgroundColor = Color.FromHex("#eeeeee");
            item.OutlineColor = Color.FromHex("#999999");
        }

        /// <summary>
        /// Yellow fill and outline, used only for the LineCheckRoleSelector question.
        /// </summary>
        private void PaintAsSelectedLineCheckRoleSelector(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#333333");
            item.BackgroundColor = Color.FromHex("#ffcc00");
            item.OutlineColor = Color.FromHex("#ffcc00");
        }

        /// <summary>
        /// This replaces the whole selection with one value, or with "" when rv is null. A "bool"
        /// answer of True or False selects the first or the second option, as the taps report it.
        /// It repaints the tiles but does not call the result callback.
        /// </summary>
        public void SetValue(ReportControlValue rv)
        {
            var value = string.Empty;

            if (rv != null)
            {
                value = rv.Value.ToString();
            }

            if (this.format != null && this.format.Equals("bool") && Boolean.TryParse(value, out bool booleanValue))
            {
                // With a single option, a false answer yields null, which is stored and matches no
                // tile.
                value = booleanValue ? this.optionsValues.FirstOrDefault() : this.optionsValues.ElementAtOrDefault(1);
            }

            this.selectedValues.Clear();
            // A value that matches no option, or "" when rv is null, is still stored, so the list
            // holds one entry even when no tile shows as selected.
            this.selectedValues.Add(value);

            this.PaintIfRequiered();
        }
    }
}
