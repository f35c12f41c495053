/*
 * Keys drafts by report type name: get and delete take that name, and save takes the whole
 * DraftReport.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;

namespace WelsaLin.Domain.Draft.Services
{
    public interface IReportDraftRepository
    {
        Task<OperationResult<DraftReport>> GetDraftReport(string reportTypeName);
        Task<OperationResult<bool>> SaveDraftReport(DraftReport draft);
        Task<OperationResult<bool>> DeleteDraftReport(string reportTypeName);
    }
}
