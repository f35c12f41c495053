using Gardaria.Employee.Forms.Controls.GridView;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A GridView cell whose view is built by its template: the height it renders at follows the
    /// height its view asks for, whenever the view or that request changes.
    /// </summary>
    public class GridViewXamlCell : FastGridCell
    {
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (propertyName == nameof(View) && View != null)
            {
                View.SizeChanged -= OnViewSizeChanged;
                View.SizeChanged += OnViewSizeChanged;
                UpdateRenderHeight();
            }
        }

        private void OnViewSizeChanged(object sender, System.EventArgs e)
        {
            UpdateRenderHeight();
        }

        private void UpdateRenderHeight()
        {
            if (View.HeightRequest > 0)
            {
                RenderHeight = View.HeightRequest;
            }
            else if (View.Height > 0)
            {
                RenderHeight = View.Height;
            }
        }
    }
}
