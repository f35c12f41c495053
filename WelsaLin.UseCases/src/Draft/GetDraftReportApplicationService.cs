/*
 * Loads the stored draft for report type T and rebuilds it as a T. The key is worked out the same
 * way as in the save and delete services. The draft JSON from the repository is deserialized with
 * Json.NET, and a null result is replaced by a new T.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Draft.Services;
using Newtonsoft.Json;

namespace WelsaLin.UseCases.Draft
{
    public class GetDraftReportApplicationService
    {
        private readonly IReportDraftRepository _repo;

        public GetDraftReportApplicationService(IReportDraftRepository repo)
        {
            _repo = repo;
        }

        public async Task<OperationResult<T>> Execute<T>() where T : new()
        {
            var isList = typeof(System.Collections.IEnumerable).IsAssignableFrom(typeof(T));
            var type = typeof(T).GetTypeInfo().GenericTypeArguments.FirstOrDefault();
            var reportTypeName = isList ? type.FullName : typeof(T).FullName;

            var getDraftreportResult = await _repo.GetDraftReport(reportTypeName);
            if (!getDraftreportResult.IsSuccess)
            {
                return OperationResult<T>.Error(getDraftreportResult.Errors);
            }

            // Type names are read from the JSON's $type entries written at save time, so derived
            // report types come back as their concrete classes.
            T reportDeserializedDraft = JsonConvert.DeserializeObject<T>(getDraftreportResult.Data.Report,
                new JsonSerializerSettings
                    {TypeNameHandling = TypeNameHandling.All, TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Full});

            // A null deserialization yields a fresh instance, which the new() constraint
            // guarantees can be created.
            if (reportDeserializedDraft == null)
            {
                reportDeserializedDraft = Activator.CreateInstance<T>();
            }

            return OperationResult<T>.Success(reportDeserializedDraft);
        }
    }
}
