using Android.Views;

namespace Gardaria.Employee.Droid.RecyclerViews.Base
{
    /// <summary>
    /// An adapter that also fills a header view kept outside the list, showing a copy of one of its
    /// items.
    /// </summary>
    public interface IStickyHeader
    {
        /// <summary>
        /// Shows the item in the header view.
        /// </summary>
        void FillHeader(object headerItem, View headerView);

        /// <summary>
        /// The header view last filled, or null before the first fill.
        /// </summary>
        View GetHeader();
    }
}
