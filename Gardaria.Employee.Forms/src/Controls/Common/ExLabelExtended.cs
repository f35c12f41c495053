/*
 * Subclasses Label with an empty constructor, adding no behaviour of its own.
 */
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    public class ExLabelExtended : Label
    {
        public ExLabelExtended()
        {
        }
    }
}
