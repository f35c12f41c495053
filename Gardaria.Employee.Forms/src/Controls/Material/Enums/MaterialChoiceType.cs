/*
 * Tells a choice control whether one option or several may be chosen.
 */
namespace Gardaria.Employee.Forms.Controls.Material.Enums
{
    public enum MaterialChoiceType
    {
        SingleChoice, MultipleChoice
    }
}
