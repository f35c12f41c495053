/*
 * Deletes the stored draft for the report type given as T. The draft key is the full name of T, or
 * of its first generic type argument when T is a collection. For example, List<Report> maps to the
 * full name of Report, the same key a single Report uses.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Draft.Services;

namespace WelsaLin.UseCases.Draft
{
    public class DeleteDraftReportApplicationService
    {
        private readonly IReportDraftRepository _repo;

        public DeleteDraftReportApplicationService(IReportDraftRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<bool>> Execute<T>()
        {
            var isList = typeof(System.Collections.IEnumerable).IsAssignableFrom(typeof(T));
            var type = typeof(T).GetTypeInfo().GenericTypeArguments.FirstOrDefault();
            var reportTypeName = isList ? type.FullName : typeof(T).FullName;

            return await _repo.DeleteDraftReport(reportTypeName);
        }
    }
}
