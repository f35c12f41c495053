/*
 * Builds a labeled text-entry field for a report form. GetBaseControl wires a ReportLineEntry into
 * a FieldControlBase grid, with a floating title over the entry and an optional help label below
 * it. The entry's TextChanged handler forwards every value to the result callback and raises or
 * lowers the title. On UWP the question is shown as the placeholder until text is entered.
 * CreateElement then stores the base control and question id, so that a bound
 * GenericReportViewModel can show or clear an error on this field when its PendingQuestionsIds
 * changes. Dispose detaches that view-model subscription.
 */
using System;
using MvvmCross.ViewModels;
using System.ComponentModel;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Extensions;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.MVVM.ViewModels;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Common
{
    public class ReportLineEntry : LineEntry, IReportControl, IDisposable
    {
        #region Fields

        private Action<string, string> result;
        private Action<string, int> error;
        /// <summary>
        /// Set only in OnBindingContextChanged, and only when the context is a
        /// GenericReportViewModel. The PropertyChanged subscription lives exactly as long as this
        /// field is non-null.
        /// </summary>
        protected GenericReportViewModel _viewModel;
        protected Label lblHelp;

        /// <summary>
        /// Set by CreateElement. While it is null or empty, view-model notifications are ignored.
        /// </summary>
        private string _questionId;

        #endregion

        protected static readonly Color HintColor = Color.FromHex("#999999");
        private static readonly Color UserDataColor = Color.FromHex("#333333");

        /// <summary>
        /// Target of the pending-question errors. It is assigned by CreateElement, not by
        /// GetBaseControl, so any other caller of GetBaseControl must set it before a view model is
        /// bound.
        /// </summary>
        private FieldControlBase _baseControl { get; set; }

        /// <summary>
        /// When container is non-null it goes into the grid in place of lineControl. Even then,
        /// lineControl's events still drive the title and the result callback.
        /// </summary>
        public static FieldControlBase GetBaseControl(ReportLineEntry lineControl, IReportControl control, Layout container, string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp, string help, bool isVisible, int _maxLenght, ReportFieldFontSize font)
        {
            FieldControlBase baseControl = new FieldControlBase(hasHelp, help, control)
            {
                IsVisible = isVisible
            };

            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            Grid grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection() { new ColumnDefinition() { Width = GridLength.Star } },
                RowDefinitions = new RowDefinitionCollection() { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = GridLength.Auto } },
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.Start,
            };

            lineControl.Margin = new Thickness(0, 10, 0, 0);
            lineControl.AssignResult(result);
            lineControl.AssignError(baseControl.SetError);
            lineControl.Keyboard = keyboard;

            // A limit of zero or less adds no behavior and also skips the over-length error check
            // in TextChanged.
            if (_maxLenght > 0)
            {
                MaxLengthValidatorBehavior maxLengthBehavior = new MaxLengthValidatorBehavior();
                maxLengthBehavior.MaxLength = _maxLenght;
                lineControl.Behaviors.Add(maxLengthBehavior);
            }

            // The check compares against both the plain resource text and the same text with a
            // trailing asterisk.
            if (question.Equals(AppResources.MOCK_FIELD_PLATE) || question.Equals($"{AppResources.MOCK_FIELD_PLATE}*"))
            {
                LicensePlateValidationBehavior licensePlateBehavior = new LicensePlateValidationBehavior();
                licensePlateBehavior.CheckLicensePlate = true;
                lineControl.Behaviors.Add(licensePlateBehavior);
            }

            // The help label takes grid row 1, under the title and entry that share row 0.
            if (hasHelp)
            {
                lineControl.lblHelp = new Label()
                {
                    Style = baseControl.Resources.GetStyle("GreyLabelSmall"),
                    Text = help,
                    IsVisible = hasHelp,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 3, 0, 0)
                };
                grid.Children.Add(lineControl.lblHelp, 0, 1);
            }

            lineControl.Focused += (sender, e) =>
            {
                lineControl.BorderColor = Color.FromHex("ffcc00");
            };
            lineControl.Unfocused += (sender, e) =>
            {
                lineControl.BorderColor = Color.FromHex("dddddd");
            };

            // On UWP the question appears as the entry's placeholder and the title stays hidden
            // until text exists. Other platforms always show the title and use no placeholder.
            if (Device.RuntimePlatform.Equals(Device.UWP))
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

            // The title is lifted above the entry once text exists, so taps on it are forwarded to
            // the entry to give it focus.
            TapGestureRecognizer focusGesture = new TapGestureRecognizer();
            focusGesture.Tapped += (sender, e) =>
            {
                lineControl.Unfocus();
                lineControl.Focus();
            };

            // Raised to 5 on Android to offset the title's 5-unit bottom margin in the lift
            // target.
            int bottomPadding = 0;
            Label title = new Label
            {
                Style = baseControl.Resources.GetStyle("GreyLabel"),
                Text = question
            };

            if (Device.RuntimePlatform.Equals(Device.UWP))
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

            if (Device.RuntimePlatform.Equals(Device.Android))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }

            title.GestureRecognizers.Add(focusGesture);

            // Per-field state captured by the handlers below. doLabelTranslation is true while the
            // title is raised, and labelLastY is the title's Y before it was raised, used as the
            // return position.
            double labelLastY = 0;
            bool doLabelTranslation = false;
            lineControl.TextChanged += (sender, e) =>
            {
                try
                {
                    // This runs on every change, including the default text assigned at the end of
                    // this method, and before any animation logic.
                    result?.Invoke(lineControl.Text, questionId);

                    // Only the switch between empty and non-empty moves the title. For example, ""
                    // to "A" raises it, "A" to "AB" does nothing, and "AB" to "" lowers it back to
                    // labelLastY.
                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        if (!doLabelTranslation)
                        {
                            doLabelTranslation = true;
                            if (Device.RuntimePlatform.Equals(Device.UWP))
                            {
                                title.IsVisible = true;
                                lineControl.Placeholder = string.Empty;
                            }
                            title.VerticalTextAlignment = TextAlignment.End;
                            labelLastY = title.Y;
                            title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250, Easing.SpringOut);
                        }
                    }
                    else if (doLabelTranslation)
                    {
                        doLabelTranslation = false;
                        title.VerticalTextAlignment = TextAlignment.End;
                        title.TranslateTo(title.X, labelLastY, 250, Easing.SpringIn);
                        if (Device.RuntimePlatform.Equals(Device.UWP))
                        {
                            title.IsVisible = false;
                            lineControl.Placeholder = question;
                        }
                    }

                    // Reports error code 4 with the limit filled into the message. For example,
                    // with a limit of 8, typing a ninth character shows the message with 8.
                    if (_maxLenght > 0 && e.NewTextValue.Length > _maxLenght)
                    {
                        baseControl.SetError(string.Format(AppResources.Report_InputText_MaxLengthReached_Error, _maxLenght), 4);
                    }
                }
                catch (Exception)
                {
                }
            };

            // Re-applies the raised position when the entry is re-laid out with text present, so
            // the title stays above the new height. labelLastY is left unchanged.
            lineControl.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals("Height") && !string.IsNullOrEmpty(lineControl.Text))
                    title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250, Easing.SpringOut);
            };
            grid.Children.Add(title, 0, 0);
            if (container != null)
            {
                grid.Children.Add(container, 0, 0);
            }
            else
            {
                grid.Children.Add(lineControl, 0, 0);
            }

            baseControl.Container.Children.Add(grid);
            // Assigned after all handlers are attached, so a non-empty default is reported through
            // result and raises the title right away.
            lineControl.Text = defaultValue;

            return baseControl;
        }

        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp = false, string help = null, bool isVisible = true, int _maxLenght = 0, ReportFieldFontSize font = ReportFieldFontSize.Default)
        {
            ReportLineEntry lineControl = new ReportLineEntry();
            FieldControlBase baseControl = GetBaseControl(lineControl, lineControl, null, questionId, question, defaultValue, isMandatory, result, keyboard, hasHelp, help, isVisible, _maxLenght, font);
            lineControl._baseControl = baseControl;
            lineControl._questionId = questionId;

            return baseControl;
        }

        /// <summary>
        /// Subscribes only while no view model is held. A change from one non-null context straight
        /// to another keeps the first subscription, and the subscription is released only when the
        /// context becomes null.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            if (_viewModel == null && BindingContext != null)
            {
                if (BindingContext is GenericReportViewModel)
                {
                    _viewModel = (GenericReportViewModel)BindingContext;
                    if (_viewModel != null)
                    {
                        _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                    }
                }
            }
            else if (_viewModel != null && BindingContext == null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel = null;
            }
        }

        /// <summary>
        /// PendingQuestionsIds maps a question id to a message. If this field's id is present its
        /// message is shown with code 0; otherwise the error is cleared with null and code 0.
        /// </summary>
        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (_viewModel == null || string.IsNullOrEmpty(_questionId)) return;
                if (e.PropertyName.Equals(nameof(GenericFormViewModel.PendingQuestionsIds)))
                {
                    if (_viewModel.PendingQuestionsIds.ContainsKey(_questionId))
                        _baseControl.SetError(_viewModel.PendingQuestionsIds[_questionId], 0);
                    else _baseControl.SetError(null, 0);
                }
            }
            catch { }
        }

        /// <summary>
        /// Returns the Medium named size on Android and the Default named size on other platforms.
        /// </summary>
        protected double GetLabelLargeSize()
        {
            if (Device.RuntimePlatform.Equals(Device.Android))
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
            result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            error = action;
        }

        /// <summary>
        /// A null value clears the text. Either way the Text assignment raises TextChanged, so the
        /// result callback and title animation run as if the user had typed.
        /// </summary>
        public void SetValue(ReportControlValue rv)
        {
            if (rv == null)
            {
                Text = string.Empty;
            }
            else
            {
                Text = rv.Value.ToString();
            }
        }

        /// <summary>
        /// Only fields are cleared here. The handlers attached in GetBaseControl keep the result
        /// callback they captured.
        /// </summary>
        public void Dispose()
        {
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            }

            _viewModel = null;
            error = null;
            result = null;
            lblHelp = null;
        }
    }
}
