/*
 * Builds a report field that shows text under a small animated title, wrapped in a
 * FieldControlBase. CreateElement places the title and text label in one grid cell, with optional
 * help below. A PropertyChanged handler on the text label moves the title above the text and sends
 * each text change, with the question id, to the result callback, which SetValue also reaches.
 */
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using System;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public class LabelWithTitle : Label, IReportControl
    {
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(LabelWithTitle), Font.Default.FontSize);

        static readonly Color HintColor = Color.FromHex("#999999");
        static readonly Color UserDataColor = Color.FromHex("#333333");
        /// <summary>
        /// Set by AssignResult, but the handler in CreateElement captures the method's result
        /// parameter rather than this field.
        /// </summary>
        private Action<string, string> result;
        private Action<string, int> error;

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        /// <summary>
        /// Returns the wrapper, not the label. The label goes to the wrapper's constructor, and the
        /// wrapper's SetError becomes its error action. A mandatory question is marked before it
        /// becomes the title.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var eltoReturn = new LabelWithTitle();
            var fcb = new FieldControlBase(hasHelp, help, eltoReturn);

            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            var principalLayout = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection {
                    new ColumnDefinition { Width = GridLength.Star }
                },
                RowDefinitions = new RowDefinitionCollection{
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Auto }
                },
                Margin = new Thickness(0, 10, 0, 0)
            };

            if (hasHelp)
            {
                var lbHelp = new Label
                {
                    Style = fcb.Resources.GetStyle("GreyLabel"),
                    Text = help,
                    IsVisible = hasHelp,
                    VerticalOptions = LayoutOptions.Start,
                    Margin = new Thickness(0, 3, 0, 0)
                };
                // The help label takes the auto-height second row, so it sits below the title and
                // text.
                principalLayout.Children.Add(lbHelp, 0, 1);
            }

            eltoReturn.Margin = new Thickness(0, 10, 0, 0);
            eltoReturn.AssignResult(result);
            eltoReturn.AssignError(fcb.SetError);
            eltoReturn.TextColor = UserDataColor;
            eltoReturn.VerticalOptions = LayoutOptions.End;
            // Extra gap between title and text. It stays 0 except on Android, where it matches the
            // title's 5-unit bottom margin.
            int bottomPadding = 0;

            var title = new Label
            {
                Style = fcb.Resources.GetStyle("GreyLabel"),
                Text = question,
                IsVisible = true,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
                BackgroundColor = Color.Transparent,
                FontSize = GetLabelLargeSize()
            };

            if (Device.RuntimePlatform.Equals("Android"))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }
            if (Device.RuntimePlatform.Equals("UWP"))
            {
                title.IsVisible = true;
            }

            title.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));

            title.VerticalTextAlignment = TextAlignment.End;
            // Lifts the title by the label height less the padding, so a 20-unit label on Android
            // gives -15. At this point the label has not been laid out, so the handler below
            // repeats the move once the height changes.
            title.TranslateTo(title.X, -eltoReturn.Height + bottomPadding, 250, Easing.SpringOut);

            eltoReturn.PropertyChanged += (sender, e) =>
            {
                // A height change moves the title only when there is text, and it never reaches
                // the Text branch.
                if (e.PropertyName.Equals("Height") && !string.IsNullOrEmpty(eltoReturn.Text))
                {
                    title.TranslateTo(title.X, -eltoReturn.Height + bottomPadding, 250, Easing.SpringOut);
                }
                else if (e.PropertyName.Equals("Text"))
                {
                    result?.Invoke(eltoReturn.Text, questionId);
                }
            };

            principalLayout.Children.Add(title, 0, 0);
            // The text label is added after the title in the same cell, so it draws on top and the
            // title is shifted upward rather than given its own row.
            principalLayout.Children.Add(eltoReturn, 0, 0);

            fcb.Container.Children.Add(principalLayout);
            // This is set after the handler is attached, so a non-null default is reported through
            // result straight away. A null default leaves Text unchanged and reports nothing.
            eltoReturn.Text = defaultValue;

            return fcb;
        }

        static double GetLabelLargeSize()
        {
            if (Device.RuntimePlatform.Equals("Android"))
            {
                return Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            }

            return Device.GetNamedSize(NamedSize.Default, typeof(Label));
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
        /// A null value clears the text, and any other value is shown through ToString. Both pass
        /// through the PropertyChanged handler when the text actually changes.
        /// </summary>
        public void SetValue(ReportControlValue rv)
        {
            if (rv == null)
            {
                this.Text = string.Empty;
                return;
            }

            this.Text = rv.Value.ToString();
        }

    }
}
