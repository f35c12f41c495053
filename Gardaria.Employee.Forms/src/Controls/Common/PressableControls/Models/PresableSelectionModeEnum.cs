/*
 * Chooses whether pressable controls allow one selected item or several.
 */
namespace Gardaria.Employee.Forms.Controls.Common.PressableControls.Models
{
    public enum PresableSelectionModeEnum
    {
        SingleChoice, MultiChoice
    }
}
