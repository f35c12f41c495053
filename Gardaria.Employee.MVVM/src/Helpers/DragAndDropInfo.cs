/*
 * Immutable record of a drag-and-drop move, holding the target and source positions plus the
 * dragged content.
 */
namespace Gardaria.Employee.MVVM.Helpers
{
    public class DragAndDropInfo
    {
        public DragAndDropInfo(int to, int from, object content)
        {
            To = to;
            From = from;
            Content = content;
        }
        public int To { get; }
        public int From { get; }
        public object Content { get; }
    }
}
