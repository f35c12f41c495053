/*
 * Declares two async getters for LineCheckSections and a save taking that type, each answering
 * through OperationResult.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.LineCheck.ValueObject;

namespace WelsaLin.Domain.LineCheck.Services
{
    public interface ILineCheckSectionsRepository
    {
        Task<OperationResult<LineCheckSections>> GetSectionsFromLocalAsync();

        Task<OperationResult<LineCheckSections>> GetSectionsFromApiAsync();

        Task<OperationResult<bool>> SaveSectionsAsync(LineCheckSections sections);
    }
}
