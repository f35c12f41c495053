/*
 * Builds a report question that lets the user pick one or several options, shown as a horizontal
 * list, a vertical list or a folded label selector. CreateElement checks the options, wraps a new
 * selector in a FieldControlBase container, sets the title and reads the list and selection types
 * from the builder options. It then adds the chosen inner view to CustomImplementations and
 * returns the container. SetValue forwards values to those inner views. While bound to a
 * GenericFormViewModel, the control shows that model's pending message for its question id as an
 * error on the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums;
using Gardaria.Employee.MVVM.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static Gardaria.Employee.Forms.Controls.Reporting.Base.FieldControlBase;
using static Gardaria.Employee.Forms.Controls.Reporting.Selectors.Entities.Enums.TypeOfList;

namespace Gardaria.Employee.Forms.Controls.Reporting.Selectors
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MultiAndSimpleSelector : ContentView, IField<string, string>, IReportControl, IDisposable
    {
        #region Constants

        /// <summary>
        /// Keys read from builderOptions by CheckBundle. Their values are cast straight to
        /// TypeOfList and TypeOfSelection, so any other value type throws InvalidCastException.
        /// </summary>
        public const string TypeList = "TypeOfList";
        public const string TypeSelection = "TypeOfSelection";
        /// <summary>
        /// An Unfolded list is horizontal only for more than 1 and at most 5 options. For example,
        /// 3 options give a horizontal list, while 1 or 6 give a vertical one.
        /// </summary>
        private const int MinNumElementsHorizontalList = 1;
        private const int MaxNumElementsHorizontalList = 5;

        #endregion

        #region Private members

        /// <summary>
        /// Taken from the first GenericFormViewModel BindingContext, and holds the PropertyChanged
        /// subscription that Dispose and a null BindingContext remove.
        /// </summary>
        protected GenericFormViewModel _viewModel;
        private string _questionId;
        /// <summary>
        /// The container returned by CreateElement, kept so pending-question errors can be shown on
        /// it.
        /// </summary>
        private FieldControlBase _baseControl { get; set; }
        /// <summary>
        /// Set only on the folded path, so border colour changes reach an inner view only in that
        /// mode.
        /// </summary>
        private LabelSelector _labelSelector;

        /// <summary>
        /// On the unfolded paths only the exact, case-sensitive string "True" counts as a true
        /// default.
        /// </summary>
        private string defaultValue;
        private string format;

        #endregion

        /// <summary>
        /// Changes to the colour, including through two-way bindings, go to the label selector
        /// through ChangeBorderColor.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor),
            typeof(Color), typeof(MultiAndSimpleSelector), Color.FromHex("#dddddd"), BindingMode.TwoWay, null,
            (bindable, oldValue, newValue) =>
                (bindable as MultiAndSimpleSelector).ChangeBorderColor((Color)newValue, (Color)oldValue));

        protected void ChangeBorderColor(Color newValue, Color oldValue)
        {
            if (newValue == oldValue)
            {
                return;
            }

            // Null on the unfolded paths or before CreateElement has run; the colour is then only
            // stored in the bindable property.
            if (_labelSelector != null)
            {
                _labelSelector.BorderColor = newValue;
            }
        }

        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public static readonly BindableProperty IsValidProperty = BindableProperty.Create(nameof(IsValid),
            typeof(bool),
            typeof(MultiAndSimpleSelector), false, BindingMode.TwoWay);

        public bool IsValid
        {
            get { return (bool)GetValue(IsValidProperty); }
            set { SetValue(IsValidProperty, value); }
        }

        public MultiAndSimpleSelector()
        {
            InitializeComponent();
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue,
            string format, bool isMandatory, Action<string, string> result, IEnumerable<string> optionsValues,
            IDictionary<string, object> builderOptions = null, IEnumerable<string> defaultValues = null,
            bool hasHelp = false, string help = null)
        {

            // An empty sequence is rejected with the same ArgumentNullException as null.
            if (optionsValues == null || optionsValues.Any() == false)
            {
                throw new ArgumentNullException(nameof(optionsValues));
            }

            var control = new MultiAndSimpleSelector();
            // Set before the inner views are built, because they all receive the question id.
            control._questionId = questionId;
            var containerControl = new FieldControlBase(hasHelp, help, control);
            // Stored so _viewModel_PropertyChanged can call SetError on the container later.
            control._baseControl = containerControl;
            control = Initalize(control, question, isMandatory);
            control.defaultValue = defaultValue;
            control.format = format;
            // Must run before AssignCustomActionToControl, which needs the list and selection
            // types. Missing options or keys fall back to Folded and Single.
            control.CheckBundle(builderOptions, out var typeOfList, out var typeOfselection);
            control = control.AssignCustomActionToControl(control, typeOfList, typeOfselection, optionsValues, result,
                defaultValues);

            // The selector sits inside the container, and callers get the container, not the
            // selector.
            containerControl.Container.Children.Add(control);

            return containerControl;
        }

        private static MultiAndSimpleSelector Initalize(MultiAndSimpleSelector control, string question,
            bool isMandatory)
        {
            // The mandatory mark is added only to a non-blank question, and a blank question hides
            // the title.
            if (isMandatory && !string.IsNullOrWhiteSpace(question))
            {
                question = MarkQuestionAsMandatory(question);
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

        private void CheckBundle(IDictionary<string, object> builderOptions, out TypeOfList typeOfList,
            out TypeOfSelection selection)
        {
            typeOfList = Folded;
            selection = Entities.Enums.TypeOfSelection.Single;

            if (builderOptions != null && builderOptions.Any())
            {
                if (builderOptions.ContainsKey(TypeList))
                {
                    typeOfList = (TypeOfList)builderOptions[TypeList];
                }

                if (builderOptions.ContainsKey(TypeSelection))
                {
                    selection = (TypeOfSelection)builderOptions[TypeSelection];
                }
            }
        }

        private MultiAndSimpleSelector AssignCustomActionToControl(MultiAndSimpleSelector control,
            TypeOfList typeOfList,
            TypeOfSelection selection,
            IEnumerable<string> optionsValues,
            Action<string, string> result,
            IEnumerable<string> defaultValues = null)
        {
            // Folded and any unknown value use the label selector, which is the only path that
            // receives defaultValues. Checkbox always gives a vertical list.
            switch (typeOfList)
            {
                case Unfolded:
                    {
                        var numElements = optionsValues.Count();

                        var specialCase = false;

                        // Example: 4 options gives 4 > 1 and 4 <= 5, so specialCase is true and a
                        // HorizontalList is built.
                        if (numElements > MinNumElementsHorizontalList && numElements <= MaxNumElementsHorizontalList)
                        {
                            specialCase = true;
                        }

                        return control.AddUnfoldedSelection(control, specialCase, selection, optionsValues, result);
                    }
                case Checkbox:
                    {
                        var specialCase = false;

                        return control.AddUnfoldedSelection(control, specialCase, selection, optionsValues, result);
                    }
                case Folded:
                default:
                    {
                        return control.AddFoldedSelection(control, selection, optionsValues, result, defaultValues);
                    }
            }
        }

        private MultiAndSimpleSelector AddUnfoldedSelection(MultiAndSimpleSelector control, bool specialCase,
            TypeOfSelection selection, IEnumerable<string> optionsValues, Action<string, string> result)
        {
            View innerControl = null;

            if (specialCase)
            {
                innerControl = new HorizontalList(control._questionId, defaultValue, optionsValues, result, selection,
                    format, null);
            }
            else
            {
                // With a "True" default and exactly one option, the options themselves are passed
                // where the other branch passes null.
                if (defaultValue == "True"
                    && optionsValues.Count() == 1)
                {
                    innerControl = new VerticalList(control._questionId, optionsValues, result, selection, format,
                        optionsValues, defaultValue == "True");
                }
                else
                {
                    innerControl = new VerticalList(control._questionId, optionsValues, result, selection, format, null,
                        defaultValue == "True");
                }
            }

            // Inner views go into CustomImplementations so that SetValue can reach them.
            control.CustomImplementations.Children.Add(innerControl);

            return control;
        }

        private MultiAndSimpleSelector AddFoldedSelection(MultiAndSimpleSelector control,
            TypeOfSelection selection, IEnumerable<string> optionsValues, Action<string, string> result,
            IEnumerable<string> defaultValues = null)
        {
            // In folded mode the title shrinks to the platform's Micro label size.
            Title.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            var labelSelector = new LabelSelector(control._questionId, optionsValues, defaultValues,
                result, selection);

            _labelSelector = labelSelector;

            control.CustomImplementations.Children.Add(labelSelector);

            return control;
        }

        #region Events

        public void SetValue(ReportControlValue value)
        {
            IReportControl innerControl;

            // Every child that implements IReportControl gets the same value, and other children
            // are skipped by the null-conditional call.
            foreach (var innerSubControl in CustomImplementations.Children)
            {
                innerControl = innerSubControl as IReportControl;

                innerControl?.SetValue(value);
            }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Subscribes only when no view model is held yet. A change from one non-null context
            // to another keeps the current model and subscription.
            if (_viewModel == null
                && BindingContext != null)
            {
                // A context of another type leaves _viewModel null, so nothing is subscribed.
                if (BindingContext is GenericFormViewModel viewModel)
                {
                    _viewModel = viewModel;
                }

                if (_viewModel != null)
                {
                    _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                }
            }
            else if (_viewModel != null
                     && BindingContext == null)
            {
                // Clearing the BindingContext unsubscribes and forgets the model, so a later
                // context can be picked up again.
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel = null;
            }
        }

        #region PendingQuestionsEvents

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Without a view model or a question id there is nothing to match, so the event is
                // ignored.
                if (_viewModel == null || string.IsNullOrEmpty(_questionId))
                {
                    return;
                }

                if (e.PropertyName.Equals(nameof(_viewModel.PendingQuestionsIds)))
                {
                    // If PendingQuestionsIds maps this question id to a value, that value is shown
                    // as the error. Otherwise SetError(null) is called. Any exception in this
                    // handler is swallowed so it does not escape the event.
                    if (_viewModel.PendingQuestionsIds.ContainsKey(_questionId))
                    {
                        _baseControl.SetError(_viewModel.PendingQuestionsIds[_questionId]);
                    }
                    else
                    {
                        _baseControl.SetError(null);
                    }
                }
            }
            catch (Exception)
            {
                //ignored
            }
        }


        #endregion

        #endregion

        /// <summary>
        /// Unsubscribes from the view model and drops the held references. It checks for null, so
        /// repeated calls do not throw, and the inner views stay in CustomImplementations.
        /// </summary>
        public void Dispose()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            }

            _viewModel = null;
            _baseControl = null;
            _labelSelector = null;
        }
    }
}
