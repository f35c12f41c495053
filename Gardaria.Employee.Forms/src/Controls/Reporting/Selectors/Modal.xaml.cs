/*
 * Shows a modal list of string options, lets the user pick one or several, and hands the picked
 * values to a callback when OK is pressed. The constructor stores the options, callback and
 * defaults, then builds one Cell.Selector row per option, pre-marked if it is a default. Each tap
 * toggles the row's value in selectedValues. OK reconciles the selection with the defaults,
 * invokes the callback, then pops the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Modal : ContentPage
    {
        public ICollection<string> OptionValues { get; set; }

        private TypeOfSelection typeSelection;
        private IList<string> selectedValues = new List<string>();
        private Action<IEnumerable<string>> result;

        private IList<Cell.Selector> options = new List<Cell.Selector>();

        private IEnumerable<string> defaultValues;

        public Modal(IEnumerable<string> options, Action<IEnumerable<string>> result, TypeOfSelection typeSelection, IEnumerable<string> defaultValues = null)
        {
            OptionValues = new System.Collections.ObjectModel.ObservableCollection<string>(options);

            this.result = result;
            // ToList copies the defaults, so toggling never alters the caller's sequence; null
            // defaults give an empty selection.
            this.selectedValues = defaultValues?.ToList() ?? new List<string>();
            this.defaultValues = defaultValues ?? Enumerable.Empty<string>();

            this.typeSelection = typeSelection;

            // Must run before InitializeList, which adds rows to the Options layout this creates.
            InitializeComponent();

            InitializeList();
        }

        private void InitializeList()
        {
            foreach (var item in OptionValues)
            {
                var widget = CreateOneOption(item);
                Options.Children.Add(widget);
                options.Add(widget);
            }
        }

        private Cell.Selector CreateOneOption(string item)
        {
            return new Cell.Selector(Check_Clicked, item, selectedValues.Any(c => c.Equals(item)), typeSelection);
        }

        private void Check_Clicked(object sender, EventArgs e)
        {
            // The cast throws unless the row passes its StackLayout as sender; the option text
            // comes from the label named OptionValue.
            var stack = (StackLayout)sender;
            var label = stack.FindByName<Label>("OptionValue");

            if (selectedValues.Contains(label.Text))
            {
                selectedValues.Remove(label.Text);
            }
            else
            {
                if (typeSelection == TypeOfSelection.Multi)
                {
                    selectedValues.Add(label.Text);
                }
                else
                {
                    // Single mode keeps at most one value, so the previous pick is dropped and
                    // every row is repainted to match.
                    selectedValues.Clear();
                    selectedValues.Add(label.Text);
                    RepaintElements();
                }
            }
        }

        private void RepaintElements() => options.ToList().ForEach(c => c.PaintIfRequiered(selectedValues.Contains(c.Text)));

        void OnDismissButtonClicked(object sender, EventArgs e) => Navigation.PopModalAsync(true);
        void OkButtonClicked(object sender, EventArgs e)
        {
            // With defaults {A}, the pick {A, B} holds a new value, so A is removed and {B}
            // returned. A pick of {A} or of nothing holds no new value, so {A} is returned.
            if (selectedValues != null && selectedValues.Except(this.defaultValues).Any())
            {
                if (selectedValues.Any(c => defaultValues.Contains(c)))
                {
                    for (int i = 0; i < defaultValues.Count(); i++)
                    {
                        selectedValues.Remove(defaultValues.ElementAt(i));
                    }
                }
            }
            else
            {
                selectedValues = defaultValues.ToList();
            }

            // The callback is optional, and the page closes either way.
            result?.Invoke(selectedValues);
            OnDismissButtonClicked(sender, e);
        }
    }
}
