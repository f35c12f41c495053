/*
 * Declares async handover access: send a handover, list categories, and list handovers by category
 * id or by Filter, each answering through OperationResult.
 */
using WelsaLin.Domain.Handover.ValueObject;
using WelsaLin.CrossCutting.ComponentModel;
using System.Collections.Generic;
using System.Threading.Tasks;


namespace WelsaLin.Domain.Handover
{
    public interface IHandoverRepository
    {
        /// <summary>
        /// Inside WelsaLin.Domain.Handover a bare Handover binds to the namespace, hence
        /// ValueObject.Handover.
        /// </summary>
        Task<OperationResult<bool>> SendHandover(ValueObject.Handover handover);
        Task<OperationResult<IEnumerable<Category>>> GetCategories();
        Task<OperationResult<IEnumerable<ValueObject.Handover>>> GetTasksByCategoryId(short categoryId);
        Task<OperationResult<IEnumerable<ValueObject.Handover>>> GetTasksByFilter(Filter filter);
    }
}
