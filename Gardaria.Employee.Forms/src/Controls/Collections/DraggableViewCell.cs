using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Collections
{
    /// <summary>
    /// The cell of an item of a <see cref="VPCollectionView"/>: its View is what the collection
    /// shows for the item (the collection takes the view out of the cell). While the collection has
    /// EnableDragAndDrop on, the platform lets the user drag these cells to another place.
    /// </summary>
    public class DraggableViewCell : ViewCell
    {
    }
}
