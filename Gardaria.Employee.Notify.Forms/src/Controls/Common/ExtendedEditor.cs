/*
 * ExtendedEditor is a multi-line Xamarin.Forms Editor used as one question field in a report. The
 * static CreateElement method builds the editor, and GetBaseControl wraps it in a FieldControlBase
 * whose grid lays the question title over the editor, with optional help text underneath. Each
 * text change reports the text and question id through the result callback, and moves the title
 * above the editor while text is present. Once a GenericReportViewModel becomes the binding
 * context, the editor watches PendingQuestionsIds to show or clear the error for its own question
 * id. Dispose detaches that handler and drops the stored callbacks.
 */
using System;
using System.ComponentModel;
using Behaviors;
using MvvmCross.ViewModels;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.MVVM.ViewModels;
using Gardaria.Employee.Notify.Resources;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Common
{
    public class ExtendedEditor : Editor, IReportControl, IDisposable
    {
        protected static readonly Color HintColor = Color.FromHex("#999999");
        /// <summary>
        /// Applied as the editor's text color in GetBaseControl.
        /// </summary>
        static readonly Color UserDataColor = Color.FromHex("#333333");

        /// <summary>
        /// Set only the first time the binding context is a GenericReportViewModel. It holds the
        /// PropertyChanged subscription that Dispose, or a null binding context, removes.
        /// </summary>
        protected GenericReportViewModel _viewModel;
        private string _questionId;
        protected Label lblHelp;
        /// <summary>
        /// The wrapper returned by GetBaseControl, assigned by CreateElement after construction.
        /// The view model handler shows or clears errors through it.
        /// </summary>
        private FieldControlBase _baseControl { get; set; }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            // Subscription happens only while no view model is held, so a later non-null context
            // keeps the first view model and never subscribes twice.
            if (_viewModel == null && BindingContext != null)
            {
                if (BindingContext is GenericReportViewModel)
                {
                    _viewModel = (GenericReportViewModel) BindingContext;
                    if (_viewModel != null) _viewModel.PropertyChanged += _viewModel_PropertyChanged;
                }                
            }
            else if (_viewModel != null && BindingContext == null)
            {
                _viewModel.PropertyChanged -= _viewModel_PropertyChanged;
                _viewModel = null;
            }            
        }

        /// <summary>
        /// Reacts only to PendingQuestionsIds notifications. If the dictionary contains this
        /// editor's question id, that entry's value is shown as the error; otherwise the error is
        /// cleared with null. Both calls pass code 0, and any exception is swallowed.
        /// </summary>
        private void _viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Returns early for an editor that has no question id yet, which is the case until
                // CreateElement has finished.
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
        /// Unsubscribes from the view model and releases both callbacks, so the editor stops
        /// reporting text and errors to its owner.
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
        }

        /// <summary>
        /// When called from CreateElement, lineControl and control are the same editor. The grid
        /// has one star-width column and two auto-height rows: the title and editor share row 0,
        /// and help text goes in row 1.
        /// </summary>
        public static FieldControlBase GetBaseControl(ExtendedEditor lineControl, IReportControl control, string questionId, string question, string defaultValue, bool isMandatory,
                                               Action<string, string> result, Keyboard keyboard, bool hasHelp, string help, bool isVisible, int _maxLenght, ReportFieldFontSize font)
        {
            var baseControl = new FieldControlBase(hasHelp, help, control);
            baseControl.IsVisible = isVisible;
            if (isMandatory)
            {
                // FieldControlBase marks the question text as mandatory before it is used as the
                // title.
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }
            Grid mainGrid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection
                {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions = new RowDefinitionCollection
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Margin = new Thickness(0, 0, 0, 0),
                VerticalOptions = LayoutOptions.StartAndExpand                
            };

            lineControl.Margin = new Thickness(0, 0, 0, 0);
            // Text changes go to the caller's result action, and errors are routed to
            // baseControl.SetError.
            lineControl.AssignResult(result);
            lineControl.AssignError(baseControl.SetError);
            lineControl.Keyboard = keyboard;


            // Zero or a negative value means no limit. A positive value adds the length behavior
            // and enables the max-length error in TextChanged.
            if (_maxLenght > 0)
            {
                lineControl.Behaviors.Add(new MaxLengthValidatorEditorBehavior { MaxLength = _maxLenght });
            }
            if (hasHelp)
            {
                var msHelp = new StackLayout();
                lineControl.lblHelp = new Label()
                { Style = baseControl.Resources.GetStyle("GreyLabelSmall"), Text = help, IsVisible = hasHelp };
                lineControl.lblHelp.VerticalOptions = LayoutOptions.Start;
                lineControl.lblHelp.Margin = new Thickness(0, 0, 0, 0);
                msHelp.Children.Add(lineControl.lblHelp);
                mainGrid.Children.Add(msHelp, 0, 1);                
            }

            // The border is highlighted while focused. On losing focus it turns light if the
            // editor is empty, or darker if text was entered.
            lineControl.Focused += (sender, e) =>
            {
                lineControl.BorderColor = Color.FromHex("ffcc00");
            };
            lineControl.Unfocused += (sender, e) =>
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
            lineControl.TextColor = UserDataColor;
            lineControl.VerticalOptions = LayoutOptions.End;

            var labelTap = new TapGestureRecognizer();
            // Tapping the question title calls Unfocus before Focus, moving focus into the editor.
            labelTap.Tapped += (sender, e) =>
            {
                lineControl.Unfocus();
                lineControl.Focus();
            };
            // The title is hidden on UWP. The "LineCheck_Observations" question starts with the
            // small font, and all other questions start with the large one.
            var title = new Label
            {
                Style = baseControl.Resources.GetStyle("GreyLabel"),
                Text = question,
                IsVisible = Device.RuntimePlatform.Equals("UWP") ? false : true,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.Center,
                BackgroundColor = Xamarin.Forms.Color.Transparent,
                FontSize = questionId.Equals("LineCheck_Observations") ? lineControl.GetLabelSmallSize() : lineControl.GetLabelLargeSize()
            };

            if (Device.RuntimePlatform.Equals("Android"))
            {
                title.Margin = new Thickness(0, 0, 0, 0);
            }

            title.GestureRecognizers.Add(labelTap);

            // Both variables are captured by the handlers below, so each created field has its own
            // copy. doLabelTranslation records whether the title is currently moved up, and
            // labelLastY records where it started.
            double labelLastY = 0;
            bool doLabelTranslation = false;
            // On every change the text is reported with the question id. The first non-empty text
            // shrinks the title to 12, saves its Y, and moves it up by the editor height over 250
            // ms. Emptying the text moves it back to the saved Y and restores its size. For
            // example, typing "a" into an empty editor 40 high moves the title to Y -40, and
            // deleting the "a" returns it.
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

                            title.FontSize = lineControl.GetLabelSmallSize();
                            title.VerticalTextAlignment = TextAlignment.End;
                            labelLastY = title.Y;
                            title.TranslateTo(title.X, -lineControl.Height, 250, Easing.SpringOut);
                        }
                    }
                    else
                    {
                        if (questionId.Equals("LineCheck_Observations"))
                        {
                            title.FontSize = lineControl.GetLabelSmallSize();
                        }

                        if (doLabelTranslation)
                        {
                            doLabelTranslation = false;

                            title.FontSize = questionId.Equals("LineCheck_Observations") ? lineControl.GetLabelSmallSize() : lineControl.GetLabelLargeSize();
                            title.VerticalTextAlignment = questionId.Equals("LineCheck_Observations") && Device.RuntimePlatform.Equals("iOS") ? TextAlignment.Start : TextAlignment.Center;
                            title.TranslateTo(title.X, labelLastY, 250, Easing.SpringIn);
                        }
                    }

                    if (_maxLenght > 0)
                    {
                        if (e.NewTextValue.Length > _maxLenght)
                        {
                            // Reports the formatted max-length message with code 4 whenever the
                            // new text is longer than the limit.
                            baseControl.SetError(string.Format(AppResources.Report_InputText_MaxLengthReached_Error, _maxLenght), 4);
                        }
                    }
                }
                catch (Exception)
                {

                }
            };
            // While text is present, a height change keeps the title above the editor and sizes
            // the grid to match. For example, if the editor grows from 40 to 80 as lines are
            // added, the title moves to -80 and the grid's HeightRequest becomes 80.
            lineControl.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName.Equals(HeightProperty.PropertyName) && !string.IsNullOrEmpty(lineControl.Text))
                {
                    title.TranslateTo(title.X, -lineControl.Height, 250, Easing.SpringOut);
                    mainGrid.HeightRequest = lineControl.Height;
                }
            };

            var lineControlStack = new StackLayout();
            lineControlStack.Children.Add(lineControl);
            // The title and the editor stack occupy the same cell. The editor is added later, so
            // it sits above the title, and its transparent background (set in the constructor)
            // keeps the title visible behind it.
            mainGrid.Children.Add(title, 0, 0);
            mainGrid.Children.Add(lineControlStack, 0, 0);
            baseControl.Container.Children.Add(mainGrid);
            // The text is set after all handlers are attached. A non-empty default therefore goes
            // through TextChanged, which reports it through result and lifts the title.
            lineControl.Text = defaultValue;
            return baseControl;

        }

        /// <summary>
        /// Entry point for building a field. The question id and base control are stored after
        /// GetBaseControl returns, and only from then on do view model error updates reach this
        /// editor.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, Keyboard keyboard, bool hasHelp = false, string help = null, bool isVisible = true, int _maxLenght = 0, ReportFieldFontSize font = ReportFieldFontSize.M)
        {
            var lineControl = new ExtendedEditor
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            var baseControl = GetBaseControl(lineControl, lineControl, questionId, question, defaultValue, isMandatory, result, keyboard, hasHelp, help, isVisible, _maxLenght, font);

            lineControl._baseControl = baseControl;
            lineControl._questionId = questionId;
            return baseControl;
        }

        #region Configuration

        /// <summary>
        /// These bindable properties are stored through GetValue and SetValue, so they can be bound
        /// or styled, and all default to two-way binding.
        /// </summary>
        public static readonly BindableProperty FontProperty = BindableProperty.Create(nameof(Font), typeof(Font), typeof(ExtendedEditor), default(Font), BindingMode.TwoWay, null, null, null, null, null);

        public Font Font
        {
            get
            {
                return (Font)GetValue(FontProperty);
            }
            set
            {
                SetValue(FontProperty, value);
            }
        }

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(ExtendedEditor), Color.Black, BindingMode.TwoWay);

        public Color BorderColor
        {
            get
            {
                return (Color)GetValue(BorderColorProperty);
            }
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }

        /// <summary>
        /// The new modifier hides Editor's own FontSizeProperty. The FontSize property below reads
        /// and writes this class's property, not the base Editor's.
        /// </summary>
        public static new readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ExtendedEditor), Font.Default.FontSize, BindingMode.TwoWay);

        public double FontSize
        {
            get
            {
                return (double)GetValue(FontSizeProperty);
            }
            set
            {
                SetValue(FontSizeProperty, value);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// The editor re-measures after every text change so its height can follow the content.
        /// That height change is what the Height handler in GetBaseControl reacts to.
        /// </summary>
        public ExtendedEditor()
        {
            TextChanged += (sender, e) =>
            {
                InvalidateMeasure();
            };

            // Starts with the same light border used for an empty, unfocused editor.
            BorderColor = Color.FromHex("dddddd");
            BackgroundColor = Color.Transparent;
        }

        #endregion

        #region Auxiliar


        /// <summary>
        /// On Android the large size is the Medium named size for Editor; on other platforms it is
        /// the Default size. The small size is fixed at 12.
        /// </summary>
        protected double GetLabelLargeSize()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                return Device.GetNamedSize(NamedSize.Medium, typeof(Editor));
            }
            return Device.GetNamedSize(NamedSize.Default, typeof(Editor));
        }

        protected double GetLabelSmallSize()
        {
            return 12;
        }

        #endregion

        #region Validation

        private Action<string, string> result;

        private Action<string, int> error;

        #endregion

        #region IReportControl

        private void AssignResult(Action<string, string> action)
        {
            result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            error = action;
        }

        /// <summary>
        /// A null value clears the text, and any other value is shown through its ToString. Setting
        /// Text raises TextChanged, so the value is reported through result and the title moves
        /// accordingly.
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


        #endregion
    }
}
