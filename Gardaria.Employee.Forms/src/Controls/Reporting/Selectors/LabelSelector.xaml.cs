/*
 * A Xamarin.Forms view for one report question that shows the current selection as a label and
 * opens a Modal picker when tapped. The constructor stores the options, defaults, callback and
 * selection type, then writes the defaults into ValueSelected. When the Modal calls back with the
 * chosen items, IntermdediateResult rewrites the label and passes that text with the questionId to
 * the result callback. SetValue restores saved text and replaces the options from a JSON list, and
 * BorderColor drives the color of BoxViewLine.
 */
using System.Linq;

namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors {
    
    
    public partial class LabelSelector : global::Xamarin.Forms.ContentView, global::Gardaria.Employee.Forms.Controls.Reporting.Base.IReportControl {
        
        private global::System.Action<string, string> result;
        
        private global::System.Collections.Generic.IEnumerable<string> optionsValues;
        
        private global::System.Collections.Generic.IEnumerable<string> defaultValues;
        
        private global::Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums.TypeOfSelection typeSelection;
        
        private readonly string questionId;
        
        /// <summary>
        /// Bindable so it can be set from XAML or bindings; defaults to light grey and forwards
        /// every change to ChangeBorderColor.
        /// </summary>
        public static readonly global::Xamarin.Forms.BindableProperty BorderColorProperty = global::Xamarin.Forms.BindableProperty.Create("BorderColor", typeof(global::Xamarin.Forms.Color), typeof(global::Gardaria.Employee.Forms.Controls.Reporting.Selectors.LabelSelector), global::Xamarin.Forms.Color.FromHex("#dddddd"), defaultBindingMode: global::Xamarin.Forms.BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => ((global::Gardaria.Employee.Forms.Controls.Reporting.Selectors.LabelSelector)bindable).ChangeBorderColor(((global::Xamarin.Forms.Color)(newValue)), ((global::Xamarin.Forms.Color)(oldValue))));
        
        protected void ChangeBorderColor(global::Xamarin.Forms.Color newValue, global::Xamarin.Forms.Color oldValue) {
            // Skips the assignment when the color has not actually changed.
            if (newValue == oldValue) {
                return;
            }
            this.BoxViewLine.BackgroundColor = newValue;
        }
        
        public global::Xamarin.Forms.Color BorderColor {
            get {
                return ((global::Xamarin.Forms.Color)(this.GetValue(LabelSelector.BorderColorProperty)));
            }
            set {
                this.SetValue(LabelSelector.BorderColorProperty, value);
            }
        }
        
        public string ImgSelector {
            get;
            set;
        }
        
        public LabelSelector(string questionId, global::System.Collections.Generic.IEnumerable<string> optionsValues, global::System.Collections.Generic.IEnumerable<string> defaultValues, global::System.Action<string, string> result, global::Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums.TypeOfSelection typeSelection) {
            // An empty sequence is rejected with the same ArgumentNullException as null, so the
            // picker always has at least one option.
            if (optionsValues == null || !optionsValues.Any()) {
                throw new global::System.ArgumentNullException(nameof(optionsValues));
            }
            
            // A null default becomes an empty list, which WriteValues shows as the SelectOne
            // prompt and which is handed to Modal as defaultValues.
            if (defaultValues == null) {
                defaultValues = new global::System.Collections.Generic.List<string>();
            }
            
            this.optionsValues = optionsValues;
            this.defaultValues = defaultValues;
            this.result = result;
            this.typeSelection = typeSelection;
            this.questionId = questionId;
            // Must run before WriteValues and the gesture setup, because ValueSelected and
            // ElementSelectable are only created by InitializeComponent.
            InitializeComponent();
            this.WriteValues(defaultValues);
            var tapGestureRecognizer = new global::Xamarin.Forms.TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.Tapped;
            this.ElementSelectable.GestureRecognizers.Add(tapGestureRecognizer);
        }
        
        private void Tapped(object sender, global::System.EventArgs e) {
            // Passes IntermdediateResult as the Modal's callback, so the chosen items flow back
            // through it.
            this.Navigation.PushModalAsync(new Modal(this.optionsValues, this.IntermdediateResult, this.typeSelection, this.defaultValues));
        }
        
        private void IntermdediateResult(global::System.Collections.Generic.IEnumerable<string> listOfSelected) {
            // The callback receives the label text, not the list, e.g. "A;B" together with
            // questionId.
            this.result?.Invoke(this.WriteValues(listOfSelected), this.questionId);
        }
        
        private string WriteValues(global::System.Collections.Generic.IEnumerable<string> elementsToWritte) {
            // Null or empty input shows the localized SelectOne text, and that text is what gets
            // returned.
            if (elementsToWritte == null || !elementsToWritte.Any()) {
                this.ValueSelected.Text = Gardaria.Employee.Notify.Resources.AppResources.SelectOne;
            }
            else {
                // For ["A", "B"] the label becomes "A;B".
                this.ValueSelected.Text = string.Join(";", elementsToWritte);
            }
            
            return this.ValueSelected.Text;
        }
        
        public void SetValue(Gardaria.Employee.Forms.Controls.Reporting.Base.ReportControlValue rv) {
            if (rv != null) {
                var value = rv.Value?.ToString();
                
                if (!string.IsNullOrEmpty(value)) {
                    this.ValueSelected.Text = value;
                }
                
                var defaultValuesReported = rv.Options?.ToString();
                
                if (!string.IsNullOrEmpty(defaultValuesReported)) {
                    // Options is expected to be JSON for a list of strings, such as ["X","Y"],
                    // which replaces the options the next tap will offer.
                    var newDefaults = ((global::System.Collections.Generic.List<string>)(Newtonsoft.Json.JsonConvert.DeserializeObject(defaultValuesReported, typeof(global::System.Collections.Generic.List<string>))));
                    this.optionsValues = newDefaults;
                }
            }
        }
    }
}
