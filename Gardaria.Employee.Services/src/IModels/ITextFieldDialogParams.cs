/*
 * Holds the input text, placeholder and help text for a text-field dialog.
 */
namespace Gardaria.Employee.Services.IModels
{
    public interface ITextFieldDialogParams
    {
        string InputText { get; set; }
        string Placeholder { get; set; }
        string HelpText { get; set; }
    }
}
