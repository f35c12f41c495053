/*
 * Builds a numeric report field that pairs a slider with a text entry, wrapped in a
 * FieldControlBase container. CreateElement sets the range, starts both controls at the minimum
 * and wires events so each side updates the other. Each reported value goes to the result callback
 * as entry text plus the question id. Typed text is checked against the range when editing
 * completes or focus leaves.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SliderView : ContentView
    {
        public SliderView()
        {
            InitializeComponent();
        }

        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, double minValue, double maxValue, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var elementResult = new FieldControlBase(hasHelp, help);
            SliderView control = new SliderView();

            elementResult.WidthRequest = 300;

            Initalize(control, question, isMandatory);

            control.SliderValue.Minimum = minValue;
            control.SliderValue.Maximum = maxValue;
            // Slider and entry both start at minValue, so they agree before any event fires.
            control.SliderValue.Value = minValue;
            control.EntryValue.Text = minValue.ToString();

            control.SliderValue.ValueChanged += new EventHandler<ValueChangedEventArgs>((sender, args) =>
            {
                // Comparing text first means that when the entry already shows the slider's value,
                // nothing is rewritten and the callback is not invoked.
                if(control.EntryValue.Text != control.SliderValue.Value.ToString())
                {
                    control.EntryValue.Text = control.SliderValue.Value.ToString();

                    result?.Invoke(control.EntryValue.Text, questionId);
                }
                
            });

            control.EntryValue.Completed += new EventHandler((sender, args) =>
            {
                control.ChangeValues(control, minValue, maxValue);

                result?.Invoke(control.EntryValue.Text, questionId);
            });

            control.EntryValue.Unfocused += new EventHandler<FocusEventArgs>((sender, args) =>
            {
                control.ChangeValues(control, minValue, maxValue);

                result?.Invoke(control.EntryValue.Text, questionId);
            });
            
            elementResult.Container.Children.Add(control);

            return elementResult;
        }

        /// <summary>
        /// Out-of-range numbers are replaced by the nearer bound, e.g. range 0 to 10 with "15"
        /// typed gives text "10" and slider 10. Unparsable text is reset to the slider's current
        /// value.
        /// </summary>
        private void ChangeValues(SliderView control, double minValue, double maxValue)
        {
            if (double.TryParse(control.EntryValue.Text, out double value))
            {
                if (value > control.SliderValue.Maximum)
                {
                    control.EntryValue.Text = maxValue.ToString();
                }
                else if (value < control.SliderValue.Minimum)
                {
                    control.EntryValue.Text = minValue.ToString();
                }
                // The slider value comes from the clamped text, which may raise ValueChanged on
                // the slider.
                control.SliderValue.Value = double.Parse(control.EntryValue.Text);
            }
            else
            {
                control.EntryValue.Text = control.SliderValue.Value.ToString();
            }
        }

        /// <summary>
        /// A mandatory question is marked before the blank check, and the title is hidden when the
        /// resulting text is empty or whitespace.
        /// </summary>
        private static SliderView Initalize(SliderView control, string question, bool isMandatory)
        {
            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            if (!string.IsNullOrWhiteSpace(question))
            {
                control.Title.Text = question;
            }
            else
            {
                control.Title.IsVisible = false;
            }

            return control;
        }
    }
}
