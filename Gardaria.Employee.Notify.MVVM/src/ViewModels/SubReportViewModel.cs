/*
 * Lists the subreports of the report held in the shared Utils.Utils.ReportToDraw and navigates
 * into the one the user picks. The constructor takes its Report from that static field, so the
 * field must be set before the view model is created. InitializeAsync loads the subreports, orders
 * them and maps each one to a ProcedureItemViewModel. The navigation command finds the chosen
 * Report again by its button text. It either dials a numeric value or stores that Report in
 * ReportToDraw and hands control to ReportCustom.OnNavigate with this object as the
 * IReportNavigator. NavigateAsync then opens another SubReportViewModel or a
 * GenericReportViewModel for the stored report.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.Logging;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Notify.MVVM.IViewModels;
using Gardaria.Employee.Notify.MVVM.Utils;
using Gardaria.Employee.Notify.MVVM.ViewModels;
using Gardaria.Employee.Notify.MVVM.ViewModels.Procedures.Models;
using Gardaria.Employee.Services.Models;
using Xamarin.Forms;
using Gardaria.Employee.Notify.MVVM.ViewModels.ReportCostumizations;
using Gardaria.Employee.MVVM.IViewModels;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class SubReportViewModel : GenericReportViewModel, ISubReportViewModel, IReportNavigator
    {
        private readonly Lazy<MvxAsyncCommand> _cmdNavigateToReport;

        private IEnumerable<Report> _rawReports;
        private ObservableCollection<ProcedureItemViewModel> _reports;
        private ProcedureItemViewModel _selectedReport;
        public SubReportViewModel() : base()
        {
            // The command is created on first access of CmdNavigeToReport. Its can-execute check
            // always returns true, and the false argument blocks concurrent executions.
            _cmdNavigateToReport = new Lazy<MvxAsyncCommand>(() =>
               new MvxAsyncCommand(DoNavigateToReportAsync, () => true, false));

            // The title resource is filled in on the shared report before that report becomes this
            // view model's Report.
            Utils.Utils.ReportToDraw.TitleResource = Utils.Utils.ReportCustom.GetTitleResource(Utils.Utils.ReportToDraw);
            Report = Utils.Utils.ReportToDraw;
        }

        #region ------------ Properties -------------------
        public ObservableCollection<ProcedureItemViewModel> Reports
        {
            get => _reports;
            set => SetProperty(ref _reports, value);
        }

        public ProcedureItemViewModel SelectedReport
        {
            get => _selectedReport;
            set => SetProperty(ref _selectedReport, value);
        }

        #endregion

        #region -------- Commands ------------
        public IMvxAsyncCommand CmdNavigeToReport => _cmdNavigateToReport.Value;

        public async Task LoadSubreportsAsync()
        {
            try
            {
                // If loading fails, the error is logged and shown as an alert, and Reports keeps
                // its previous value.
                _rawReports = await Utils.Utils.ReportCustom.GetSubReports(Utils.Utils.ReportToDraw);
                var orderedReports = new ObservableCollection<ProcedureItemViewModel>();
                // Items are sorted by Order, ascending, and built into a new collection that is
                // assigned once. Bound views therefore see a single property change instead of one
                // per item.
                foreach (var report in _rawReports.OrderBy(o => o.Order))
                {
                    orderedReports.Add(new ProcedureItemViewModel
                    {
                        Code = report.Id,
                        Value = report.Value,
                        HasSubreports = report.HasSubreports,
                        SubReportType = report.SubReportType,
                        TextNavigationButton = report.TextNavigationButton
                    });
                }

                Reports = orderedReports;
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString(), ex);
                await _messageService.ShowAlert(ex);
            }
        }       

        public async override Task InitializeAsync()
        {
            await LoadSubreportsAsync();
        }

        #endregion

        private async Task DoNavigateToReportAsync()
        {
            // IsBusy ignores a second tap while a navigation is running. The finally block clears
            // it again, even after the early return for phone numbers.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IsBusy = true;
                // The selected item is matched back to its source Report by TextNavigationButton,
                // ignoring case. The first match wins when several items share the same text.
                var report = _rawReports.FirstOrDefault(c => c.TextNavigationButton.Equals(SelectedReport.TextNavigationButton,
                        StringComparison.OrdinalIgnoreCase));

                // A value that parses as a long is treated as a phone number and opened as a tel:
                // URI in place of navigation, so a Value of "112" opens "tel:112".
                if (report.Value != null && long.TryParse(report.Value, out _))
                {
                    Device.OpenUri(new Uri("tel:" + report.Value));
                    return;
                }

                // NavigateAsync and the constructor of the next view model both read ReportToDraw,
                // so it is replaced before OnNavigate receives this navigator.
                Utils.Utils.ReportToDraw = report;
                Utils.Utils.ReportCustom.OnNavigate(Utils.Utils.ReportToDraw, this, Utils.Utils.ReportToDraw.TextNavigationButton);
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString(), ex);
                await _messageService.ShowAlert(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected override async Task DoCloseAsync()
        {
            await _navigationService.Close(this);
        }

        public async Task GoToMain()
        {
            await base.GoToMain();
        }

        /// <summary>
        /// The target depends only on the shared ReportToDraw.HasSubreports. Reports with
        /// subreports open another SubReportViewModel and all others open a GenericReportViewModel.
        /// Failures go to ProcessException.
        /// </summary>
        public async Task NavigateAsync(Report newReport = null)
        {
            try
            {
                if (Utils.Utils.ReportToDraw.HasSubreports)
                {
                    await _navigationService.Navigate<SubReportViewModel>();
                }
                else
                {
                    await _navigationService.Navigate<GenericReportViewModel>();
                }
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
        }
    }
}
