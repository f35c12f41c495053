/*
 * Asks the settings layer whether the running app version on this platform needs an update, and
 * turns the answer into a dialog and a true/false outcome. The check time is stored in preferences
 * after every completed server call, and a null answer ends the flow with false. Otherwise the
 * caller stays suspended on a completion source until a dialog button drives it. A forced update
 * offers only updating or closing the app; an optional one offers cancelling (false) or
 * downloading. UpdateApplicationAsync optionally logs out first, then opens the download URL on
 * the main thread and reports through its own completion source.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using WelsaLin.CrossCutting;
using WelsaLin.CrossCutting.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Gardaria.Employee.Services.IServices;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.BL.Exceptions;
using Gardaria.Employee.Entities.Exceptions;

namespace Gardaria.Employee.MVVM.Services
{
    public class CheckVersionService : ICheckVersionService
    {
        private readonly IAlertDialogService _messageService;
        private readonly ILoggerService _loggerService;
        private readonly IManagementSettings _managementSettings;
        private readonly IManagementLogout _managementLogout;
        private readonly ICloseApplicationService _closeApplicationService;

        public CheckVersionService()
        {
            _managementSettings = Mvx.IoCProvider.Resolve<IManagementSettings>();
            _messageService = Mvx.IoCProvider.Resolve<IAlertDialogService>();
            _loggerService = Mvx.IoCProvider.Resolve<ILoggerService>();
            _managementLogout = Mvx.IoCProvider.Resolve<IManagementLogout>();

            // The close service is optional; when it is not registered, the forced dialog's cancel
            // button does nothing.
            Mvx.IoCProvider.TryResolve(out _closeApplicationService);
        }

        public async Task<bool> CheckVersionAsync()
        {
            var version = VersionTracking.CurrentVersion;

            var check = await _managementSettings.CheckVersionAsync(Device.RuntimePlatform, version).ConfigureAwait(false);

            // Stores local time as text in the current culture's default format.
            Preferences.Set("VersionUpdate", DateTime.Now.ToString());

            if (check == null)
                return false;

            // Dialog callbacks complete this source, so the method's result depends on which
            // button is pressed, not on when ShowConfirmation returns.
            var doneSource = new TaskCompletionSource<bool>();

            if (check.Force)
            {
                await _messageService.ShowConfirmation("Actualización Versión",
                    $"Actualización de versión ({check.Code}) obligatoria.",
                    "Actualizar",
                    async () => 
                    {
                        try
                        {
                            // The update's result is passed on to the completion source awaited below.
                            var updateSource = await this.UpdateApplicationAsync(check);
                            doneSource.TrySetResult(await updateSource.Task);
                        }
                        catch (Exception ex)
                        {
                            await _loggerService.SaveException(ex);
                        }
                    }, "Cancelar", () => { _closeApplicationService?.CloseApp(); }, false);
            }
            else
            {
                await _messageService.ShowConfirmation("Nueva Versión", $"Hay una nueva versión ({check.Code}) de la APP, ¿desea descargarla?",
                    "Cancelar", () => doneSource.SetResult(false),
                    "Descargar", async () =>
                    {
                        var updateSource = await this.UpdateApplicationAsync(check);
                        doneSource.TrySetResult(await updateSource.Task);
                    }, false);
            }

            return await doneSource.Task;
        }

        /// <summary>
        /// Returns the completion source instead of a result because the browser launch runs later
        /// on the main thread; callers await its Task.
        /// </summary>
        private async Task<TaskCompletionSource<bool>> UpdateApplicationAsync(Platform check)
        {
            var doneSource = new TaskCompletionSource<bool>();

            try
            {
                // When logout throws LogoutException, the URL is not opened and the result is
                // false.
                if (check.ForceLogout)
                {
                    await _managementLogout.TryLogoutAsync();
                }

                Device.BeginInvokeOnMainThread(async () =>
                {
                    // On Android the external browser service receives the URL with its checksum,
                    // and its boolean result is passed on; elsewhere the URI is opened directly
                    // and reported as true.
                    if (Device.RuntimePlatform == "Android")
                    {
                        doneSource.SetResult(await DependencyService.Get<IExternalBrowserService>().OpenUrl(check.Url, check.CheckSumOS));
                    }
                    else
                    {
                        Device.OpenUri(new Uri(check.Url));
                        doneSource.SetResult(true);
                    }
                });
            }
            catch (LogoutException exception)
            {
                doneSource.SetResult(false);
                await _messageService.ShowAlert(exception);
            }
            catch (Exception ex)
            {
                await _messageService.ShowAlert(ex);
            }

            return doneSource;
        }
    }
}
