/*
 * Declares an async contract to read phone numbers and to reset them from a supplied list.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.BL.IManagement
{
    public interface IManagementPhoneNumber
    {
        public Task<List<PhoneNumber>> GetPhones();
        public Task Reset(List<PhoneNumber> phones);
    }
}
