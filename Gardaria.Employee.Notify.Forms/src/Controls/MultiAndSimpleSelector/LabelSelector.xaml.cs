/*
 * Shows the chosen answers for one question as semicolon-joined text, or a "select one" prompt
 * when nothing is chosen. Tapping the element pushes a modal that lists the options. The modal's
 * callback writes the new selection into the label and passes that text, with the question id, to
 * the result delegate. SetValue can later overwrite the shown text and replace the option list
 * from JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LabelSelector : ContentView, IReportControl
    {
        Action<string, string> result;
        IEnumerable<string> optionsValues;
        IEnumerable<string> defaultValues;
        TypeOfSelection typeSelection;
        private readonly string questionId;

        public string ImgSelector {get;set;}
    
    
        public LabelSelector(string questionId,IEnumerable<string> optionsValues, IEnumerable<string> defaultValues, Action<string, string> result, TypeOfSelection typeSelection)

        {
            // An empty or null option list is rejected up front, so the modal always has options
            // to show.
            if (optionsValues == null || !optionsValues.Any())
                throw new ArgumentNullException(nameof(optionsValues));


            // Null defaults become an empty sequence, so WriteValues shows the prompt instead of
            // failing.
            if (defaultValues == null)
                defaultValues = Enumerable.Empty<string>();


            this.optionsValues = optionsValues;
            this.defaultValues = defaultValues;
            this.result = result;
            this.typeSelection = typeSelection;
            this.questionId = questionId;

            InitializeComponent();

            WriteValues(defaultValues);
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += Tapped;
            ElementSelectable.GestureRecognizers.Add(tapGestureRecognizer);
        }


        void Tapped(object sender, EventArgs e)
        {
            // defaultValues is never updated after construction, so each opening gets the
            // constructor defaults rather than the last selection.
            Navigation.PushModalAsync(new Modal(optionsValues, IntermdediateResult, typeSelection, defaultValues));
        }

        void IntermdediateResult(IEnumerable<string> listOfSelected)
        {
            // The callback receives the displayed text: ["A","B"] gives "A;B", and an empty list
            // gives the prompt text.
            result?.Invoke(WriteValues(listOfSelected), questionId);
        }


        string WriteValues(IEnumerable<string> elementsToWritte)
        {
            if (elementsToWritte == null || !elementsToWritte.Any())
                ValueSelected.Text = AppResources.SelectOne;
            else
                ValueSelected.Text = string.Join(";", elementsToWritte);

            return ValueSelected.Text;
        }

        public void SetValue(ReportControlValue rv)
        {
            if (rv != null)
            {
                var v = rv.Value?.ToString();

                // A missing or empty value leaves the current text unchanged.
                if (!string.IsNullOrEmpty(v))
                    ValueSelected.Text = v;

                var opt = rv.Options?.ToString();

                if (!string.IsNullOrEmpty(opt))
                {
                    // Options arrive as a JSON array string such as ["Yes","No"] and replace the
                    // list the next modal opens with; the shown text is not rewritten.
                    var optSurveys = (List<string>)Newtonsoft.Json.JsonConvert.DeserializeObject(opt, typeof(List<string>));
                    optionsValues = optSurveys;
                }
            }
        }
    }
}
