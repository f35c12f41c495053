/*
 * Builds a text entry field for a generated report form and sends its value back through a result
 * callback keyed by question id. CreateElement is the entry point. It wraps the control in a
 * FieldControlBase, then wires one of two paths: text-change validation, or, for option entries, a
 * command that opens a selection screen and reports the chosen item. While bound to a
 * GenericReportViewModel, the control watches PendingQuestionsIds and shows the message stored
 * under its own question id. SetValue loads a saved value and then reapplies the parameter
 * dictionary to the control's properties by reflection.
 */
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Controls.Reporting.Common;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Gardaria.Employee.Notify.Forms.Controls.Reporting
{
    public class NotifyEntryWithErrorControl : BaseEntryWithErrorControl, IReportControl
    {
        #region BindableProperties
        /// <summary>
        /// Zero means no upper limit, because the text-change handler only checks MaxLength when it
        /// is positive.
        /// </summary>
        public static readonly BindableProperty MaxLengthProperty =
           BindableProperty.Create("MaxLength", typeof(int), typeof(NotifyEntryWithErrorControl), 0, BindingMode.TwoWay);

        /// <summary>
        /// Zero means no lower limit; a positive value holds back too-short text from the result
        /// callback without showing an error.
        /// </summary>
        public static readonly BindableProperty MinLengthProperty =
            BindableProperty.Create("MinLength", typeof(int), typeof(NotifyEntryWithErrorControl), 0, BindingMode.TwoWay);

        /// <summary>
        /// Option list for option-type entries; CreateElement fills it from a JSON array of
        /// strings, and the option command reads each item's ToString.
        /// </summary>
        public static readonly BindableProperty OptionsProperty =
            BindableProperty.Create("Options", typeof(IEnumerable), typeof(NotifyEntryWithErrorControl), null, BindingMode.TwoWay);

        /// <summary>
        /// Setting a default both shows it in the entry and reports it at once through the result
        /// callback, so the answer is recorded even if the user never edits the field.
        /// </summary>
        public static readonly BindableProperty DefaultValueProperty =
        BindableProperty.Create("DefaultValue", typeof(string), typeof(NotifyEntryWithErrorControl), null, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
        {
            var entryControlControl = bindable as NotifyEntryWithErrorControl;
            entryControlControl.Text = newValue.ToString();
            entryControlControl.result(newValue.ToString(), entryControlControl.questionId);
        });

        /// <summary>
        /// Expects four values in the order left, top, right, bottom, matching the Thickness
        /// constructor, and applies them to the wrapping FieldControlBase rather than to this
        /// control; for example {0, 8, 0, 8} gives 8 above and below.
        /// </summary>
        public static readonly BindableProperty MarginContainerProperty =
            BindableProperty.Create("MarginContainer", typeof(double[]), typeof(NotifyEntryWithErrorControl), null, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var entryControlControl = bindable as NotifyEntryWithErrorControl;
                var newMarginValue = newValue as double[];
                entryControlControl._baseControl.Margin = new Thickness(newMarginValue[0], newMarginValue[1], newMarginValue[2], newMarginValue[3]);
            });

        /// <summary>
        /// Uses the same four-value order as MarginContainer, applied as the wrapper's padding.
        /// </summary>
        public static readonly BindableProperty PaddingContinerProperty =
            BindableProperty.Create("PaddingContainer", typeof(double[]), typeof(NotifyEntryWithErrorControl), null, BindingMode.TwoWay, propertyChanged: (bindable, oldValue, newValue) =>
            {
                var entryControlControl = bindable as NotifyEntryWithErrorControl;
                var newMarginValue = newValue as double[];
                entryControlControl._baseControl.Padding = new Thickness(newMarginValue[0], newMarginValue[1], newMarginValue[2], newMarginValue[3]);
            });

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set => SetValue(MaxLengthProperty, value);
        }

        public int MinLength
        {
            get => (int)GetValue(MinLengthProperty);
            set => SetValue(MinLengthProperty, value);
        }

        public IEnumerable Options
        {
            get => (IEnumerable)GetValue(OptionsProperty);
            set => SetValue(OptionsProperty, value);
        }

        public string DefaultValue
        {
            get => (string)GetValue(DefaultValueProperty);
            set => SetValue(DefaultValueProperty, value);
        }

        public double[] MarginContainer
        {
            get => (double[])GetValue(MarginContainerProperty);
            set => SetValue(MarginContainerProperty, value);
        }

        public double[] PaddingContainer
        {
            get => (double[])GetValue(PaddingContinerProperty);
            set => SetValue(PaddingContinerProperty, value);
        }
        #endregion

        /// <summary>
        /// Resolved in the constructor; the option command uses it to open the selection screen and
        /// await the picked items.
        /// </summary>
        readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// The wrapper that CreateElement returns; it holds this control in its layout and receives
        /// the container margin and padding.
        /// </summary>
        FieldControlBase _baseControl;
        /// <summary>
        /// Kept so the PropertyChanged handler can be detached when the binding context becomes
        /// null.
        /// </summary>
        GenericReportViewModel _viewModel;
        /// <summary>
        /// Private copy of the question id, used to look up this control's pending message;
        /// CreateElement also sets the inherited questionId to the same value.
        /// </summary>
        private string _questionId;

        /// <summary>
        /// Whether the question must be answered; its placeholder then carries the mandatory mark.
        /// </summary>
        private bool _isMandatory;

        /// <summary>
        /// The layout under the entry that holds its error message, where the error label can be
        /// found by its name "ErrorLabel".
        /// </summary>
        private StackLayout Container
        {
            get
            {
                // The name scope is created on first access so FindByName("ErrorLabel") can locate
                // the error label in the stack; later accesses reuse it.
                if (Xamarin.Forms.Internals.NameScope.GetNameScope(ErrorHelpStack) == null)
                {
                    Xamarin.Forms.Internals.INameScope nameScope = new Xamarin.Forms.Internals.NameScope();
                    nameScope.RegisterName("ErrorLabel", ErrorLabel);
                    Xamarin.Forms.Internals.NameScope.SetNameScope(ErrorHelpStack, nameScope);
                }

                return ErrorHelpStack;
            }
        }

        public NotifyEntryWithErrorControl()
        {
            // Resolved eagerly, so constructing the control needs the MvvmCross IoC container to
            // be set up.
            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
        }

        /// <summary>
        /// Map of attribute name to value from the report field; UpdateParameters sets each entry
        /// on the property with the same name.
        /// </summary>
        Dictionary<string, object> Parameters { get; set; }

        /// <summary>
        /// Event de entry en modo reporting
        /// </summary>
        public override void EntryControl_TextChangedReporting(object sender, TextChangedEventArgs e)
        {
            // Date entries are capped at 10 characters and filtered to date input, alphanumeric
            // entries are filtered, and only Text and Integer entries check the length limits.
            // With MaxLength 5, typing a sixth character shows the max-length error, restores the
            // old text and reports nothing.
            if (EntryTypeValue == EntryType.Date)
            {
                BaseEntry.LimitTextField((Entry)sender, 10);
                BaseEntry.OnlyDate((Entry)sender, e);
            }
            else if (EntryTypeValue == EntryType.AlphaNumeric)
            {
                BaseEntry.OnlyAlphaNumeric((Entry)sender, e);
            }
            else if (EntryTypeValue == EntryType.Text || EntryTypeValue == EntryType.Integer)
            {
                if (MaxLength > 0 && e.NewTextValue.Length > MaxLength)
                {
                    ShowError(string.Format(AppResources.ErrorTextMaxLength, MaxLength), (int)BaseEntryWithErrorControl.ErrorType.MaxLength);
                    Text = e.OldTextValue;
                    return;
                }

                // With MinLength 3, "ab" returns here unreported and unflagged, while "abc" falls
                // through and is reported.
                if (MinLength > 0 && e.NewTextValue.Length < MinLength)
                {
                    return;
                }

            }

            // Reached for all other entry types and for Text or Integer within limits; passes the
            // current Text with this question id.
            result?.Invoke(Text, questionId);
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Subscribes only to the first GenericReportViewModel context. A later non-null
            // context leaves that subscription as it is, and a null context unsubscribes and
            // clears the reference.
            if (_viewModel == null && BindingContext != null)
            {
                if (BindingContext is GenericReportViewModel)
                {
                    _viewModel = (GenericReportViewModel)BindingContext;
                    if (_viewModel != null)
                        _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                }
            }
            else if (_viewModel != null && BindingContext == null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel = null;
            }
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Acts only on PendingQuestionsIds changes where this question's id is a key; the
                // stored string becomes the error text shown.
                if (_viewModel == null || string.IsNullOrEmpty(_questionId))
                    return;

                if (!e.PropertyName.Equals("PendingQuestionsIds"))
                    return;

                if (_viewModel.PendingQuestionsIds.ContainsKey(_questionId))
                {
                    ShowError(_viewModel.PendingQuestionsIds[_questionId], (int)BaseEntryWithErrorControl.ErrorType.Normal);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Steps run in a set order. Callbacks are assigned before the wrapper is built, and
        /// EntryTypeValue is read only after the parameters are processed. The default value is
        /// applied after the text handler or command is wired. The wrapper is returned, not the
        /// control.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, bool isMandatory, Action<string, string> result, Dictionary<string, object> parameters, bool hasHelp = false, string help = null, string options = null, string defaultValue = null, string helpDescription = null)
        {
            var control = new NotifyEntryWithErrorControl
            {
                Parameters = parameters
            };
            control.AddListeners();
            control._questionId = questionId;
            control._isMandatory = isMandatory;
            if (options != null)
            {
                // The options string must be a JSON array of strings, for example ["Yes","No"].
                control.Options = JsonConvert.DeserializeObject<List<string>>(options);
            }
            control.questionId = questionId;
            control.AssignResult(result);
            control.AssignError(control.ShowError);
            control.IsReporting = true;
            control._baseControl = new FieldControlBase(hasHelp, help, control)
            {
                Spacing = 0,
            };
            

            // Without parameters the control is simply added to the wrapper's container; otherwise
            // ProcessAttributtes places it and applies the parameters.
            if (parameters == null)
            {
                control._baseControl.Container.Children.Add(control);
            }
            else
                control.ProcessAttributtes(control._baseControl, control, parameters);

            // Option entries get a selection command instead of the text handler, and only when no
            // command is already assigned.
            if (control.EntryTypeValue == EntryType.Options && control.CmdNext == null)
            {
                control.CmdNext = new MvxAsyncCommand(async () =>
                {
                    var itemList = new List<SelectionViewModel.ListItem>();

                    // Generate item list from control.Options
                    foreach (var option in control.Options)
                    {
                        // An option containing the marker "-- LineSeparator --" is shown with the
                        // marker removed and flagged as a separator; for example "Other--
                        // LineSeparator --" becomes "Other" with HasSepecialSeparator true.
                        bool isSeparator = option.ToString().Contains("-- LineSeparator --");
                        string val = option.ToString();

                        if (isSeparator)
                        {
                            val = option.ToString().Replace("-- LineSeparator --", "");
                        }

                        itemList.Add(new SelectionViewModel.ListItem() { Value = val, Caption = val, HasSepecialSeparator = isSeparator });
                    }

                    var arg = new SelectionViewModel.InputParameter
                    {
                        ItemList = itemList,
                        Title = control.PlaceholderText,
                        MaxSelectedItems = 1
                    };
                    // The selection screen allows one item, and the first item marked selected
                    // becomes the text and is reported; a null result or no selection leaves the
                    // text unchanged.
                    var result = await control._navigationService.Navigate<SelectionViewModel, SelectionViewModel.InputParameter, List<SelectionViewModel.ListItem>>(arg);
                    var selected = result?.FirstOrDefault(x => x.IsSelected);
                    if (selected != null)
                    {
                        control.Text = selected.Value.ToString();
                        control.result?.Invoke(selected?.Value?.ToString(), control.questionId);
                    }
                });
            }
            else
                control.Entry.TextChanged += control.EntryControl_TextChangedReporting;

            // The DefaultValue change callback sets Text and reports the value, so the default is
            // recorded at creation.
            if (defaultValue != null)
            {
                control.DefaultValue = defaultValue;
            }

            // Appends "*" here, while UpdateParameters later checks the resource suffix and uses
            // MarkQuestionAsMandatory.
            control.PlaceholderText = control._isMandatory ? control.PlaceholderText + "*" : control.PlaceholderText;

            if (helpDescription != null)
            {
                Label helpLabel = new Label
                {
                    Text = helpDescription,
                    TextColor = Color.FromHex("#999999"),
                    FontSize = 12d,
                    VerticalOptions = LayoutOptions.Start
                };

                // The help description label goes just before the error label in the error stack,
                // so it sits above any error message.
                int yourIndex = control.Container.Children.IndexOf(control.Container.FindByName("ErrorLabel") as View);
                control.Container.Children.Insert(yourIndex, helpLabel);
            }

            return control._baseControl;
        }

        /// <summary>
        /// A key with no matching public property, or a value of the wrong type, throws inside the
        /// loop and is skipped, so the remaining parameters still apply.
        /// </summary>
        void UpdateParameters()
        {
            var controlType = GetType();
            foreach (var parameter in Parameters)
            {
                try
                {
                    controlType.GetProperty(parameter.Key).SetValue(this, parameter.Value);
                }
                catch (Exception)
                {
                }
            }

            // The mark is added only when the placeholder doesn't already end with the mandatory
            // suffix, so repeated calls don't stack marks.
            if (!PlaceholderText.EndsWith(AppResources.FieldControlBase_MandatoryQuestion) && _isMandatory)
            {
                PlaceholderText = FieldControlBase.MarkQuestionAsMandatory(PlaceholderText);
            }
        }

        public void SetValue(ReportControlValue rv)
        {
            // A null saved value clears the text; parameters are reapplied after the text is set.
            base.Text = rv == null ? string.Empty : rv.Value.ToString();
            UpdateParameters();
        }
    }
}
