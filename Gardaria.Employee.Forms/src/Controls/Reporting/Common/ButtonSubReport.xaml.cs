/*
 * Builds a tappable question button inside a FieldControlBase container, in one of two modes. One
 * factory wires a callback that receives the question text and its id. The other marks the button
 * as a phone button, so clicks pass a stored number to a separate callback instead. The isPhone
 * flag routes each click, and the first size change doubles the button's height once.
 */
using System;
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public partial class ButtonSubReport : ContentView
    {
        #region Variables
        Action<string, string> result;
        Action<string> telAction;
        string questionId;
        string question;
        string phoneNumber;
        /// <summary>
        /// Picks which callback a click uses; only the phone factory sets it, so the factories
        /// never assign both callbacks on one instance.
        /// </summary>
        bool isPhone = false;
        #endregion


        public static FieldControlBase CreateElement(string questionId, string question, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            FieldControlBase input = new FieldControlBase(hasHelp, help);

            ButtonSubReport element = new ButtonSubReport
            {
                questionId = questionId,
                question = question,
                result = result
            };

            element.Option.Text = question;
            input.Container.Children.Add(element);

            return input;
        }

        public static FieldControlBase CreateElement(string questionId, string question, string phoneNumber, Action<string> result, bool hasHelp = false, string help = null)
        {
            FieldControlBase input = new FieldControlBase(hasHelp, help);

            ButtonSubReport element = new ButtonSubReport
            {
                questionId = questionId,
                question = question,
                telAction = result,
                isPhone = true,
                phoneNumber = phoneNumber
            };

            element.Option.Text = question;
            input.Container.Children.Add(element);

            return input;
        }

        public ButtonSubReport()
        {
            InitializeComponent();

            SizeChanged += ButtonView_SizeChanged;
            Option.Clicked += Option_Clicked;
        }

        private void Option_Clicked(object sender, EventArgs e)
        {
            if (isPhone)
            {
                telAction?.Invoke(phoneNumber);

                return;
            }

            // The question text comes first and the id second, matching the two-string callback's
            // order.
            result?.Invoke(question, questionId);
        }

        private void ButtonView_SizeChanged(object sender, EventArgs e)
        {
            // Unsubscribing first makes the doubling run once; otherwise each resize would double
            // again, e.g. 40 to 80 to 160.
            SizeChanged -= ButtonView_SizeChanged;

            Option.HeightRequest = Option.Height * 2;
        }
    }
}
