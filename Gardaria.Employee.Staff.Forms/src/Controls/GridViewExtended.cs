/*
 * Subclasses the shared GridView, adding nothing beyond calling its parameterless base
 * constructor.
 */
using Gardaria.Employee.Forms.Controls.GridView;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Controls
{
    public class GridViewExtended : GridView
    {
        public GridViewExtended() : base()
        {
        }
    }
}
