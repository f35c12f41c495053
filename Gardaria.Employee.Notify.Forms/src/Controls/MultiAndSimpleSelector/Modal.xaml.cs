/*
 * Shows a modal page of options and tracks which option texts are chosen, starting from the
 * defaults. One Selector cell is built per option, or a thin black row for the separator marker
 * string. Taps go to Check_Clicked, which toggles a text; in single mode it instead replaces the
 * selection and repaints every cell. The OK button reconciles the choice with the defaults, passes
 * it to the result callback and closes the page, while dismissing closes it without calling back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Gardaria.Employee.Forms.Styles;
using Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector.Cell;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Modal : ContentPage
    {
        public ICollection<string> OptionValues { get; set; }

        /// <summary>
        /// Cells are matched to this list by string equality, so options with the same text share
        /// one selection state.
        /// </summary>
        private IList<string> selectedValues = new List<string>();
        /// <summary>
        /// Holds every cell added to the page, separators included, so that RepaintElements can
        /// revisit them.
        /// </summary>
        private IList<Selector> options = new List<Selector>();

        private TypeOfSelection typeSelection;

        private System.Action<IEnumerable<string>> result;
        private IEnumerable<string> defaultValues = null;

        public Modal(IEnumerable<string> options, System.Action<IEnumerable<string>> result,
            TypeOfSelection typeSelection, IEnumerable<string> defaultValues = null)
        {
            this.OptionValues = new ObservableCollection<string>(options);
            this.result = result;
            // ToList makes a separate list, so toggling never changes the caller's defaults
            // sequence.
            this.selectedValues = defaultValues?.ToList() ?? new List<string>();
            // Uses an empty sequence rather than null so that the Except and Contains calls in
            // OkButtonClicked always have a sequence to work on.
            this.defaultValues = defaultValues ?? Enumerable.Empty<string>();
            this.typeSelection = typeSelection;
            InitializeComponent();
            InitializeList();
        }

        private void InitializeList()
        {
            foreach (var item in OptionValues)
            {
                Selector cell;

                if (item.Equals("-- LineSeparator --"))
                {
                    cell = new Selector
                    {
                        HeightRequest = 1,
                        BackgroundColor = Color.Black
                    };
                }
                else
                {
                    cell = CreateOneOption(item);
                }

                Options.Children.Add(cell);
                options.Add(cell);
            }
        }

        Selector CreateOneOption(string item) => new Selector(Check_Clicked, item,
            selectedValues.Any(c => c.Equals(item)), typeSelection);

        void Check_Clicked(System.Object sender, System.EventArgs e)
        {
            var label = ((StackLayout)sender).FindByName<Label>("OptionValue");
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
                    // Single mode keeps at most one text, so the previous choice is dropped and
                    // all cells are repainted to clear its mark.
                    selectedValues.Clear();
                    selectedValues.Add(label.Text);
                    
                    RepaintElements();
                }
            }
        }

        private void RepaintElements()
        {
            foreach (var item in options)
            {
                item.PaintIfRequiered(selectedValues.Contains(item.Text));
            }
        }

        void OnDismissButtonClicked(System.Object sender, System.EventArgs e)
        {
            Navigation.PopModalAsync(true);
        }

        void OkButtonClicked(System.Object sender, System.EventArgs e)
        {
            // If the selection adds nothing beyond the defaults, including when it is empty, the
            // defaults are returned; otherwise any chosen defaults are stripped. With defaults
            // {A}, a selection of {} or {A} gives {A}, and {A,B} gives {B}.
            if (selectedValues == null || !selectedValues.Except(defaultValues).Any())
            {
                selectedValues = defaultValues.ToList();
            }
            else if (selectedValues.Any(c => defaultValues.Contains(c)))
            {
                foreach (var value in defaultValues.ToList())
                {
                    selectedValues.Remove(value);
                }
            }

            result?.Invoke(selectedValues);
            OnDismissButtonClicked(sender, e);
        }
    }
}
