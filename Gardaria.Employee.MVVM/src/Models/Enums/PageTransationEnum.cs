namespace Gardaria.Employee.MVVM.Models.Enums
{
    /// <summary>
    /// Animation played when a page is pushed or popped.
    /// </summary>
    public enum PageTransationEnum
    {
        PageIn_ColorCapStroke
    }
}
