/*
 * Builds a thin divider: CreateElement puts a 1-unit-high Separator inside a FieldControlBase with
 * 10 units of horizontal padding and returns that wrapper for adding to a report layout.
 */
using Gardaria.Employee.Forms.Controls.Reporting.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Reporting.Common
{
    public class Separator : BoxView
    {
        public static FieldControlBase CreateElement()
        {
            var baseControl = new FieldControlBase
            {
                Padding = new Thickness(10, 0),
            };

            var separator = new Separator()
            {
                HeightRequest = 1,
                BackgroundColor = Color.FromHex("#e7e7e7"),
            };

            baseControl.Container.Children.Add(separator);

            return baseControl;
        }
    }
}
