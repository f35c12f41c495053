/*
 * Code-behind for a page derived from BaseNotifyPage; its only logic is a constructor that builds
 * the layout declared in XAML.
 */
using FFImageLoading.Svg.Forms;
using Lottie.Forms;
using MvvmCross.Forms.Views;
using Plugin.SharedTransitions;
using Gardaria.Employee.Forms.Controls;
using Gardaria.Employee.Forms.Controls.Common;
using Gardaria.Employee.Notify.Forms.Converters;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.MoreOptions
{
    public partial class SelectionListPage : BaseNotifyPage
    {

        public SelectionListPage()
        {
            // Builds the XAML-declared controls; without this call the page renders empty and
            // named elements stay null.
            InitializeComponent();
        }
    }
}
