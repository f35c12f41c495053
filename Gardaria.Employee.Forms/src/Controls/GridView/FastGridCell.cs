using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.GridView
{
    /// <summary>
    /// A cell of a GridView. <see cref="RenderHeight"/> is the height the platform gives a header
    /// cell whose view asks for none; -1 while unknown.
    /// </summary>
    public class FastGridCell : ViewCell
    {
        public double RenderHeight { get; set; } = -1;
    }
}
