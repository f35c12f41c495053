using System;
using System.Linq;
using Gardaria.Employee.Notify.Forms.Pages.Base;
using Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Gardaria.Employee.Notify.Forms.Pages.Reports.FlightReport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlightReportListPage : BaseNotifyPage
    {
        public FlightReportListPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A tapped report row opens that report's detail.
        /// </summary>
        private void OnTapped(object sender, EventArgs e)
        {
            if (sender is ViewCell cell
                && BindingContext.DataContext is FlightReportListViewModel viewModel
                && viewModel.ReportDetailCommand.CanExecute(cell.BindingContext))
            {
                viewModel.ReportDetailCommand.Execute(cell.BindingContext);
            }
        }

        /// <summary>
        /// A left swipe on a row uncovers its facility detail panel (the row's layout holding the
        /// close gesture).
        /// </summary>
        private void OnSwiped(object sender, SwipedEventArgs e)
        {
            var detailPanel = FindDetailPanel(sender as Layout<View>);
            if (detailPanel != null)
            {
                detailPanel.IsVisible = true;
            }
        }

        /// <summary>
        /// Tapping the facility detail panel covers it again.
        /// </summary>
        private void CloseFacilityDetailTapped(object sender, EventArgs e)
        {
            if (sender is View detailPanel)
            {
                detailPanel.IsVisible = false;
            }
        }

        /// <summary>
        /// The first layout under the row, depth first, that carries a tap gesture: the facility
        /// detail panel.
        /// </summary>
        private static View FindDetailPanel(Layout<View> row)
        {
            if (row == null)
            {
                return null;
            }

            foreach (var child in row.Children)
            {
                if (child.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
                {
                    return child;
                }

                var nested = FindDetailPanel(child as Layout<View>);
                if (nested != null)
                {
                    return nested;
                }
            }

            return null;
        }
    }
}
