namespace Gardaria.Employee.Forms.Controls.Collections
{
    /// <summary>
    /// A VPCollectionView laid out as a grid of ColumnCount columns.
    /// </summary>
    public class VPGridView : VPCollectionView
    {
        public VPGridView()
        {
            CollectionLayout = CollectionViewLayout.Grid;
        }
    }
}
