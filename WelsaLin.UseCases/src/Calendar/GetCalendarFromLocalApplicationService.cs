/*
 * Returns the whole locally stored calendar. ExecuteAsync takes no arguments and hands back the
 * repository's GetFromLocal result as it is, without any API call or user lookup.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.UseCases.Calendar
{
    public class GetCalendarFromLocalApplicationService
    {
        private readonly ICalendarRepository _repository;

        public GetCalendarFromLocalApplicationService(ICalendarRepository repository)
        {
            _repository = repository;
        }

        public async Task<OperationResult<WelsaLin.Domain.Calendar.ValueObject.Base.Calendar>> ExecuteAsync()
        {
            return await _repository.GetFromLocal();             
        }
    }
}
