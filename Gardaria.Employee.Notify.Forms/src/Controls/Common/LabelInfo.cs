/*
 * Builds a labeled, display-only report field: a FieldControlBase holding a one-column grid where
 * a bold title and a LabelInfo share the same cell. When the LabelInfo's height changes while it
 * has text, the title slides up above it. Each change of the LabelInfo's text is reported to the
 * caller's result callback along with the question id.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.Forms.Controls.Common
{
    public class LabelInfo : Label
    {
        #region Bindable Properties

        /// <summary>
        /// Defaults to the platform's default font size and is registered under the same name as
        /// Label's own FontSize.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create("FontSize", typeof(double), typeof(LabelInfo), Font.Default.FontSize);

        #endregion

        private static readonly Color HintColor = Color.FromHex("#333333");

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            // Only assignments through this property reach base.FontSize, so a value set by
            // binding lands in FontSizeProperty alone.
            set { SetValue(FontSizeProperty, value); base.FontSize = value; }
        }

        private Action<string, string> result;
        private Action<string, int> error;
        public LabelInfo()
        {
        }

        /// <summary>
        /// The default value is assigned last, after the PropertyChanged handler is attached, so
        /// the caller receives it through result like any later change.
        /// </summary>
        public static FieldControlBase CreateElement(string questionId, string question, string defaultValue, bool isMandatory, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            FieldControlBase control = new FieldControlBase(hasHelp, help) { Padding = new Thickness(10, 10, 0, 0) };

            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }

            Grid grid = new Grid
            {
                ColumnDefinitions = new ColumnDefinitionCollection() { new ColumnDefinition() { Width = GridLength.Star } },
                RowDefinitions = new RowDefinitionCollection() { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = GridLength.Auto } },
                Margin = new Thickness(0, 0, 0, 0)
            };

            Label title = new Label
            {
                Text = question,
                IsVisible = true,
                LineBreakMode = LineBreakMode.WordWrap,
                HorizontalTextAlignment = TextAlignment.Start,
                VerticalTextAlignment = TextAlignment.End,
                BackgroundColor = Color.Transparent,
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                TextColor = HintColor
            };

            LabelInfo labelInfo = new LabelInfo();
            labelInfo.Margin = new Thickness(0, 10, 0, 0);
            labelInfo.AssignResult(result);
            labelInfo.AssignError(control.SetError);
            labelInfo.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label));
            labelInfo.TextColor = HintColor;
            labelInfo.VerticalOptions = LayoutOptions.End;

            int bottomPadding = 0;
            // On Android the title gets a 5-unit bottom margin, and the lift target is moved down
            // by the same 5. For example, a 20-unit-high label moves the title to Y -15 on Android
            // and to -20 elsewhere.
            if (Device.RuntimePlatform.Equals(Device.Android))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }

            if (Device.RuntimePlatform.Equals(Device.UWP))
            {
                title.IsVisible = true;
            }

            title.VerticalTextAlignment = TextAlignment.End;

            labelInfo.PropertyChanged += (sender, e) =>
            {
                // Height changes only lift the title when text is present, so an empty field
                // leaves the title where it is. Callbacks receive the text first and the question
                // id second.
                if (e.PropertyName.Equals("Height") && !string.IsNullOrEmpty(labelInfo.Text))
                    title.TranslateTo(title.X, -labelInfo.Height + bottomPadding, 250, Easing.SpringOut);
                else if (e.PropertyName.Equals("Text"))
                {
                    result?.Invoke(labelInfo.Text, questionId);
                }
            };

            // Both views sit in row 0, column 0 and overlap. The LabelInfo is added second, so it
            // is drawn over the title.
            grid.Children.Add(title, 0, 0);
            grid.Children.Add(labelInfo, 0, 0);

            control.Container.Children.Add(grid);
            // A default equal to the current text raises no property change, so in that case
            // result is not called.
            labelInfo.Text = defaultValue;


            return control;
        }

        private void AssignResult(Action<string, string> action)
        {
            result = action;
        }

        private void AssignError(Action<string, int> action)
        {
            error = action;
        }
    }
}
