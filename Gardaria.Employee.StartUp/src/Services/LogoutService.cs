/*
 * Ends the user's session in sequence: sends pending evaluations and reports, closes the login
 * session, drops local tables, reinitializes the MvvmCross application and navigates to login.
 * DoLogoutAsync asks for confirmation first when pending reports exist. ForceLogoutAsync skips the
 * prompt. It also runs on a ForceLogout message from ExceptionHandlerService, which the
 * constructor subscribes to.
 */
using System.Threading.Tasks;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.MVVM.IViewModels;
using Gardaria.Employee.MVVM.Services;
using Gardaria.Employee.Notify.BL.IManagement;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.StartUp.Services
{
	public class LogoutService : ILogoutService
	{
		private readonly IManagementLogin _managementLogin;
		private readonly IMvxNavigationService _navigationService;
		private readonly IDBDropService _dropDbService;
		private readonly IAlertDialogService _messageService;
		private readonly IManagementReportInstance _managementReportInstances;
		private readonly IMessagingCenterService _messaging;

		public LogoutService()
		{
			_dropDbService = Mvx.IoCProvider.Resolve<IDBDropService>();
			_messageService = Mvx.IoCProvider.Resolve<IAlertDialogService>();
			_managementLogin = Mvx.IoCProvider.GetSingleton<IManagementLogin>();
			_navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
			_managementReportInstances = Mvx.IoCProvider.Resolve<IManagementReportInstance>();
			_messaging = Mvx.IoCProvider.Resolve<IMessagingCenterService>();
			// The subscription lasts until CloseSessionAsync removes it, so a ForceLogout message
			// arriving before then runs the full logout.
			_messaging.Subscribe<ExceptionHandlerService>(this, "ForceLogout", async (s) => await ForceLogoutAsync());
		}

		public async Task DoLogoutAsync()
		{
			//comprobar el reports

			var numberOfPendingReportsAsync = await _managementReportInstances.GetPendingReportsCountAsync();

			// Even with no pending reports it still sends, because SendPendingReportsAsync also
			// sends evaluations and flight reports. Exceptions on this path reach the caller
			// rather than an alert.
			if (numberOfPendingReportsAsync == 0)
			{
				await SendPendingReportsAsync();
				await CloseSessionAsync(_managementLogin, _dropDbService, _navigationService);
				return;
			}

			// The pending count is shown in the message. Only the accept callback sends and
			// closes, and its errors are shown as an alert instead of being thrown.
			await _messageService.ShowConfirmation(AppResources.Logout_PendingReports_Title,
					string.Format(AppResources.Logout_PendingReports_Text, numberOfPendingReportsAsync),
					AppResources.Logout_PendingReports_Cancel, null, AppResources.Logout_PendingReports_Accept,
					async () =>
					{
						try
						{
							await SendPendingReportsAsync();
							await CloseSessionAsync(_managementLogin, _dropDbService, _navigationService);
						}
						catch (System.Exception e)
						{
							await _messageService.ShowAlert(e);
						}
					});
		}

		public async Task ForceLogoutAsync()
		{
			await SendPendingReportsAsync();
			await CloseSessionAsync(_managementLogin, _dropDbService, _navigationService);
		}

		/// <summary>
		/// Steps run in sequence. A failure while closing the session or dropping tables stops
		/// before the unsubscribe, reinitialization and navigation to login.
		/// </summary>
		private async Task CloseSessionAsync(IManagementLogin managementLogin, IDBDropService dropDbService,
			IMvxNavigationService navigationService)
		{
			await managementLogin.CloseSessionAsync();
			await dropDbService.ResetDBTables();
			_messaging.Unsubscribe<ExceptionHandlerService>(this, "ForceLogout");
			Mvx.IoCProvider.Resolve<IMvxApplication>().Initialize();
			await navigationService.Navigate(Mvx.IoCProvider.Resolve<ILoginViewModel>());
		}

		/// <summary>
		/// Every caller runs this before CloseSessionAsync, because that method then drops the
		/// local tables not marked NotDroppable. Dependencies are resolved on each call, and the
		/// first send that throws stops the ones after it.
		/// </summary>
		private static async Task SendPendingReportsAsync()
		{
			var managementReport = Mvx.IoCProvider.Resolve<IManagementReportInstance>();
			var managementFlightReport = Mvx.IoCProvider.Resolve<IManagementFlightReport>();
			var managementPendingReport = Mvx.IoCProvider.Resolve<IManagementPendingReport>();

			// carck cabin tests to send
			var carckTestsSendManagement = Mvx.IoCProvider.Resolve<WelsaLin.UseCases.CabinAnnualRouteCheck.SendPendingCarckEvaluationsApplicationService>();
			var ccicTestsSendManagement = Mvx.IoCProvider.Resolve<WelsaLin.UseCases.CabinCrewImprovementCheck.SendPendingCcicEvaluationsApplicationService>();

			await carckTestsSendManagement.ExecuteAsync();
			await ccicTestsSendManagement.ExecuteAsync();

			await managementFlightReport.SendPendingReportsByEmailAsync();

			await managementReport.ForceToLastSendReportAsync();

			await managementPendingReport.SendPendingReportsAsync(true);
		}
	}
}
