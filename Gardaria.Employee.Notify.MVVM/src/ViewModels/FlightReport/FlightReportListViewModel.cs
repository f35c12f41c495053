/*
 * Builds the list of flight reports shown on screen. It first calls GetAsync(false), falls back to
 * GetAsync(true) on failure, then merges in today's calendar flights that have no report yet.
 * Loads start when the view appears, when the app resumes, on a "NotificationRecieved" message
 * while the view is shown, and on pull-to-refresh. Setting Reports recomputes IsEmptyList, and
 * setting LastUpdate recomputes LastUpdateVisible. Tapping a report opens its detail, first
 * offering a reset when the report was saved incomplete.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Gardaria.Employee.MVVM.Models;
using Gardaria.Employee.MVVM.ViewModels.Base.New;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Notify.BL.Management;
using Gardaria.Employee.Notify.Entities.DataModel.FlightReport;
using Gardaria.Employee.Notify.Resources;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Services.Models;
using WelsaLin.CrossCutting;
using WelsaLin.Domain.Calendar.ValueObject.Activities;
using WelsaLin.Domain.Calendar.ValueObject.Base;
using WelsaLin.UseCases.Calendar;
using Xamarin.Forms;

namespace Gardaria.Employee.Notify.MVVM.ViewModels.FlightReport
{
	public class FlightReportListViewModel : BaseViewModel, ILiveCycleExtendedViewModel
	{
		private readonly IManagementFlightReport _managementFlightReport;
		private readonly IMessagingCenterService _messaging;
		private readonly GetCalendarFromLocalApplicationService _getLocalCalendar;
		private List<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport> _reports;
		private bool _isEmptyList;
		private bool _lastUpdateVisible;
		private DateTime? _lastUpdate;

		public List<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport> Reports
		{
			get => _reports;
			set
			{
				SetProperty(ref _reports, value);
				// Recomputed on every assignment, so a null or empty list both show the empty
				// state.
				IsEmptyList = Reports == null || !Reports.Any();
			}
		}

		public bool IsEmptyList
		{
			get => _isEmptyList;
			set => SetProperty(ref _isEmptyList, value);
		}

		public bool LastUpdateVisible
		{
			get => _lastUpdateVisible;
			set => SetProperty(ref _lastUpdateVisible, value);
		}

		public DateTime? LastUpdate
		{
			get => _lastUpdate;
			set
			{
				SetProperty(ref _lastUpdate, value);
				// A null timestamp hides the last-update label.
				LastUpdateVisible = _lastUpdate.HasValue;
			}
		}

		/// <summary>
		/// Each read of these properties creates a new command instance.
		/// </summary>
		public IMvxAsyncCommand RefreshReportsCommand => new MvxAsyncCommand(RefreshReportsAsync);
		public IMvxAsyncCommand NewFlightReportCommand => new MvxAsyncCommand(NewFlightReportAsync);

		public IMvxCommand<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport> ReportDetailCommand =>
			new MvxCommand<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>(ReportDetail);

		public FlightReportListViewModel(
			IManagementFlightReport managementFlightReport,
			IMessagingCenterService messaging,
			GetCalendarFromLocalApplicationService getLocalCalendar)
		{
			_managementFlightReport = managementFlightReport;
			_messaging = messaging;
			_getLocalCalendar = getLocalCalendar;
			// Starts with an empty list rather than null, so IsEmptyList is true before the first
			// load.
			Reports = Enumerable.Empty<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>().ToList();
		}

		public async Task InitializeReports()
		{
			// Overlapping triggers from appear, resume or a message return at once while a load
			// runs. The finally block clears IsBusy even if the load throws.
			if (IsBusy)
				return;

			IsBusy = true;

			try
			{
				await LoadReportsAsync();
			}
			finally
			{
				IsBusy = false;
			}
		}

		public override async void ViewAppearing()
		{
			await InitializeReports();
		}

		public async void OnResume()
		{
			await InitializeReports();
		}

		public void OnSleep()
		{
		}

		public override void ViewAppeared()
		{
			// The subscription lives only while the view is shown and is removed in
			// ViewDisappeared, so messages are ignored off-screen.
			_messaging.Subscribe<ManagementFlightReport>(this, "NotificationRecieved", async sender =>
			{
				await InitializeReports();
			});
		}

		public override void ViewDisappeared()
		{
			_messaging.Unsubscribe<ManagementFlightReport>(this, "NotificationRecieved");
		}

		private async Task RefreshReportsAsync()
		{
			// Without a connection the spinner is cleared and nothing reloads. Unlike a failed
			// load, this does not fall back to GetAsync(true). IsBusy is not checked here.
			if (!await CheckConnection(true, true, false))
			{
				IsRefreshing = false;
				return;
			}

			IsRefreshing = true;

			await LoadReportsAsync();

			IsRefreshing = false;
		}

		private async Task LoadReportsAsync()
		{
			try
			{
				// An unsuccessful result or an exception both lead to the GetAsync(true) path.
				// Only the first error message, or the stack trace, is passed on.
				var reportsResult = await _managementFlightReport.GetAsync(false);

				if (!reportsResult.IsSuccess)
				{
					await GetFlightReportsFromLocalOnErrorInApi(reportsResult.Errors?.FirstOrDefault()?.Message);
					return;
				}

				Reports = reportsResult.Data.ToList();
				// Taken from the first sent report in the order returned. It is null when none is
				// sent, which hides the label.
				LastUpdate = Reports.FirstOrDefault(r => r.IsSent)?.LastUpdateUtc;
			}
			catch (Exception e)
			{
				await GetFlightReportsFromLocalOnErrorInApi(e.StackTrace);
			}
			finally
			{
				// Runs after success, after the fallback, and after the early return above, so
				// calendar flights are merged in every case.
				await GetReportsFromCalendarIfNeeded();
			}
		}

		private async Task GetReportsFromCalendarIfNeeded()
		{
			// Any failure while merging is swallowed and leaves Reports as it was.
			try
			{
				var calendarResult = await _getLocalCalendar.ExecuteAsync();

				if (!calendarResult.IsSuccess) return;

				// Only the calendar day equal to today's UTC date is used. If no day matches,
				// activities is null.
				var activities = calendarResult.Data.Days.FirstOrDefault(d => d.Day == DateTime.UtcNow.Date)
					?.Activities;

				if (activities.IsNullOrEmpty()) return;

				if (Reports == null) Reports = Enumerable.Empty<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>().ToList();
				
				// The exact type check excludes subclasses of FlightActivity, and positional
				// flights are skipped. Each flight detail becomes a report, dropped when
				// IsSameFlight matches an existing one.
				var todayReports = activities.Where(a => a.GetType() == typeof(FlightActivity))
					.Cast<FlightActivity>()
					.Where(fa => !fa.IsPositional)
					.SelectMany(fa => fa.FlightDetails)
					.Select(FlightToReport)
					.Where(todayReport => !Reports.Any(r => r.IsSameFlight(todayReport)))
					.ToList();

				var mergedReports = new List<Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>();
				mergedReports.AddRange(Reports);
				mergedReports.AddRange(todayReports);

				// Newest operation date comes first. Within a day, a report without a scheduled
				// departure counts as 23:59:59 of that date, so it sorts above one scheduled at
				// 18:00.
				Reports = mergedReports.OrderByDescending(r => r.OperationDate)
					.ThenByDescending(r => r.ScheduledDateTimeOfDeparture == default
						? r.OperationDate.AddDays(1).Date.AddSeconds(-1)
						: r.ScheduledDateTimeOfDeparture)
					.ToList();
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// Missing departure times become default, which the sort treats as unscheduled. The delay
		/// is built from those same values.
		/// </summary>
		private Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport FlightToReport(WelsaLin.Domain.Flights.ValueObject.Base.FlightExtended flight)
		{
			return new Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport
			{
				ActualTimeOfDeparture = flight.ActualTimeOfDeparture ?? default,
				ScheduledDateTimeOfDeparture = flight.ScheduledTimeOfDeparture ?? default,
				Aircraft = flight.Aircraft?.AircraftRegistrationId,
				Arrival = flight.Arrival,
				Carrier = flight.Carrier.CarrierId.ToString(),
				Departure = flight.Departure,
				LegCode = flight.LegCode,
				OperationDate = flight.OperationDate,
				FlightNumber = (int) flight.FlightNumber,
				DepartureDelay = new FlightReportDelay(flight.ScheduledTimeOfDeparture ?? default,
					flight.ActualTimeOfDeparture ?? default)
			};
		}

		/// <summary>
		/// The fallback sorts the same way as the merge. If it fails, Reports keeps its previous
		/// contents. The error snack bar shows whether or not the fallback succeeded.
		/// </summary>
		private async Task GetFlightReportsFromLocalOnErrorInApi(string trace)
		{
			var reportsResult = await _managementFlightReport.GetAsync(true);
			if (reportsResult.IsSuccess)
				Reports = reportsResult.Data
				.OrderByDescending(r => r.OperationDate)
				.ThenByDescending(r => r.ScheduledDateTimeOfDeparture == default
					? r.OperationDate.AddDays(1).Date.AddSeconds(-1)
					: r.ScheduledDateTimeOfDeparture)
				.ToList();

			SnackBarService.ShowSnack(
				AppResources.SnackBar_Generic_Error,
				snackColor: Color.FromRgb(210, 70, 12),
				fontSize: 12,
				height: 51f,
				left: 20f,
				right: 20f,
				bottom: 80f,
				typeFaceStyle: TypeFaceStyleEnum.SemiBold,
				animationType: AnimationsEnum.None);

			// The message or stack trace goes only to trace output, never to the user.
			Trace.WriteLine(trace);
		}

		private async Task NewFlightReportAsync()
		{
			await NavigationService.Navigate<FlightReportViewModel>();
		}

		private async void ReportDetail(Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport flightReport)
		{
			// Reports not saved incomplete open directly with no dialog.
			if (!flightReport.SavedIncompleted)
			{
				await NavigationService.Navigate<FlightReportDetailViewModel, Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>(flightReport);
				return;
			}

			var acceptButton = new List<string>
			{
				AppResources.Report_ResetDialog_Reset,
				AppResources.Report_ResetDialog_Continue
			};

			// Commands match the labels above by position. The first discards the saved incomplete
			// state and opens the report that DeleteSavedIncompleted returns; the second opens the
			// report unchanged.
			var callbackButtons = new MvxObservableCollection<MvxAsyncCommand>
			{
				new MvxAsyncCommand(async () =>
				{
					var fr = _managementFlightReport.DeleteSavedIncompleted(flightReport);
					await NavigationService
						.Navigate<FlightReportDetailViewModel, Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>(fr);
				}),
				new MvxAsyncCommand(async () =>
				{
					await NavigationService.Navigate<FlightReportDetailViewModel, Gardaria.Employee.Notify.Entities.DataModel.FlightReport.FlightReport>(flightReport);
				})
			};

			await MessageService.ShowButtonsConfirmation(
				new ButtonsQuestionDialogParams(acceptButton, callbackButtons),
				AppResources.Report_ResetDialog_Title,
				Gardaria.Employee.Resources.AppResources.Dialog_BackButton,
				Gardaria.Employee.Resources.AppResources.Dialog_ConfirmButton);
		}
	}
}
