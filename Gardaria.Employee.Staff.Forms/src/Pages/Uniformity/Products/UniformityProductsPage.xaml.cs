/*
 * Animates each cell of the products list into view. Before reveal, a cell is made invisible and
 * turned edge-on, around X for the vertical-grid horizontal-flow layout and around Y otherwise.
 * The reveal then fades it in and turns it flat again.
 */
using System.Threading.Tasks;
using Gardaria.Employee.Forms.Controls.Collections;
using Gardaria.Employee.Staff.Forms.Pages.Base;
using Xamarin.Forms;

namespace Gardaria.Employee.Staff.Forms.Pages.Uniformity.Products
{
    public partial class UniformityProductsPage : BaseStaffPage
    {
        public string BackButton => "menu-back.svg";
        public string UniformityOrdersBackgroundImage => "expenses-tasks-home.svg";

        public UniformityProductsPage()
        {
            InitializeNavigationPageProperties();

            InitializeComponent();

            ProductsList.PreRevealAnimationAsync = async (viewCell) =>
            {
                viewCell.View.Opacity = 0;
                // This layout test must match the one in the reveal handler, so the reveal resets
                // the same axis that was turned here.
                if (ProductsList.CollectionLayout == CollectionViewLayout.VerticalGridHorizontalFlow)
                {
                    viewCell.View.RotationX = 90;
                }
                else
                {
                    viewCell.View.RotationY = -90;
                }
                await Task.Delay(200);
            };

            ProductsList.RevealAnimationAsync = async (viewCell) =>
            {
                // The fade and the rotation run one after the other, so each cell takes about 500
                // ms to appear.
                await viewCell.View.FadeTo(1, 250);
                if (ProductsList.CollectionLayout == CollectionViewLayout.VerticalGridHorizontalFlow)
                {
                    await viewCell.View.RotateXTo(0, 250);
                }
                else
                {
                    await viewCell.View.RotateYTo(0, 250);
                }
            };

        }
    }
}
