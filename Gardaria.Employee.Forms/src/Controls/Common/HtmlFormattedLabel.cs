using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A label whose text is HTML (a notification body): it is shown as formatted HTML text.
    /// </summary>
    public class HtmlFormattedLabel : ExLabel
    {
        public HtmlFormattedLabel()
        {
            TextType = TextType.Html;
        }
    }
}
