/*
 * Multi-line report editor with a 100-unit height request; the constructor keeps the mandatory
 * flag, appends " *" to the placeholder for mandatory fields and sets the starting text.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    /// <summary>
    /// Report custom Text View.
    /// </summary>
    public class ReportTextView : Editor
    {
        public bool IsMandatory { get; set; }

        public string Placeholder { get; set; }

        public ReportTextView(string defaultValue, string placeholder, bool isMandatory)
        {
            IsMandatory = isMandatory;

            if (isMandatory)
            {
                // For example, "Notes" becomes "Notes *".
                placeholder = placeholder + " *";
            }

            Text = defaultValue;
            HeightRequest = 100;
            Placeholder = placeholder;
            VerticalOptions = LayoutOptions.Center;
            HorizontalOptions = LayoutOptions.FillAndExpand;
        }

        public bool Validate()
        {
            // Accepts any content, including empty text.
            return true;
        }
    }
}
