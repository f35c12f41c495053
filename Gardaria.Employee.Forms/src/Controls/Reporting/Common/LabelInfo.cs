/*
 * A read-only report field that shows a value in a LabelInfo beneath a bold, micro-size question
 * title, both in the same grid cell. CreateElement wires a property-change handler. Changes to the
 * value's Text are passed with the question id to the result callback. Height changes while text
 * is present lift the title above the value. FontSize hides the Label member of the same name, and
 * its setter writes both its own bindable property and the base font size.
 */
using System;
using Gardaria.Employee.Forms.Behaviors;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Gardaria.Employee.Forms.Helpers;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public class LabelInfo: Label
    {
        public LabelInfo(){ }

        /// <summary>
        /// The setter only runs when called through a LabelInfo reference. A caller holding a plain
        /// Label reference sets just the base property.
        /// </summary>
        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set
            {
                SetValue(FontSizeProperty, value);
                base.FontSize = value;
            }
        }

        /// <summary>
        /// Grey used for both the title and the value text.
        /// </summary>
        private static readonly Color HintColor = Color.FromHex("#333333");

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(LabelInfo), Font.Default.FontSize);

        public static FieldControlBase CreateElement
        (
            string questionId,
            string question,
            string defaultValue,
            bool isMandatory,
            Action<string, string> result,
            bool hasHelp = false,
            string help = null
        )
        {
            // Unlike the editor, this control passes no report control into the base, and it adds
            // left and top padding of 10.
            var baseControl = new FieldControlBase(hasHelp, help);

            baseControl.Padding = new Thickness(10, 10, 0, 0);

            if (isMandatory)
            {
                question = FieldControlBase.MarkQuestionAsMandatory(question);
            }


            // Only row 0 is used, so the Auto second row stays empty.
            var mainGrid = new Grid
            {
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } },
                RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Star },
                        new RowDefinition { Height = GridLength.Auto }
                    },
                Margin = new Thickness(0, 0, 0, 0)
            };

            var title = new Label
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

            var control = new LabelInfo();
            control.Margin = new Thickness(0, 10, 0, 0);
            control.AssignResult(result);
            control.AssignError(baseControl.SetError);

            control.FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)); 
            control.TextColor = HintColor;
            control.VerticalOptions = LayoutOptions.End;

            int bottomPadding = 0;

            if (Device.RuntimePlatform.Equals("Android"))
            {
                title.Margin = new Thickness(0, 0, 0, 5);
                bottomPadding = 5;
            }

            // The title is already visible on every platform, so UWP keeps its title here, unlike
            // the editor.
            if (Device.RuntimePlatform.Equals("UWP"))
            {
                title.IsVisible = true;
            }

            title.VerticalTextAlignment = TextAlignment.End;

            // A Height change with empty text matches neither branch and does nothing. Text
            // changes always go to the result callback.
            control.PropertyChanged += (sender, e) => {
                if (e.PropertyName.Equals(nameof(control.Height)) && !string.IsNullOrEmpty(control.Text))
                {
                    title.TranslateTo(title.X, -control.Height + bottomPadding, 250, Easing.SpringOut);
                }
                else if (e.PropertyName.Equals(nameof(control.Text)))
                {
                    result?.Invoke(control.Text, questionId);
                }
            };
            mainGrid.Children.Add(title, 0, 0);
            mainGrid.Children.Add(control, 0, 0);

            baseControl.Container.Children.Add(mainGrid);

            // Assigned after the handler so that a default differing from the current text is
            // reported through the result callback.
            control.Text = defaultValue;

            return baseControl;
        }

        /// <summary>
        /// These fields hold the callbacks. The property-change handler above uses the captured
        /// result parameter instead.
        /// </summary>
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
    }
}
