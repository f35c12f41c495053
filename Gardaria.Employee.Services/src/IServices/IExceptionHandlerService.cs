/*
 * Declares one handler that takes an HttpClientApiException.
 */
using Gardaria.Employee.Entities.Exceptions;

namespace Gardaria.Employee.Services.IServices
{
    public interface IExceptionHandlerService
    {
        void ApiExceptionHandler(HttpClientApiException exception);
    }
}
