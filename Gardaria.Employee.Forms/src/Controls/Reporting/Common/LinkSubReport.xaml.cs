/*
 * Shows a report question as a selectable option that hands the question text and its id to the
 * caller's callback. CreateElement stores the question, id and callback on a new instance and
 * places it in a FieldControlBase container.
 */
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class LinkSubReport : ContentView
    {
        private Action<string, string> result;
        private string questionId;
        private string question;

        public LinkSubReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reports the question text itself, not an answer, together with the id. Nothing happens
        /// when no callback was given.
        /// </summary>
        private void NavigateToOption(object sender, EventArgs e)
        {
            result?.Invoke(this.question, this.questionId);
        }

        public static FieldControlBase CreateElement(string questionId, string question, Action<string, string> result, bool hasHelp = false, string help = null)
        {
            var fieldControlBase = new FieldControlBase(hasHelp, help);
            var option = new LinkSubReport();

            option.questionId = questionId;
            option.question = question;
            option.result = result;

            option.Option.Text = question;

            fieldControlBase.Container.Children.Add(option);

            return fieldControlBase;
        }

    }
}
