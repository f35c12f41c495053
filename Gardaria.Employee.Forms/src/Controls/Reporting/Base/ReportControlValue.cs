/*
 * Holds a report control's value together with its options.
 */
namespace Gardaria.Employee.Forms.Controls.Reporting.Base
{
    public class ReportControlValue
    {
        public object Value { get; set; }

        public object Options { get; set; }

    }
}
