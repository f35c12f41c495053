/*
 * Adds an arrow to the label-based expandable container and turns it whenever the collapsed state
 * changes.
 */
using Gardaria.Employee.Forms.Enums;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Layouts
{
    public partial class LabelArrowExpandableContainer : LabelExpandableContainer
    {
        public LabelArrowExpandableContainer()
        {
            InitializeComponent();
        }

        public override void CollapseChanged(bool newValue)
        {
            base.CollapseChanged(newValue);
            // Turns the arrow to 180 degrees when newValue is true and back to 0 otherwise, after
            // the base class has handled the change.
            Arrow.RotateTo(newValue ? 180 : 0, easing: Easing.Linear);
        }
    }
}
