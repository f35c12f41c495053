/*
 * Chooses store data for the running platform and hands it to an abstract open method that each
 * platform subclass implements.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;
using Gardaria.Employee.Services.IServices;
using Xamarin.Essentials;

namespace Gardaria.Employee.Services.Services
{
    public abstract class OpenAppOrStoreServiceBase : IOpenAppOrStoreService
    {
        public abstract Task<OperationResult<bool>> OpenAppOrStoreAsync(string AppUrl, string storeLink = null, bool isUrl =false);

        public async Task<OperationResult<bool>> OpenAppOrStoreAsync(ExternalApplicationData app)
        {

            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // A missing bundle id falls back to a fixed literal.
                return await OpenAppOrStoreAsync($"{app.AppleBundleId ?? "iOs.Bundle"}", app.AppStore);
            }
            else if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                return await OpenAppOrStoreAsync($"{app.AndroidBundleId ?? "Android.Bundle"}", app.GooglePlay);
            }

            // Other platforms get a successful result with false rather than an error.
            return OperationResult<bool>.Success(false);

        }

    }
}
