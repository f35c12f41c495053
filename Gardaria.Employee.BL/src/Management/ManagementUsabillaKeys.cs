/*
 * Stores and retrieves Usabilla keys by passing each call directly to the key repository, which is
 * resolved from the MvvmCross IoC container.
 */
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.DL.IRepository;
using Gardaria.Employee.Entities.DataModel.Usabilla;

namespace Gardaria.Employee.BL.Management
{
    public class ManagementUsabillaKeys : ManagementBase, IManagementUsabillaKeys
    {
        protected readonly IUsabillaKeyRepository UsabillaKeyRepository;
        public ManagementUsabillaKeys()
        {
            UsabillaKeyRepository = Mvx.IoCProvider.Resolve<IUsabillaKeyRepository>();
        }

        /// <summary>
        /// The key is looked up by name, and the repository's result is returned as is.
        /// </summary>
        public async Task<UsabillaKey> GetAsync(string name)
        {
            return await UsabillaKeyRepository.Get(name);
        }

        public Task Save(UsabillaKey usabillaKey)
        {
            return UsabillaKeyRepository.InsertOrUpdate(usabillaKey);
        }

        public Task Remove(UsabillaKey usabillaKey)
        {
            return UsabillaKeyRepository.Remove(usabillaKey);
        }
        
        /// <summary>
        /// Clears every stored key, unlike Remove, which deletes only the key it is given.
        /// </summary>
        public Task RemoveAll()
        {
            return UsabillaKeyRepository.RemoveAll();
        }
    }
}
