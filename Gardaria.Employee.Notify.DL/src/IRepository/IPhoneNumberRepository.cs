using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Notify.Entities.DataModel;

namespace Gardaria.Employee.Notify.DL.IRepository
{
    /// <summary>
    /// Reads phone numbers all at once, by description or by integer id, and writes them as a batch
    /// through InsertOrUpdate or Reset.
    /// </summary>
    public interface IPhoneNumberRepository
    {
        Task<List<PhoneNumber>> GetAll();

        Task<PhoneNumber> GetByDesc(string description);

        Task<PhoneNumber> GetById(int id);

        Task InsertOrUpdate(List<PhoneNumber> phones);

        Task Reset(List<PhoneNumber> phones);
    }
}
