namespace Gardaria.Employee.Forms.Controls.Material
{
    /// <summary>
    /// A multi-line Material text field (a text area); like the one-line field it caps the text
    /// at MaxCharacters.
    /// </summary>
    public class MaterialTextView : MaterialTextField
    {
    }
}
