using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using Gardaria.Employee.Entities.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.Entities.DataModel;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    /// <summary>
    /// List of maintenance-control cases. Tapping an item opens the detail screen, and
    /// pull-to-refresh reloads the list.
    /// </summary>
    public class MocReportListViewModel : BaseViewModel
    {
        #region Constructors

        public MocReportListViewModel(
            IManagementMocReport managementMocReport)
        {
            _managementMocReport = managementMocReport;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Is empty List.
        /// </summary>
        private bool _isEmptyList;

        /// <summary>
        /// The Loading Text.
        /// </summary>
        private string _loadingText;

        /// <summary>
        /// The reports list.
        /// </summary>
        private List<MocListItem> _reports;

        /// <summary>
        /// I Moc Report Management.
        /// </summary>
        private readonly IManagementMocReport _managementMocReport;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the IsEmptyList property value.
        /// </summary>
        /// <value>The IsEmptyList property value.</value>
        public bool IsEmptyList
        {
            get => _isEmptyList;
            set => SetProperty(ref _isEmptyList, value);
        }
        /// <summary>
        /// Gets or sets the LoadingText property value.
        /// </summary>
        /// <value>The LoadingText property value.</value>
        public string LoadingText
        {
            get => _loadingText;
            set => SetProperty(ref _loadingText, value);
        }

        /// <summary>
        /// Gets or sets the Reports property value.
        /// </summary>
        /// <value>The Reports property value.</value>
        public List<MocListItem> Reports
        {
            get => _reports;
            set => SetProperty(ref _reports, value);
        }
        #endregion

        #region Commands

        public IMvxCommand<MocListItem> GoDetailReportCommand => new MvxCommand<MocListItem>(GoDetailReport);
        /// <summary>
        /// Gets the navigates to First Step New Report command.
        /// </summary>
        /// <value>The navigates to First Step New Report command.</value>
        public IMvxCommand NewReportCommand => new MvxCommand(NewReport);

        /// <summary>
        /// Gets the refresh reports command.
        /// </summary>
        /// <value>The refresh reports command.</value>
        public MvxAsyncCommand RefreshMocCasesCommand => new MvxAsyncCommand(RefreshMocListAsync);


        #endregion

        #region Base Methods

        /// <summary>
        /// Initializes the view model.
        /// </summary>
        public override async Task InitializeAsync()
        {
            await LoadMocListAsync();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Loads the moc reports.
        /// </summary>
        private async Task LoadMocsAsync()
        {
            // Any load error shows a snack and sets Reports to null, so the list view must accept
            // a null source.
            try
            {
                Reports = await _managementMocReport.GetMocListAsync();
            }
            catch (System.Exception)
            {
                SnackBarService.ShowSnack("Unable to get incidents. Please retry later.", null, null,
                    null, Color.FromRgb(210, 70, 12), bottom: 80);
                Reports = null;
            }

            // A failed load and an empty result both show the empty-list state.
            IsEmptyList = Reports == null || !Reports.Any();
        }

        /// <summary>
        /// Loads the report detail.
        /// </summary>
        private async Task LoadMocListAsync()
        {
            // The first load uses the busy overlay, while refresh uses IsRefreshing. Both share
            // LoadMocsAsync, which catches its own errors, so each flag is always cleared.
            LoadingText = AppResources.moc_list_loading;
            IsBusy = true;
            await LoadMocsAsync();
            IsBusy = false;
        }

        /// <summary>
        /// Refresh report detail.
        /// </summary>
        private async Task RefreshMocListAsync()
        {
            IsRefreshing = true;
            await LoadMocsAsync();
            IsRefreshing = false;
        }

        /// <summary>
        /// Navigates to to detail view.
        /// </summary>
        /// <param name="item">The item.</param>
        private void GoDetailReport(MocListItem item)
        {
            // The item is passed as the navigation parameter, and the detail view model receives
            // it in Prepare.
            NavigationService.Navigate<MocReportDetailViewModel, MocListItem>(item);
        }

        /// <summary>
        /// Navigates to to new report view.
        /// </summary>
        private void NewReport()
        {
            NavigationService.Navigate<MocReportViewModel>();
        }

        #endregion
    }
}
