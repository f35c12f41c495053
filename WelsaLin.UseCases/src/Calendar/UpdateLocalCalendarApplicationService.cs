/*
 * Writes a calendar value back to local storage. ExecuteAsync passes the given calendar to the
 * repository's UpdateLocal and returns its boolean OperationResult, so success and errors come
 * entirely from the repository.
 */
using System.Threading.Tasks;
using WelsaLin.CrossCutting.ComponentModel;
using WelsaLin.Domain.Calendar.Services;
using WelsaLin.Domain.Calendar.ValueObject.Base;

namespace WelsaLin.UseCases.Calendar
{
    public class UpdateLocalCalendarApplicationService
    {
        private readonly ICalendarRepository _repository;

        public UpdateLocalCalendarApplicationService(ICalendarRepository repository)
        {
            _repository = repository;
        }

        public async Task<OperationResult<bool>> ExecuteAsync(WelsaLin.Domain.Calendar.ValueObject.Base.Calendar calendar)
        {
            return await _repository.UpdateLocal(calendar);
        }
    }
}
