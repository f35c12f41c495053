/*
 * Selection cell whose separator line turns black when its bound list item asks for a special
 * separator; otherwise the separator keeps whatever color it already has.
 */
using Gardaria.Employee.Forms.Controls.Cells.Base;
using static Gardaria.Employee.MVVM.ViewModels.SelectionViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Controls.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SpecialSeparatorSelectionCell : SelectionCell
    {
        /// <summary>
        /// Defaults to false and binds one-way, from source to cell.
        /// </summary>
        public static BindableProperty HasSpecialSeparatorProperty = BindableProperty.Create(nameof(HasSpecialSeparator),
                                                                                             typeof(bool),
                                                                                             typeof(SpecialSeparatorSelectionCell),
                                                                                             false,
                                                                                             BindingMode.OneWay
            );
        public bool HasSpecialSeparator
        {
            get => (bool)GetValue(HasSpecialSeparatorProperty);
            set => SetValue(HasSpecialSeparatorProperty, value);
        }

        public SpecialSeparatorSelectionCell() => InitializeComponent();

        /// <summary>
        /// The base call runs first so inherited binding-context handling finishes before the
        /// separator is adjusted.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The as-cast with ?. and == true makes a null or non-ListItem context count as having
            // no special separator.
            if ((BindingContext as ListItem)?.HasSepecialSeparator == true)
            {
                Separator.Color = Color.Black;
            }
        }
    }
}
