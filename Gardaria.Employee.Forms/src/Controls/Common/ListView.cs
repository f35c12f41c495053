using System.Windows.Input;
using Xamarin.Forms;

namespace Gardaria.Employee.Forms.Controls.Common
{
    /// <summary>
    /// A list that runs <see cref="ItemClickCommand"/> with the tapped item (if the command can
    /// run), besides the usual ItemTapped event and selection.
    /// </summary>
    public class ListView : Xamarin.Forms.ListView
    {
        public static readonly BindableProperty ItemClickCommandProperty = BindableProperty.Create(nameof(ItemClickCommand),
                                                                                                   typeof(ICommand),
                                                                                                   typeof(ListView),
                                                                                                   null);

        public ListView()
        {
            ItemTapped += (sender, e) =>
            {
                if (ItemClickCommand != null && ItemClickCommand.CanExecute(e.Item))
                {
                    ItemClickCommand.Execute(e.Item);
                }
            };
        }

        public ICommand ItemClickCommand
        {
            get => (ICommand)GetValue(ItemClickCommandProperty);
            set => SetValue(ItemClickCommandProperty, value);
        }
    }
}
