/*
 * Builds a vertical list of Selector cells for one reporting question, either from plain option
 * strings or from radio value models, and reports each selection change through a callback that
 * takes a value string and an id. Both constructors only store their arguments and defer building
 * the layout to a task that waits briefly and then sets Content on the main thread. Click handlers
 * update the shared selectedValues list. In single selection they clear it first and repaint every
 * Selector in options. The callback receives either "True"/"False" or the selected texts joined
 * with semicolons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Cell;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors
{
    public class VerticalList: ContentView
    {
        IEnumerable<string> optionsValues;
        private IEnumerable<Gardaria.Employee.MVVM.Models.PopUpRadioValues> radioValues;
        readonly Action<string, string> result;
        /// <summary>
        /// Holds option texts as read from each cell's label and is matched by text, so two options
        /// with the same text count as one.
        /// </summary>
        IList<string> selectedValues = new List<string>(); 
        /// <summary>
        /// Every Selector created by either builder is kept here so RepaintElements can update them
        /// all after a single selection.
        /// </summary>
        IList<Selector> options = new List<Selector>();
        readonly TypeOfSelection typeSelection;
        readonly string questionId;
        readonly string format;
        /// <summary>
        /// Used as the initial state for every string option alike; it is not checked against
        /// defaultValues.
        /// </summary>
        readonly bool isSelected;

        public VerticalList(string questionId, IEnumerable<string> optionsValues, Action<string, string> result, TypeOfSelection typeSelection, string format, IEnumerable<string> defaultValues = null, bool IsSelected=false)
        {
            this.optionsValues = optionsValues;
            this.result = result;
            this.selectedValues = defaultValues != null ? defaultValues.ToList() : new List<string>();
            this.typeSelection = typeSelection;
            this.questionId = questionId;
            this.format = format;
            this.isSelected = IsSelected;
            // Content stays unset until the main-thread callback runs, so the view is empty right
            // after construction; the Content assignment runs on the UI thread.
            Task.Run(async () =>
            {
                await Task.Delay(1);
                Device.BeginInvokeOnMainThread(() =>
                {
                    var stack = CreateOptions(optionsValues);
                    Content = stack;
                });

            });
        }

        /// <summary>
        /// In this form, callbacks carry each radio item's own Id rather than questionId.
        /// </summary>
        public VerticalList(string questionId, IEnumerable<Gardaria.Employee.MVVM.Models.PopUpRadioValues> radioValues, Action<string, string> result, TypeOfSelection typeSelection, string format, IEnumerable<string> defaultValues = null)
        {
            this.questionId = questionId;
            this.radioValues = radioValues;
            this.result = result;
            this.selectedValues = defaultValues != null ? defaultValues.ToList() : new List<string>();
            this.typeSelection = typeSelection;
            this.format = format;
            Task.Run(async () =>
            {
                await Task.Delay(1);
                Device.BeginInvokeOnMainThread(() =>
                {
                    var stack = CreateRadioOptions(radioValues);
                    Content = stack;
                });

            });
        }
        StackLayout CreateOptions(IEnumerable<string> optionsValues)
        {
            var stack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(7, 0)
            };
            
            foreach (var item in optionsValues)
            {
                var opt = CreateOneOption(item);
                stack.Children.Add(opt);
                options.Add(opt);
            }
            return stack;
        }

        StackLayout CreateRadioOptions(IEnumerable<Gardaria.Employee.MVVM.Models.PopUpRadioValues> optionsValues)
        {
            var stack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(7, 0)
            };

            foreach (var item in optionsValues)
            {
                if (item.IsChecked)
                {                    
                    // This fires while the list is being built, once per checked item, and passes
                    // the current defaults, not the item's text: defaults ["A","B"] and a checked
                    // item with Id "7" give result("A;B", "7").
                    result?.Invoke(string.Join(";", selectedValues), item.Id);                                        
                }
                var opt = CreateOneRadioOption(item);
                stack.Children.Add(opt);
                options.Add(opt);

             
            }
            return stack;
        }

        Selector CreateOneOption(string item)
        {            
            return new Selector(Check_Clicked, item, isSelected, typeSelection);
        }

        Selector CreateOneRadioOption(Gardaria.Employee.MVVM.Models.PopUpRadioValues item)
        {
            // The initial painted state comes from the model's IsChecked flag.
            return new Selector(Radio_Check_Clicked, item, item.IsChecked, typeSelection);
        }

        void Check_Clicked(object sender, EventArgs e)
        {
            // The sender must be a StackLayout containing a Label named "OptionValue"; that
            // label's Text is the selection key.
            var label = ((StackLayout)sender).FindByName<Label>("OptionValue");
            int myInt; 
            // Only whether questionId parses as an integer matters. A numeric id or a format of
            // "bool" makes the callback send "True"/"False" instead of the joined list. format
            // must be non-null here.
            bool isNumerical = int.TryParse(this.questionId, out myInt); 
            var isBoolean = format.Equals("bool");
            // Clicking an already selected option deselects it in every mode. With ["A","B"]
            // selected and "A" clicked, a non-numeric, non-bool question reports "B".
            if (selectedValues.Contains(label.Text))
            {
                selectedValues.Remove(label.Text);
                if (isNumerical || isBoolean)
                {
                    result?.Invoke(false.ToString(), this.questionId);
                }
                else
                {
                    result?.Invoke(string.Join(";", selectedValues), this.questionId);
                }
            }
            else
            {
                if (typeSelection == TypeOfSelection.Multi)
                {
                    selectedValues.Add(label.Text);
                    if (isNumerical || isBoolean)
                    {
                        result?.Invoke(true.ToString(), this.questionId);
                    }
                    else
                    {
                        result?.Invoke(string.Join(";", selectedValues), this.questionId);
                    }
                }
                else
                {
                    // Any mode other than Multi replaces the list, so at most one text stays
                    // selected, and the other cells are repainted to match.
                    selectedValues.Clear();
                    selectedValues.Add(label.Text);
                    RepaintElements();
                    if(isNumerical || isBoolean)
                    {
                        result?.Invoke(true.ToString(), this.questionId);
                    }
                    else
                    {
                        result?.Invoke(string.Join(";", selectedValues), this.questionId);
                    }
                }
                
            }
        }

        /// <summary>
        /// Radio clicks always report the joined list with the clicked item's Id and never send
        /// "True"/"False".
        /// </summary>
        void Radio_Check_Clicked(object sender, EventArgs e, Gardaria.Employee.MVVM.Models.PopUpRadioValues radioElementClicked)
        {
            var label = ((StackLayout)sender).FindByName<Label>("OptionValue");

            if (selectedValues.Contains(label.Text))
            {
                selectedValues.Remove(label.Text);
                result?.Invoke(string.Join(";", selectedValues), radioElementClicked.Id);
            }
            else
            {
                selectedValues.Clear();
                selectedValues.Add(label.Text);
                RepaintElements();
                result?.Invoke(string.Join(";", selectedValues), radioElementClicked.Id);
            }
        }
        void RepaintElements()
        {
            foreach (var option in options)
            {
                // Each cell is told whether its Text is currently in selectedValues.
                option.PaintIfRequiered(selectedValues.Contains(option.Text));
            }
        }
    }
}
