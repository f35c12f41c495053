/*
 * Builds a word-wrapped, styled text label for a reporting form and returns it inside a
 * FieldControlBase, which also receives the help settings.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Gardaria.Employee.Forms.Styles;
using Gardaria.Employee.Forms.Controls.Reporting.Base;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public class LabelView : Label
    {
        public string questionId { get; set; }
        public static FieldControlBase CreateElement(string questionId, string textToShow,
            bool HasHelp = false, bool hasButtonHelp = false, string HelpDescription = null, TextAlignment aligment = TextAlignment.Center, NamedSize size = NamedSize.Small)
        {
            var fieldBase = new FieldControlBase(HasHelp, hasButtonHelp, HelpDescription, null);

            var label = new LabelView();
            // The merged dictionary supplies the style keys looked up below.
            label.Resources.MergedDictionaries.Add(new BaseStyle());
            label.Text = textToShow;
            label.HorizontalTextAlignment = aligment;
            label.LineBreakMode = LineBreakMode.WordWrap;
            // Only Micro selects the micro style; every other size, including the default Small,
            // gets TitleSubSection.
            label.Style = size.Equals(NamedSize.Micro) ? (Style)label.Resources["TitleSubSectionMicro"] : (Style)label.Resources["TitleSubSection"];
            // The caller receives the wrapper, not the label itself.
            fieldBase.Container.Children.Add(label);

            return fieldBase;
        }
    }
}
