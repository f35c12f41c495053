/*
 * Keeps a local store of phone numbers in step with the notify API. GetPhones first refreshes the
 * store from the API through the converter and then returns what the repository holds.
 * Dependencies are taken from the MvvmCross IoC container when the object is built, not passed in.
 */
namespace Gardaria.Employee.Notify.BL.Management
{
    using MvvmCross;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Gardaria.Employee.Notify.BL.IManagement;
    using Gardaria.Employee.Notify.Converter.IDtoConverter;
    using Gardaria.Employee.Notify.DL.IRepository;
    using Gardaria.Employee.Notify.Entities.DataModel;

    public class ManagementPhoneNumber : ManagementNotifyBase, IManagementPhoneNumber
    {
        private readonly IPhoneNumberRepository _repositoryPhoneNumber;
        private readonly IPhoneNumberConverter _converterPhoneNumber;

        public ManagementPhoneNumber()
        {
            _repositoryPhoneNumber = Mvx.IoCProvider.Resolve<IPhoneNumberRepository>();
            _converterPhoneNumber = Mvx.IoCProvider.Resolve<IPhoneNumberConverter>();
        }

        public async Task<List<PhoneNumber>> GetPhones()
        {
            await UpdatePhones();

            return await _repositoryPhoneNumber.GetAll().ConfigureAwait(false);
        }

        public async Task Reset(List<PhoneNumber> phones)
        {
            await _repositoryPhoneNumber.Reset(phones);
        }

        /// <summary>
        /// Replaces the whole stored list with the converted API result instead of merging with it,
        /// so numbers no longer returned are dropped.
        /// </summary>
        private async Task UpdatePhones()
        {
            var response = _apiNotify.GetPhoneNumbersAsync("");
            var phoneNumberList = _converterPhoneNumber.Convert(response);
            await Reset(phoneNumberList);
        }
    }
}
