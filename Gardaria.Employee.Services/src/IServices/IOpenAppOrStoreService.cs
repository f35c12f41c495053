/*
 * Declares opening an external app or its store link, either from ExternalApplicationData or from
 * URL strings. Both overloads return an OperationResult<bool>.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Permissions.ValueObject;

namespace Gardaria.Employee.Services.IServices
{
    public interface IOpenAppOrStoreService
    {
        Task<OperationResult<bool>> OpenAppOrStoreAsync(ExternalApplicationData app);

        Task<OperationResult<bool>> OpenAppOrStoreAsync(string AppUrl, string storeLink = null, bool isUrl = false);
    }
}
