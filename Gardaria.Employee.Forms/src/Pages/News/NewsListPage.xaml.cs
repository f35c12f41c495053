/*
 * Code-behind for a news list page on MvxBasePage that loads its compiled XAML and exposes four
 * corner flags.
 */
using MvvmCross.Forms.Views;
using Gardaria.Employee.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Forms.Pages.News {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsListPage : MvxBasePage {
        /// <summary>
        /// The getter always returns this one array instance, but its elements can still be
        /// changed.
        /// </summary>
        public bool[] Corners { get; } = { false, true, true, false };

        public NewsListPage() {
            InitializeComponent();
        }
    }
}
