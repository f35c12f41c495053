/*
 * Specializes the notifications base view model for the Notify application. It tags
 * CurrentApplication as Notify, loads SVG images embedded in the resources assembly, and gates API
 * operations on whether the Notify API is visible. It also checks connectivity, optionally showing
 * an alert. Failures are logged through the inherited logger with the crew id, or an empty string
 * when the id is -1.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

using MvvmCross.ViewModels;

using FFImageLoading.Svg.Forms;

using Gardaria.Employee.Notify.Resources;

using Gardaria.Employee.MVVM.Models.Enums;
using Gardaria.Employee.MVVM.ViewModels.Base;

using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Notify.MVVM.ViewModels
{
    public class BaseNotifyViewModel : BaseNotificationsViewModel
    {
        public bool IsTechnicalCrew { get; set; } = false;

        public BaseNotifyViewModel() : base()
        {
            base.CurrentApplication = CurrentApplicationEnum.Notify;
        }

        /// <summary>
        /// Keeps the busy flag on only while navigating; any navigation exception goes to
        /// ProcessException, and the finally block clears the flag either way.
        /// </summary>
        private async Task NavigateTo(IMvxViewModel model)
        {
            try
            {
                IsBusy = true;
                await _navigationService.Navigate(model);
            }
            catch (Exception ex)
            {
                ProcessException(ex);
            }
            finally
            {
                IsBusy = false;
            }
        }

        protected async Task<bool> IsSincronized() => false;

        #region Methods

        /// <summary>
        /// Looks up the first manifest resource whose name ends in ".Images." plus the given name.
        /// For example, "plane.svg" matches a resource ending ".Images.plane.svg". It returns null
        /// when nothing matches, and also on any caught exception after logging it.
        /// </summary>
        public SvgImageSource GetSvgImageSource(string name)
        {
            try
            {
                Assembly assembly = typeof(AppResources).GetTypeInfo().Assembly;

                string completeName = assembly.GetManifestResourceNames().FirstOrDefault(o => o.EndsWith($".Images.{name}"));

                // The stream factory is deferred, so the resource stream is opened when the image
                // source loads it, not here.
                return !string.IsNullOrEmpty(completeName)
                    ? SvgImageSource.FromStream(() => assembly.GetManifestResourceStream(completeName))
                    : null;
            }
            catch (OutOfMemoryException oex)
            {
                _loggerService.SaveException(TraceType.CriticalError, oex, CrewId != -1 ? CrewId.ToString() : string.Empty);
                return null;
            }
            catch (FileNotFoundException fex)
            {
                _loggerService.SaveException(TraceType.NumberingError, fex, CrewId != -1 ? CrewId.ToString() : string.Empty);
                return null;
            }
            catch (BadImageFormatException bfex)
            {
                _loggerService.SaveException(TraceType.FormatError, bfex, CrewId != -1 ? CrewId.ToString() : string.Empty);
                return null;
            }
            catch (Exception ex)
            {
                _loggerService.SaveException(ex, CrewId != -1 ? CrewId.ToString() : string.Empty);
                return null;
            }
        }

        protected override bool CanPerformApiOperation(bool showToast = true)
        {
            // Blocks on the asynchronous visibility check. The frame must be shown whenever the
            // Notify API is reported as not visible.
            bool hasToShowNotifyFrame = Task.Run(async () =>
            {
                return !await _connectionService.IsApiNotifyVisible();
            }).Result;

            // When the API is visible, the operation is allowed outright; otherwise the result
            // comes from ShowToast.
            return !hasToShowNotifyFrame || ShowToast(showToast, true);
        }

        /// <summary>
        /// Returns true immediately when connected. When offline it returns false, after showing
        /// the no-connection alert only if hasToShowDialog is set.
        /// </summary>
        public async Task<bool> CheckConnection(bool hasToShowDialog = true)
        {
            if (_connectionService.IsConnected())
            {
                return true;
            }
            else
            {
                if (hasToShowDialog)
                {
                    await _messageService.ShowTitleImageAlert(AppResources.NoConnection_Dialog_Title, AppResources.NoConnection_Dialog_Desc, AppResources.DisplayAlert_Default_Button_OK);
                }

                return false;
            }
        }

        #endregion
    }
}
