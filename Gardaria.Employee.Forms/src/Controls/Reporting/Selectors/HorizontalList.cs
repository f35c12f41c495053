/*
 * Shows a report question as a horizontal row of tappable option tiles and sends the chosen answer
 * back through a callback. The constructor stores the options, the preselected values and the
 * callback, then builds the tiles on the main thread after a short delay. Each tile is a Frame
 * wrapping a Label. A tap updates the shared selectedValues list, repaints every tile from that
 * list, and invokes the callback with the answer and the question id. With format "bool", an
 * answer of "True" stands for the first option and "False" for any other, and SetValue maps them
 * back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors
{
    public class HorizontalList : ContentView, IReportControl
    {
        /// <summary>
        /// Decides which tap handler each tile gets: single-choice, single-choice for the two
        /// role/sector ids, or multi-choice.
        /// </summary>
        private TypeOfSelection typeSelection;
        private IEnumerable<string> optionsValues;

        /// <summary>
        /// Current selection, kept as option texts and shared by all handlers and painters. Tiles
        /// are matched by label text, so two options with the same text are selected and unselected
        /// together.
        /// </summary>
        private IList<string> selectedValues;

        /// <summary>
        /// Receives the answer string first and the question id second; every call site null-checks
        /// it.
        /// </summary>
        private Action<string, string> result;

        /// <summary>
        /// Only the exact value "bool" changes behaviour: answers are reported as "True"/"False"
        /// instead of the option text.
        /// </summary>
        private string format;
        private readonly string questionId;
        private readonly string defaultValue;

        public HorizontalList(string questionId, string defaultValue, IEnumerable<string> optionsValues, Action<string, string> result, TypeOfSelection typeSelection, string format, IEnumerable<string> defaultValues = null)
        {
            this.optionsValues = optionsValues;
            this.result = result;
            this.typeSelection = typeSelection;
            this.questionId = questionId;
            this.defaultValue = defaultValue;
            // ToList gives the control its own list, which the tap handlers then add to and remove
            // from.
            this.selectedValues = defaultValues != null ? defaultValues.ToList() : new List<string>();
            this.format = format;

            // Content stays null until this delayed build runs, and PaintIfRequiered returns early
            // while it is null, so calls made before then only change selectedValues.
            Task.Run(async () =>
            {
                //Stack layout needs to wait the transition of dialog disappear. Isn't an elegant way but this is more harmless.
                await Task.Delay(100);
                // Content must be assigned on the UI thread, but this lambda runs on a thread-pool
                // thread after the delay.
                Device.BeginInvokeOnMainThread(() =>
                {
                    var content = CreateOptions(this.optionsValues, typeSelection);
                    Content = content;
                });
            });

        }

        private StackLayout CreateOptions(IEnumerable<string> optionsValues, TypeOfSelection typeSelection)
        {
            StackLayout content = new StackLayout()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Orientation = StackOrientation.Horizontal
            };

            // Count and ElementAt each walk the sequence; a plain IEnumerable is walked once per
            // option.
            var count = optionsValues.Count();
            for (int i = 0; i < count; i++)
            {
                content.Children.Add(CreateOneOption(optionsValues.ElementAt(i), i == count - 1, typeSelection));
            }
            return content;
        }

        private const string LineCheckRoleSelector = "077073b1-7d3c-4222-a9cd-efba9ab01548";
        private const string LineCheckSectorSelector = "077073b1-7d3c-4722-a9cd-efba9ab01548";
        /// <summary>
        /// Builds one tile, paints it as selected when it matches the default, and attaches the tap
        /// handler for the selection type.
        /// </summary>
        private View CreateOneOption(string item, bool lastElement, TypeOfSelection typeSelection)
        {
            Label textValue = new Label()
            {
                Text = item,
                TextColor = Color.FromHex("#666666"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                BackgroundColor = Color.Transparent,
                FontAttributes = FontAttributes.None
            };

            if (Device.RuntimePlatform.Equals("Android"))
            {
                textValue.FontSize = Device.GetNamedSize(NamedSize.Micro, textValue);
            }
            else
            {
                textValue.FontSize = 14;
            }

            Frame optionFrame = new Frame()
            {
                BorderColor = Color.FromHex("#f4f4f4"),
                BackgroundColor = Color.FromHex("#f4f4f4"),
                CornerRadius = 10.0f,
                Padding = new Thickness(5, 15, 5, 15),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Content = textValue,
                HasShadow = false
            };

            // When defaultValue is not "True"/"False" (for example null or "yes"), TryParse leaves
            // the flag false.
            bool.TryParse(defaultValue, out var defaultParsedBoolValue);

            // Example with options ["Yes","No"], format "bool" and defaultValue "True": for "Yes",
            // (true == true) && true selects it; for "No", (false == true) fails. With "False" the
            // second clause is always false, so only a tile whose text is literally "False" starts
            // selected.
            if (item.Equals(defaultValue)
                || (format != null && format.Equals("bool") && item.Equals(optionsValues.FirstOrDefault()) == defaultParsedBoolValue && defaultParsedBoolValue))
            {
                // Only the LineCheckRoleSelector question uses the yellow selected style; the
                // sector id uses the normal style.
                if (questionId.Equals(LineCheckRoleSelector))
                {
                    PaintAsSelectedLineCheckRoleSelector(optionFrame, textValue);
                } else
                {
                    PaintAsSelected(optionFrame, textValue);
                }
                
                // Adding the preselected item here makes the first tap toggle from this starting
                // state.
                selectedValues.Add(item);
            }

            //Bullshit of android. Elevation is not working when "false";
            if (Device.RuntimePlatform.Equals("Android")) optionFrame.HasShadow = true;

            var clic = new TapGestureRecognizer();

            if (typeSelection == TypeOfSelection.Single)
            {
                // Both ids use the handler that ignores taps on the already selected tile, so the
                // user cannot clear the answer by tapping.
                if (questionId.Equals(LineCheckRoleSelector)
                    || questionId.Equals(LineCheckSectorSelector))
                {
                    clic.Tapped += ClickedAsSingleRoleSelector;
                }
                else
                {
                    clic.Tapped += ClickedAsSingle;
                }
            }
            else
            {
                clic.Tapped += ClickedAsMulti;
            }

            optionFrame.GestureRecognizers.Add(clic);

            return optionFrame;
        }

        /// <summary>
        /// Tapping an unselected tile replaces the selection; tapping the selected tile clears it.
        /// In "bool" format the answer is "True" if the tapped text equals the first option,
        /// otherwise "False", and an empty string when cleared.
        /// </summary>
        private void ClickedAsSingle(object obj, EventArgs e)
        {
            // The Tapped sender is the Frame the recognizer was added to, and its Content is the
            // Label set in CreateOneOption.
            var sender = (Label)((Frame)obj).Content;

            if (!selectedValues.Contains(sender.Text))
            {
                selectedValues.Clear();
                selectedValues.Add(sender.Text);
            }
            else
            {
                selectedValues.Clear();
            }

            PaintIfRequiered();

            if (format != null && format.Equals("bool"))
            {
                if (selectedValues.Any())
                {
                    result?.Invoke(sender.Text.Equals(optionsValues.FirstOrDefault()).ToString(), questionId);
                }
                else
                {
                    result?.Invoke(string.Empty, questionId);
                }                
            }
            else
            {
                // Single selection holds at most one value, so the join yields that text or an
                // empty string.
                result?.Invoke(string.Join(";", selectedValues), questionId);
            }
        }

        /// <summary>
        /// Unlike ClickedAsSingle, a tap on the selected tile neither repaints nor calls back, so a
        /// selection once made stays set.
        /// </summary>
        private void ClickedAsSingleRoleSelector(object obj, EventArgs e)
        {
            var sender = (Label)((Frame)obj).Content;

            if (!selectedValues.Contains(sender.Text))
            {
                selectedValues.Clear();
                selectedValues.Add(sender.Text);

                PaintIfRequiered();

                if (format != null && format.Equals("bool"))
                {
                    if (selectedValues.Any())
                    {
                        result?.Invoke(sender.Text.Equals(optionsValues.FirstOrDefault()).ToString(), questionId);
                    }
                    else
                    {
                        result?.Invoke(string.Empty, questionId);
                    }
                }
                else
                {
                    result?.Invoke(string.Join(";", selectedValues), questionId);
                }
            }

            
        }

        /// <summary>
        /// Toggles the tapped option. The answer keeps tap order: tapping A, then B, then A again
        /// reports "B"; tapping B then A reports "B;A".
        /// </summary>
        private void ClickedAsMulti(object obj, EventArgs e)
        {
            var sender = (Label)((Frame)obj).Content;

            if (selectedValues.Contains(sender.Text))
            {
                selectedValues.Remove(sender.Text);
            }
            else
            {
                selectedValues.Add(sender.Text);
            }            

            PaintIfRequiered();
            result?.Invoke(string.Join(";", selectedValues), questionId);
        }

        /// <summary>
        /// Repaints every tile from selectedValues. The optional layout lets a caller repaint a
        /// given StackLayout; without one it uses the built Content.
        /// </summary>
        private void PaintIfRequiered(StackLayout content = null)
        {
            if (Content == null) return;

            if (content == null) content = (StackLayout)Content;


            Label textValue = null;

            // The foreach casts each child to Frame, which holds because CreateOptions adds only
            // Frames.
            foreach (Frame item in content.Children)
            {
                textValue = (Label)((Frame)item).Content;

                if (selectedValues.Contains(textValue.Text))
                {
                    if (questionId.Equals(LineCheckRoleSelector))
                    {
                        PaintAsSelectedLineCheckRoleSelector(item, textValue);
                    }
                    else
                    {
                        PaintAsSelected(item, textValue);
                    }                    
                }
                else
                {
                    // Restores the look each tile is given when it is created.
                    PaintAsUnSelected(item, textValue);
                }
            }
        }

        private void PaintAsUnSelected(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#666666");
            item.BackgroundColor = Color.FromHex("#f4f4f4");
            item.BorderColor = Color.FromHex("#f4f4f4");
            textValue.FontAttributes = FontAttributes.None;
        }

        private void PaintAsSelected(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#ffffff");
            textValue.FontAttributes = FontAttributes.Bold;
            item.BackgroundColor = Color.FromHex("#666666");
            item.BorderColor = Color.FromHex("#666666");
        }

        /// <summary>
        /// Leaves FontAttributes untouched, so this style keeps the non-bold text set at creation.
        /// </summary>
        private void PaintAsSelectedLineCheckRoleSelector(Frame item, Label textValue)
        {
            textValue.TextColor = Color.FromHex("#333333");
            item.BackgroundColor = Color.FromHex("#ffcc00");
            item.BorderColor = Color.FromHex("#ffcc00");
        }

        /// <summary>
        /// Replaces the selection with one value and repaints, without invoking the callback. A
        /// null rv gives an empty string that matches no tile, so every tile paints unselected.
        /// </summary>
        public void SetValue(ReportControlValue rv)
        {
            var output = string.Empty;
            if (rv != null)
            {
                output = rv.Value.ToString();
            }

            // A "bool" answer of True or False stands for the first or the second option, as the
            // taps report it.
            if (format != null && format.Equals("bool") && bool.TryParse(output, out var parsedBoolValue))
            {
                // Example with options ["Yes","No"]: "True" gives "Yes" and "False" gives "No".
                // With a single option, "False" gives null.
                output = parsedBoolValue ? optionsValues.FirstOrDefault() : optionsValues.ElementAtOrDefault(1);
            }

            // Single replacement applies whatever the selection type, so a multi-choice control is
            // left with just this one value.
            selectedValues.Clear();
            selectedValues.Add(output);

            PaintIfRequiered();
        }
    }
}
