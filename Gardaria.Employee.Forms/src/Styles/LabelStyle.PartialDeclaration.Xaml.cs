namespace Gardaria.Employee.Forms.Styles
{
    public partial class LabelStyle
    {
    }
}
