/*
 * Places title bar content at the start, in the center or at the end.
 */
namespace Gardaria.Employee.Forms.Enums
{
    public enum TitleBarAlignment
    {
        Start,
        Center,
        End
    }
}
