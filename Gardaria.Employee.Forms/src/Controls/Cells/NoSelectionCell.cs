using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Cells
{
    /// <summary>
    /// A list cell that shows no selection: tapping it leaves no highlight (the platform draws
    /// it with a transparent selection), and the list's selected item is cleared again.
    /// </summary>
    public class NoSelectionCell : ViewCell
    {
        protected override void OnTapped()
        {
            base.OnTapped();
            if (Parent is ListView listView)
            {
                listView.SelectedItem = null;
            }
        }
    }
}
