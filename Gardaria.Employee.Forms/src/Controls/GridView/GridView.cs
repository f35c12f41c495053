using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.GridView
{
    /// <summary>
    /// A list shown as a grid of cards: the platform lays the items out in rows of
    /// <see cref="RowHeightTodo"/> units, as many per row as fit cards at least
    /// <see cref="MinItemWidth"/> wide. Item cells are FastGridCell.
    /// </summary>
    public class GridView : ListView
    {
        public static readonly BindableProperty RowHeightTodoProperty = BindableProperty.Create(nameof(RowHeightTodo),
                                                                                                typeof(double),
                                                                                                typeof(GridView),
                                                                                                100d);

        public static readonly BindableProperty MinItemWidthProperty = BindableProperty.Create(nameof(MinItemWidth),
                                                                                               typeof(double),
                                                                                               typeof(GridView),
                                                                                               100d);

        public GridView() : base(ListViewCachingStrategy.RecycleElement)
        {
            HasUnevenRows = true;
            SeparatorVisibility = SeparatorVisibility.None;
        }

        public double RowHeightTodo
        {
            get => (double)GetValue(RowHeightTodoProperty);
            set => SetValue(RowHeightTodoProperty, value);
        }

        public double MinItemWidth
        {
            get => (double)GetValue(MinItemWidthProperty);
            set => SetValue(MinItemWidthProperty, value);
        }
    }
}
