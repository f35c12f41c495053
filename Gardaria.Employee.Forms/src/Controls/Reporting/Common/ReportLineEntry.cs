/*
 * Builds a single-line text field for report forms. CreateElement makes the entry and passes it to
 * GetBaseControl, which wraps it in a FieldControlBase. The wrapper holds a grid with the question
 * title and entry sharing row 0 and an optional help label in row 1. GetBaseControl also adds
 * validation behaviors, border colors that follow focus and content, and a title that slides up
 * while the entry holds text. Each text change sends the text and question id to the result
 * callback. When bound to a GenericReportViewModel, the entry sets or clears a pending error for
 * its question; clearing the binding context or calling Dispose unsubscribes.
 */
using MvvmCross.ViewModels;
using System;
using System.ComponentModel;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;
using ReportFieldFontSize = Gardaria.Employee.Entities.Enums.ReportFieldFontSize;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
#pragma warning disable SA1201.ElementsMustAppearInTheCorrectOrder // Elements should appear in the correct order
#pragma warning disable SA1401 // Fields should be private

    /// <summary>
    /// Report custom Input text for Android and UWP.
    /// </summary>
    public class ReportLineEntry : LineEntry, IReportControl, IDisposable
    {
        /// <summary>
        /// Placeholder color, applied to every entry GetBaseControl configures.
        /// </summary>
        protected static readonly Color HintColor = Color.FromHex("#999999");
        private static readonly Color UserDataColor = Color.FromHex("#333333");

        /// <summary>
        /// Created only when GetBaseControl gets hasHelp true, then placed in grid row 1 under the
        /// entry; Dispose sets it back to null.
        /// </summary>
        protected Label lblHelp;

        /// <summary>
        /// Gets or sets the base control for the ReportLineEntry
        /// </summary>
        private FieldControlBase _baseControl { get; set; }

        /// <summary>
        /// Stored by AssignResult and cleared by Dispose; the TextChanged handler invokes the
        /// captured parameter rather than this field.
        /// </summary>
        private Action<string, string> result;

        /// <summary>
        /// Holds the base control's SetError once GetBaseControl has assigned it.
        /// </summary>
        private Action<string, int> error;

        /// <summary>
        /// Set only in OnBindingContextChanged, when the binding context is a
        /// GenericReportViewModel.
        /// </summary>
        protected GenericReportViewModel _viewModel;

        /// <summary>
        /// Key used to look this field up in the view model's PendingQuestionsIds; set by
        /// CreateElement after GetBaseControl returns.
        /// </summary>
        private string _questionId;

        /// <summary>
        /// Gets the base control for a ReportLineEntry
        /// </summary>
        /// <param name="lineControl">Line Entry</param>
        /// <param name="container">Container</param>
        /// <param name="question">Question</param>
        /// <param name="defaultValue">Default Value</param>
        /// <param name="isMandatory">Checks is mandatory</param>
        /// <param name="result">Result</param>
        /// <param name="keyboard">Keyboard</param>
        /// <param name="hasHelp">Checks has Help</param>
        /// <param name="help">Help value</param>
        /// <param name="isVisible">Checks is visible</param>
        /// <returns>Returns the base control for ReportLineEntry</returns>
        public static FieldControlBase GetBaseControl(ReportLineEntry lineControl, IReportControl control, Layout container, string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp, string help, bool isVisible = true, int _maxLenght = 0, ReportFieldFontSize font = ReportFieldFontSize.Normal)
        {
            // CreateElement passes the same instance as both lineControl and control.
            FieldControlBase baseControl = new FieldControlBase(hasHelp, help, control);
            baseControl.IsVisible = isVisible;

            if (isMandatory)
            {
                // Marking happens first, so the title, the UWP placeholder and the license plate
                // check all use the marked question text.
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            // Title and entry (or container) share the star-sized row 0 and overlap, while the
            // auto-sized row 1 holds only the help label.
            var grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection()
                                {
                                    new ColumnDefinition
                                    {
                                        Width = GridLength.Star,
                                    },
                                },
                RowDefinitions = new RowDefinitionCollection()
                                {
                                    new RowDefinition
                                    {
                                        Height = GridLength.Star,
                                    },
                                    new RowDefinition
                                    {
                                        Height = GridLength.Auto,
                                    },
                                },
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.Start,
            };

            lineControl.Margin = new Thickness(0, 10, 0, 0);

            lineControl.AssignResult(result);
            // The stored error callback routes to the wrapper, so errors show on the
            // FieldControlBase rather than on the entry.
            lineControl.AssignError(baseControl.SetError);
            lineControl.Keyboard = keyboard;

            // A limit of zero, the default, adds no max length behavior.
            if (_maxLenght > 0)
            {
                lineControl.Behaviors.Add(new MaxLengthValidatorBehavior { MaxLength = _maxLenght });
            }

            // check licence plate value:
            if (question.Equals(AppResources.MOCK_FIELD_PLATE) || question.Equals(AppResources.MOCK_FIELD_PLATE + "*"))
            {
                // Matches the plate resource label with or without a trailing asterisk, so
                // mandatory plate fields also get the check.
                lineControl.Behaviors.Add(new LicensePlateValidationBehavior() { CheckLicensePlate = true });
            }

            if (hasHelp)
            {
                lineControl.lblHelp = new Label { Style = baseControl.Resources.GetStyle("GreyLabelSmall"), Text = help, IsVisible = hasHelp };
                lineControl.lblHelp.VerticalOptions = LayoutOptions.Start;
                lineControl.lblHelp.Margin = new Thickness(0, 3, 0, 0);

                grid.Children.Add(lineControl.lblHelp, 0, 1);
            }

            // Focus always applies the highlight border; losing focus falls back to a border
            // chosen by whether text is empty, the same rule used after the default value is set.
            lineControl.Focused += (object sender, FocusEventArgs e) =>
            {
                lineControl.BorderColor = Color.FromHex("ffcc00");
            };

            lineControl.Unfocused += (object sender, FocusEventArgs e) =>
            {
                if (string.IsNullOrEmpty(lineControl.Text))
                {
                    lineControl.BorderColor = Color.FromHex("dddddd");
                }
                else
                {
                    lineControl.BorderColor = Color.FromHex("888888");
                }
            };

            // On UWP the question serves as the placeholder and the title stays hidden until text
            // is typed; elsewhere the title is always visible and the placeholder is empty.
            if (Device.RuntimePlatform.Equals("UWP"))
            {
                lineControl.Placeholder = question;
            }
            else
            {
                lineControl.Placeholder = string.Empty;
            }

            lineControl.PlaceholderColor = HintColor;
            lineControl.TextColor = UserDataColor;
            lineControl.VerticalOptions = LayoutOptions.End;

            // Lets a tap on the title, which sits in the same cell as the entry, move focus to the
            // entry; Unfocus is called before Focus.
            var focusGesture = new TapGestureRecognizer();
            focusGesture.Tapped += (object sender, EventArgs e) =>
            {
                lineControl.Unfocus();
                lineControl.Focus();
            };

            // Added to the raised offset so the title stops short of the full entry height; 5 on
            // Android, 0 elsewhere.
            int bottomPadding = 0;
            var title = new Label { Style = baseControl.Resources.GetStyle("GreyLabel"), Text = question };

            if (Device.RuntimePlatform.Equals("UWP"))
            {
                title.IsVisible = false;
            }
            else
            {
                title.IsVisible = true;
            }

            title.LineBreakMode = LineBreakMode.WordWrap;
            title.HorizontalTextAlignment = TextAlignment.Start;
            title.VerticalTextAlignment = TextAlignment.End;
            title.BackgroundColor = Color.Transparent;
            title.FontSize = font.AsCustomFontSize<Label>();

            if (Device.RuntimePlatform.Equals("Android"))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }

            title.GestureRecognizers.Add(focusGesture);

            // Per-field state shared by the handlers below: doLabelTranslation records whether the
            // title is raised, so each animation runs only on an empty/non-empty transition, and
            // labelLastY is the Y the title returns to.
            double labelLastY = 0;
            var doLabelTranslation = false;
            lineControl.TextChanged += (object sender, TextChangedEventArgs e) =>
            {
                try
                {
                    // Runs on every change, including the one caused by assigning the default
                    // value at the end of GetBaseControl.
                    result?.Invoke(lineControl.Text, questionId);

                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        if (!doLabelTranslation)
                        {
                            doLabelTranslation = true;

                            if (Device.RuntimePlatform.Equals("UWP"))
                            {
                                title.IsVisible = true;
                                lineControl.Placeholder = string.Empty;
                            }

                            // Execute the animations
                            title.FontSize = 12;
                            title.VerticalTextAlignment = TextAlignment.End;

                            labelLastY = title.Y;
                            // Example: on Android with an entry 40 high and bottomPadding 5, the
                            // title moves to TranslationY -35 over 250 ms, above the entry.
                            title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250u, Easing.SpringOut);
                        }
                    }
                    else
                    {
                        if (doLabelTranslation)
                        {
                            doLabelTranslation = false;

                            // Collapsing restores the font size derived from the font argument and
                            // animates back to the saved Y.
                            title.FontSize = font.AsCustomFontSize<Label>();
                            title.VerticalTextAlignment = TextAlignment.End;
                            title.TranslateTo(title.X, labelLastY, 250u, Easing.SpringIn);

                            if (Device.RuntimePlatform.Equals("UWP"))
                            {
                                title.IsVisible = false;
                                lineControl.Placeholder = question;
                            }
                        }
                    }

                    // Check for maxLenght event:
                    if (_maxLenght > 0 && e.NewTextValue.Length > _maxLenght)
                    {
                        // With a limit of 10, typing an 11th character shows the formatted max
                        // length message on the wrapper.
                        baseControl.SetError(string.Format(AppResources.Report_InputText_MaxLengthReached_Error, _maxLenght), (int)FormError.Valid);
                    }
                }
                catch (Exception)
                {
                }
            };

            // The raised offset depends on the entry's height, so a height change while text is
            // present moves the title again to stay in step.
            lineControl.PropertyChanged += (object sender, PropertyChangedEventArgs e) =>
            {
                if (e.PropertyName.Equals("Height") && !string.IsNullOrEmpty(lineControl.Text))
                {
                    title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250, Easing.SpringOut);
                }
            };

            // Title is added before the entry into the same cell, so the entry is drawn above it.
            grid.Children.Add(title, 0, 0);

            if (container != null)
            {
                // A supplied container takes the entry's place in the cell; the entry is then
                // added only if it is inside that container.
                grid.Children.Add(container, 0, 0);
            }
            else
            {
                grid.Children.Add(lineControl, 0, 0);
            }

            // The grid goes into the wrapper's container, which is what callers get back and add
            // to the form.
            baseControl.Container.Children.Add(grid);

            // Set after every handler is attached, so a non-empty default raises the title and
            // reports through result at once.
            lineControl.Text = defaultValue;

            // Initial border follows the same empty/non-empty rule as the Unfocused handler.
            if (string.IsNullOrEmpty(lineControl.Text))
            {
                lineControl.BorderColor = Color.FromHex("dddddd");
            }
            else
            {
                lineControl.BorderColor = Color.FromHex("888888");
            }

            return baseControl;
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp = false, string help = null, bool isVisible = true, int _maxLenght = 0, ReportFieldFontSize font = ReportFieldFontSize.Normal)
        {
            // One instance serves as both the entry and the IReportControl, with no container.
            var lineControl = new ReportLineEntry();

            var baseControl = GetBaseControl(lineControl, lineControl, null, questionId, question, defaultValue, isMandatory, result, keyboard, hasHelp, help, isVisible, _maxLenght, font);
            // Assigned only after GetBaseControl returns; until _questionId is set, the view model
            // handler returns early.
            lineControl._baseControl = baseControl;
            lineControl._questionId = questionId;

            return baseControl;
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Subscribes only on the first non-null GenericReportViewModel; a later non-null
            // context leaves the existing subscription and view model unchanged.
            if (_viewModel == null && BindingContext != null)
            {
                if (BindingContext is GenericReportViewModel)
                {
                    _viewModel = BindingContext as GenericReportViewModel;

                    if (_viewModel != null)
                    {
                        _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                    }
                }
            }
            else if (_viewModel != null && BindingContext == null)
            {
                // A cleared binding context unsubscribes and forgets the view model, so a later
                // binding can subscribe again.
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel = null;
            }
        }

        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (_viewModel == null || string.IsNullOrEmpty(_questionId))
                {
                    return;
                }

                // Only changes to PendingQuestionsIds are handled; all other properties are
                // ignored.
                if (e.PropertyName.Equals(nameof(GenericFormViewModel.PendingQuestionsIds)))
                {
                    // A message stored under this question id is shown as a Pending error; if the
                    // id is absent, null is passed with Pending to clear it.
                    if (_viewModel.PendingQuestionsIds.ContainsKey(_questionId))
                    {
                        _baseControl.SetError(_viewModel.PendingQuestionsIds[_questionId], (int)FormError.Pending);
                    }
                    else
                    {
                        _baseControl.SetError(null, (int)FormError.Pending);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the Medium named label size on Android and the Default named size on other
        /// platforms.
        /// </summary>
        protected double GetLabelLargeSize()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            }
            else
            {
                return Device.GetNamedSize(NamedSize.Default, typeof(Label));
            }
        }

        private void AssignResult(Action<string, string> action)
        {
            this.result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            this.error = action;
        }

        /// <summary>
        /// A null value empties the field; otherwise Value's string form is shown, and the
        /// TextChanged handler reports it through result.
        /// </summary>
        public void SetValue(ReportControlValue rv)
        {
            if (rv == null)
            {
                Text = string.Empty;
                return;
            }

            Text = rv.Value.ToString();
        }

        /// <summary>
        /// Method that disposes the control
        /// </summary>
        public void Dispose()
        {
            // Unsubscribes from the view model and drops the stored callbacks and help label;
            // handlers attached inside GetBaseControl stay attached.
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            }

            _viewModel = null;

            this.error = null;
            this.result = null;
            this.lblHelp = null;
        }
    }
}
