namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// The label of the message dialogs; a separate type so the platforms can draw it with their
    /// own text view.
    /// </summary>
    public class CustomLabel : ExLabel
    {
    }
}
