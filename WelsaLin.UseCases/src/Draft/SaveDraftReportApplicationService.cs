/*
 * Stores report T as the single draft for its type. ExecuteAsync derives the key from T, or from
 * its first generic argument for collections. It then deletes any existing draft under that key
 * and saves the report serialized as JSON. If the delete fails, nothing is saved and its errors
 * are returned.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Draft;
using WelsaLin.Domain.Draft.Services;
using Newtonsoft.Json;

namespace WelsaLin.UseCases.Draft
{
    public class SaveDraftReportApplicationService
    {
        private readonly IReportDraftRepository _repo;

        public SaveDraftReportApplicationService(IReportDraftRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<bool>> Execute<T>(T report)
        {
            var isList = typeof(System.Collections.IEnumerable).IsAssignableFrom(typeof(T));
            var type = typeof(T).GetTypeInfo().GenericTypeArguments.FirstOrDefault();
            var reportTypeName = isList ? type.FullName : typeof(T).FullName;

            var deleteReportResult = await _repo.DeleteDraftReport(reportTypeName);
            if (!deleteReportResult.IsSuccess)
            {
                return OperationResult<bool>.Error(deleteReportResult.Errors);
            }

            // TypeNameHandling.Auto writes type names only where the runtime type differs from the
            // declared one, which lets the get service restore derived types.
            DraftReport newReportDraft = new DraftReport
                {ReportTypeName = reportTypeName, Report = JsonConvert.SerializeObject(report, new JsonSerializerSettings{TypeNameHandling = TypeNameHandling.Auto})};

            return await _repo.SaveDraftReport(newReportDraft);
        }
    }
}
