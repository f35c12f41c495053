/*
 * Holds the comment text and placeholder for an editor question dialog.
 */
namespace Gardaria.Employee.Services.IModels
{
    public interface IEditorQuestionDialogParams
    {
        string Comments { get; set; }
        string Placeholder { get; set; }
    }
}
