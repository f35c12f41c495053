/*
 * A multi-line report input whose question title sits under the editor as a placeholder, then
 * shrinks and slides above it once text is entered. CreateElement builds the editor, and
 * GetBaseControl wraps it in a FieldControlBase with border colours for focus, an optional length
 * limit and an optional help label. After that, CreateElement stores the base control and question
 * id on the editor. When the editor's binding context becomes a GenericReportViewModel, changes to
 * that view model's PendingQuestionsIds show or clear the error for this question. Every text
 * change passes the text and question id to the result callback.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Behaviors;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public class ExtendedEditor : Editor, IReportControl, IDisposable
    {
        protected static readonly Color HintColor = Color.FromHex("#999999");
        private static readonly Color UserDataColor = Color.FromHex("#333333");
        /// <summary>
        /// Taken from the first GenericReportViewModel binding context and kept until the binding
        /// context becomes null.
        /// </summary>
        protected GenericReportViewModel _viewModel;

        /// <summary>
        /// Assigned by CreateElement only after GetBaseControl returns, together with _questionId.
        /// </summary>
        private FieldControlBase _baseControl { get; set; }

        private string _questionId;
        protected Label lblHelp;

        /// <summary>
        /// Subscribes only while no view model is held. A later non-null context of another type or
        /// instance leaves the first subscription in place, and a null context detaches and forgets
        /// it.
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
            else
            {
                if (_viewModel != null && BindingContext == null)
                {
                    _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                    _viewModel = null;
                }
            }
        }

        /// <summary>
        /// Reacts only to PendingQuestionsIds. If that collection has an entry for this question,
        /// the entry is shown as the error with code 0; otherwise SetError(null, 0) clears it. The
        /// _questionId guard also keeps this handler from touching _baseControl on editors not
        /// built through CreateElement.
        /// </summary>
        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (_viewModel == null || string.IsNullOrEmpty(_questionId))
                {
                    return;
                }

                if (e.PropertyName.Equals(nameof(_viewModel.PendingQuestionsIds)))
                {
                    if (_viewModel.PendingQuestionsIds.ContainsKey(_questionId))
                    {
                        _baseControl.SetError(_viewModel.PendingQuestionsIds[_questionId], 0);
                    }
                    else
                    {
                        _baseControl.SetError(null, 0);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
 
        /// <summary>
        /// Detaches the view-model handler and drops the stored callbacks. The TextChanged lambda
        /// built in GetBaseControl keeps its own captured result callback.
        /// </summary>
        public void Dispose()
        {
            if(_viewModel != null)
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
            _viewModel = null;
            error = null;
            result = null;
        }

        /// <summary>
        /// Lays out a two-row grid. Row 0 holds the title and the editor overlaid in the same cell,
        /// and row 1 holds the help label. All handlers capture local state per control.
        /// CreateElement passes the same editor as both lineControl and control.
        /// </summary>
        public static FieldControlBase GetBaseControl(ExtendedEditor lineControl, IReportControl control, string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp, string help, bool isVisible, int _maxLenght, ReportFieldFontSize font)
        {
            var baseControl = new FieldControlBase(hasHelp, help, control);

            baseControl.IsVisible = isVisible;

            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            // Both rows are Auto, so row 1 takes no space when no help label is added.
            var mainGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand
            };

            lineControl.Margin = new Thickness(0, 10, 0, 0);
            // These stored callbacks are separate from the captured result parameter that the
            // TextChanged lambda below invokes.
            lineControl.AssignResult(result);
            lineControl.AssignError(baseControl.SetError);
            lineControl.Keyboard = keyboard;

            // A zero or negative limit adds no behavior and also disables the length error check
            // in TextChanged.
            if (_maxLenght > 0)
            {
                var maskinputBehavior = new MaxLengthValidatorEditorBehavior();
                maskinputBehavior.MaxLength = _maxLenght;
                lineControl.Behaviors.Add(maskinputBehavior);
            }

            #region Help button
            // The help text goes below the editor in row 1 with the small grey style.
            if (hasHelp)
            {
                lineControl.lblHelp = new Label();
                lineControl.lblHelp.Style = baseControl.Resources.GetStyle("GreyLabelSmall");
                lineControl.lblHelp.Text = help;
                lineControl.lblHelp.IsVisible = hasHelp;
                lineControl.lblHelp.VerticalOptions = LayoutOptions.Start;
                lineControl.lblHelp.Margin = new Thickness(0, 0, 0, 0);

                mainGrid.Children.Add(lineControl.lblHelp, 0, 1);
            }
            #endregion

            // While focused the border is yellow. On losing focus it returns to the light grey
            // constructor default if empty, or to a darker grey if text was entered.
            lineControl.Focused += (sender, e) => {
                lineControl.BorderColor = Color.FromHex("ffcc00");
            };

            lineControl.Unfocused += (sender, e) => {
                if (string.IsNullOrEmpty(lineControl.Text))
                {
                    lineControl.BorderColor = Color.FromHex("dddddd");
                }
                else
                {
                    lineControl.BorderColor = Color.FromHex("888888");
                }
            };

            lineControl.TextColor = UserDataColor;
            lineControl.VerticalOptions = LayoutOptions.End;

            var tapGestureRecognizer = new TapGestureRecognizer();

            // Tapping the title moves focus to the editor, unfocusing first so the tap still
            // registers when the editor already has focus.
            tapGestureRecognizer.Tapped += (sender, e) => {
                lineControl.Unfocus();
                lineControl.Focus();
            };

            // Added to the lift offset so that, on Android, the title's 5-unit bottom margin does
            // not crowd the editor.
            int bottomPadding = 0;

            // Hidden on UWP. The question id LineCheck_General_Observations starts with the small
            // 12 size, and every other question starts with the platform's large size.
            var title = new Label
            {
                Style = baseControl.Resources.GetStyle("GreyLabel"),
                Text = question,
                IsVisible = Device.RuntimePlatform.Equals("UWP") == false,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
                BackgroundColor = Color.Transparent,
                FontSize = questionId.Equals("LineCheck_General_Observations") ? lineControl.GetLabelSmallSize() : lineControl.GetLabelLargeSize()
            };
            if (Device.RuntimePlatform.Equals("Android"))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }
            // Tap gesturerecognizer should be added to the label and not the grid as all platforms are not trigering 
            // taps on grid.
            title.GestureRecognizers.Add(tapGestureRecognizer);

            // doLabelTranslation records whether the title is currently lifted, so the animation
            // runs once per empty to non-empty transition rather than on every keystroke.
            double labelLastY = 0;
            bool doLabelTranslation = false;

            // Reports every change. On the first non-empty text the title drops to the small size
            // and animates up by the editor height minus bottomPadding: a 40-high editor on
            // Android moves it to Y = -35 over 250 ms. Clearing the text restores the large size
            // and slides the title back to 0. Exceptions inside the handler are swallowed.
            lineControl.TextChanged += (sender, e) => 
            {
                try
                {
                    result?.Invoke(lineControl.Text, questionId);

                    if (!string.IsNullOrEmpty(e.NewTextValue))
                    {
                        if (!doLabelTranslation)
                        {
                            doLabelTranslation = true;
                            title.FontSize = questionId.Equals("LineCheck_General_Observations") ? lineControl.GetLabelSmallSize() : lineControl.GetLabelSmallSize();
                            title.VerticalTextAlignment = TextAlignment.End;
                            labelLastY = title.Y;
                            title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250, Easing.SpringOut);
                        }
                    }
                    else
                    {
                        if (questionId.Equals("LineCheck_General_Observations"))
                        {
                            title.FontSize = lineControl.GetLabelSmallSize();
                        }

                        if (doLabelTranslation)
                        {
                            doLabelTranslation = false;
                            title.FontSize = lineControl.GetLabelLargeSize();
                            title.VerticalTextAlignment = TextAlignment.End;
                            // Replaces the End alignment just set: only that observations question
                            // on iOS uses Start.
                            title.VerticalTextAlignment = questionId.Equals("LineCheck_General_Observations") && Device.RuntimePlatform.Equals("iOS") ? TextAlignment.Start : TextAlignment.End;
                            title.TranslateTo(title.X, 0, 250, Easing.SpringIn);
                        }
                    }

                    // Error code 4 shows the formatted max-length message. With a limit of 100,
                    // text of 101 characters triggers it.
                    if (_maxLenght > 0 && e.NewTextValue.Length > _maxLenght)
                    {
                        baseControl.SetError(string.Format(Notify.Resources.AppResources.Report_InputText_MaxLengthReached_Error, _maxLenght), 4);
                    }
                }
                catch (Exception)
                {
                }
            };
            // As the editor grows or shrinks with its content, the lifted title follows the new
            // height, and the grid's requested height tracks the editor.
            lineControl.PropertyChanged += (sender, e) => 
            {
                if (e.PropertyName.Equals(nameof(lineControl.Height)) && !string.IsNullOrEmpty(lineControl.Text))
                {
                    title.TranslateTo(title.X, -lineControl.Height + bottomPadding, 250, Easing.SpringOut);
                    mainGrid.HeightRequest = lineControl.Height;
                }
            };

            var wrap = new StackLayout();
            wrap.Children.Add(lineControl);

            // The title is added first, so the editor in the same cell is layered over it, and the
            // title reads as a placeholder until lifted.
            mainGrid.Children.Add(title, 0, 0);
            mainGrid.Children.Add(wrap, 0, 0);

            baseControl.Container.Children.Add(mainGrid);

            // Set last, after the handlers are attached, so a non-empty default already reaches
            // the result callback and lifts the title.
            lineControl.Text = defaultValue;

            return baseControl;
        }

        /// <summary>
        /// The editor fills horizontally and expands vertically. The binding context handler needs
        /// the fields set after GetBaseControl, so it cannot act on the default text assigned
        /// inside it.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp = false, string help = null, bool isVisible = true, int _maxLenght = 0, ReportFieldFontSize font = ReportFieldFontSize.Large)
        {
            var lineControl = new ExtendedEditor()
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var baseControl = GetBaseControl(lineControl, lineControl, questionId, question, defaultValue, isMandatory, result, keyboard, hasHelp, help, isVisible, _maxLenght, font);
            lineControl._baseControl = baseControl;
            lineControl._questionId = questionId;
            return baseControl;
        }

        public static readonly BindableProperty FontProperty =
            BindableProperty.Create(nameof(Font), typeof(Font), typeof(ExtendedEditor), default(Font), BindingMode.OneWay);

        public Font Font
        {
            get => (Font)GetValue(FontProperty);
            set => SetValue(FontProperty, value);
        }

        /// <summary>
        /// Defaults to black, but the constructor and the focus handlers replace the value.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedEditor), Color.Black, BindingMode.OneWay);

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ExtendedEditor), Font.Default.FontSize);

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        /// <summary>
        /// Re-measuring on every text change lets the editor's height follow its line count, which
        /// raises the Height change handled in GetBaseControl.
        /// </summary>
        public ExtendedEditor()
        {
            TextChanged += (sender, e) => { InvalidateMeasure(); };
            BorderColor = Color.FromHex("dddddd");
            BackgroundColor = Color.Transparent;
        }

        /// <summary>
        /// Android uses the Medium named size; all other platforms use Default.
        /// </summary>
        protected double GetLabelLargeSize()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                return Device.GetNamedSize(NamedSize.Medium, typeof(Editor));
            }
            else
            {
                return Device.GetNamedSize(NamedSize.Default, typeof(Editor));
            }
        }

        protected double GetLabelSmallSize()
        {
            return 12;
        }

        private void AssignResult(Action<string, string> action)
        {
            result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            error = action;
        }

        private Action<string, string> result;

        private Action<string, int> error;

        /// <summary>
        /// A null value clears the text. Otherwise the value's string form becomes the text, which
        /// raises TextChanged and so reaches the result callback.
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
    }
}
