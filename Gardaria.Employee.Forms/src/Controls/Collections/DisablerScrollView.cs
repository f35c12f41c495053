using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Collections
{
    /// <summary>
    /// A scroll view whose scrolling can be switched off (<see cref="IsScrollEnabled"/>); while
    /// off, a requested scroll is ignored.
    /// </summary>
    public class DisablerScrollView : ScrollView
    {
        public static readonly BindableProperty IsScrollEnabledProperty = BindableProperty.Create(nameof(IsScrollEnabled),
                                                                                                  typeof(bool),
                                                                                                  typeof(DisablerScrollView),
                                                                                                  true);

        public bool IsScrollEnabled
        {
            get => (bool)GetValue(IsScrollEnabledProperty);
            set => SetValue(IsScrollEnabledProperty, value);
        }

        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A scroll that arrives while scrolling is off is undone.
            if (!IsScrollEnabled && (propertyName == nameof(ScrollX) || propertyName == nameof(ScrollY)) && (ScrollX != 0 || ScrollY != 0))
            {
                ((IScrollViewController)this).SetScrolledPosition(0, 0);
            }
        }
    }
}
