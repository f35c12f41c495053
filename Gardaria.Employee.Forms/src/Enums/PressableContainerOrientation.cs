/*
 * Stacks pressable items either in a column or in a row.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum PressableContainerOrientation
    {
        Vertical,
        Horizontal
    }
}
