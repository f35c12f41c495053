/*
 * Builds a report-form question that shows a list of string options as a folded label selector, a
 * horizontal list or a vertical list, with the selection mode chosen by the caller. CreateElement
 * validates the options and wraps a new instance in a FieldControlBase. It sets the title, stores
 * questionId, defaultValue and format, and reads the layout and selection mode from
 * builderOptions. It then adds exactly one child view to CustomImplementations. Those fields must
 * be stored before the child is built, because the child constructors read them. SetValue later
 * forwards report values to that child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Controls.MultiAndSimpleSelector
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiAndSimpleSelector : ContentView, IField<string, string>, IReportControl
    {
        /// <summary>
        /// Key looked up in builderOptions; its value is unboxed to TypeOfList in CheckBundle.
        /// </summary>
        public const string TypeList = "TypeOfList";
        /// <summary>
        /// Key looked up in builderOptions; its value is unboxed to TypeOfSelection in CheckBundle.
        /// </summary>
        public const string TypeSelection = "TypeOfSelection";
        /// <summary>
        /// Defaults to false and binds one way only.
        /// </summary>
        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(MultiAndSimpleSelector), false,
            propertyChanged: null, defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Together with the maximum, these bound when an Unfolded list is laid out horizontally:
        /// the count must be above 1 and at most 5.
        /// </summary>
        private const int MinNumElementsHorizontalList = 1;
        private const int MaxNumElementsHorizontalList = 5;

        /// <summary>
        /// Assigned only in CreateElement, before AssignCustomActionToControl runs, so the child
        /// views receive them.
        /// </summary>
        private string questionId;
        private string defaultValue;
        private string format;

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public MultiAndSimpleSelector()
        {
            InitializeComponent();
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, string format, bool isMandatory,
            Action<string, string> result, IEnumerable<string> optionsValues, IDictionary<string, object> builderOptions = null, IEnumerable<string> defaultValues = null,
            bool hasHelp = false, string help = null)
        {
            // An empty sequence is rejected with the same ArgumentNullException as null, before
            // any view is created.
            if (optionsValues == null || !optionsValues.Any())
            {
                throw new ArgumentNullException(nameof(optionsValues));
            }

            var control = new MultiAndSimpleSelector();
            // The wrapper holds the control from the start; the control also goes into the
            // wrapper's Container near the end.
            var fieldControlBase = new FieldControlBase(hasHelp, help, control);

            control = Initalize(control, question, isMandatory);
            control.questionId = questionId;
            control.defaultValue = defaultValue;
            control.format = format; 
            // If builderOptions is null, empty or lacks a key, the layout falls back to Folded and
            // the selection to Single.
            control.CheckBundle(builderOptions, out TypeOfList typeOfList, out TypeOfSelection selection);
            control = control.AssignCustomActionToControl(control, typeOfList, selection, optionsValues, result, defaultValues);
            fieldControlBase.Container.Children.Add(control);

            return fieldControlBase;
        }

        private static MultiAndSimpleSelector Initalize(MultiAndSimpleSelector control, string question, bool isMandatory)
        {
            // The mandatory marker is added only when there is question text; a blank question
            // hides the title instead.
            if (isMandatory && !string.IsNullOrWhiteSpace(question))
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

        private void CheckBundle(IDictionary<string, object> builderOptions, out TypeOfList typeOfList, out TypeOfSelection selection)
        {
            typeOfList = TypeOfList.Folded;
            selection = TypeOfSelection.Single;
            
            if (builderOptions != null && builderOptions.Any())
            {
                if (builderOptions.ContainsKey(TypeList))
                {
                    // The stored value is unboxed directly, so a value of an unrelated type makes
                    // this cast throw.
                    typeOfList = (TypeOfList) builderOptions[TypeList];
                }

                if (builderOptions.ContainsKey(TypeSelection))
                {
                    selection = (TypeOfSelection) builderOptions[TypeSelection];
                }
            }
        }

        private MultiAndSimpleSelector AssignCustomActionToControl
            (MultiAndSimpleSelector control, TypeOfList typeOfList, TypeOfSelection selection, IEnumerable<string> optionsValues, Action<string, string> result,
                IEnumerable<string> defaultValues = null)
        {
            switch (typeOfList)
            {
                case TypeOfList.Unfolded:
                    // Example: 3 options gives 3 > 1 and 3 <= 5, so HorizontalList is used; 1 or 6
                    // options fall back to VerticalList.
                    var countOptions = optionsValues.Count();
                    var specialCase = false;
                    if (countOptions > MinNumElementsHorizontalList && countOptions <= MaxNumElementsHorizontalList)
                    {
                        specialCase = true;
                    }
                    
                    return control.AddUnfoldedSelection(control, specialCase, selection, optionsValues, result);
                case TypeOfList.Checkbox:
                    // Checkbox layout is always vertical, whatever the option count.
                    return control.AddUnfoldedSelection(control, false, selection, optionsValues, result);                    
                case TypeOfList.Folded:
                // Unrecognized enum values are treated as Folded; this is the only path that
                // passes defaultValues on.
                default:
                    return control.AddFoldedSelection(control, selection, optionsValues, result, defaultValues);
            }
        }

        private MultiAndSimpleSelector AddUnfoldedSelection
            (MultiAndSimpleSelector control, bool specialCase, TypeOfSelection selection, IEnumerable<string> optionsValues, Action<string, string> result)
        {
            View element = null;
            if (specialCase)
            {
                // The horizontal list receives the raw defaultValue string.
                element = new HorizontalList(control.questionId, this.defaultValue, optionsValues, result, selection, this.format);
            }
            else
            {
                // The vertical list gets a bool that is true only for the exact, case-sensitive
                // string "True"; null or "true" give false.
                element = new VerticalList(control.questionId, optionsValues, result, selection, this.format, defaultValue: defaultValue == "True");
            }

            control.CustomImplementations.Children.Add(element);

            return control;
        }

        private MultiAndSimpleSelector AddFoldedSelection(MultiAndSimpleSelector control, TypeOfSelection selection,
            IEnumerable<string> optionsValues, Action<string, string> result, IEnumerable<string> defaultValues = null)
        {
            View element = null;
            // The folded layout resizes the title to the platform's Medium label size.
            this.Title.FontSize = Device.GetNamedSize(NamedSize.Medium,typeof(Label));
            element = new LabelSelector(control.questionId, optionsValues, defaultValues, result, selection);
            control.CustomImplementations.Children.Add(element);
            return control;
        }

        /// <summary>
        /// Separate from BindableObject.SetValue: forwards the value to every child in
        /// CustomImplementations that implements IReportControl and skips the rest.
        /// </summary>
        public void SetValue(ReportControlValue value)
        {
            foreach (View element in this.CustomImplementations.Children)
            {
                if (element is IReportControl control)
                {
                    control.SetValue(value);
                }
            }
        }
    }
}
