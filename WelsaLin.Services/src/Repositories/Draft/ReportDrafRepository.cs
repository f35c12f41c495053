using System.Linq;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Draft;
using WelsaLin.Domain.Draft.Services;
using WelsaLin.Services.Repositories.Base;

namespace WelsaLin.Services.Repositories.Draft
{
    /// <summary>
    /// Stores unfinished report drafts; each is looked up by its report type name.
    /// </summary>
    public class ReportDrafRepository : SqLiteRepository<DraftReport>, IReportDraftRepository
    {
        /// <summary>
        /// Gets the stored draft for the given type of report.
        /// </summary>
        /// <param name="reportTypeName">The report type name.</param>
        public async Task<OperationResult<DraftReport>> GetDraftReport(string reportTypeName)
        {
            // Loads every draft with its children and filters in memory, which is fine while
            // drafts stay few.
            var drafts = await GetAllWithChildrenAsync();
            if (!drafts.IsSuccess)
            {
                return OperationResult<DraftReport>.Error(drafts.Errors);
            }
            // The type name must match exactly, case included; only the first match is returned if
            // there are duplicates.
            var draftReport = drafts.Data.FirstOrDefault(rd => rd.ReportTypeName == reportTypeName);
            return OperationResult<DraftReport>.Success(draftReport?? DraftReport.Empty);
        }

        /// <summary>
        /// Saves a draft report.
        /// </summary>
        /// <param name="draft">The draft report to save.</param>
        public async Task<OperationResult<bool>> SaveDraftReport(DraftReport draft)
        {
            // Always inserts and never replaces, so saving twice for the same type leaves two
            // drafts; the read returns only the first.
            var result = await InsertWithChildrenAsync(draft);
            return result.IsSuccess ? OperationResult<bool>.Success(true) : OperationResult<bool>.Error(result.Errors);
        }

        /// <summary>
        /// Deletes a draft report.
        /// </summary>
        /// <param name="reportTypeName">The report type name.</param>
        public async Task<OperationResult<bool>> DeleteDraftReport(string reportTypeName)
        {
            // When no draft exists, this passes Empty to DeleteAsync rather than skipping the
            // delete.
            var result = await GetDraftReport(reportTypeName);
            if (!result.IsSuccess)
            {
                return OperationResult<bool>.Error(result.Errors);
            }
            return await DeleteAsync(result.Data);
        }
    }
}
