/*
 * Wraps an API call: it fetches a token, passes it to func, and runs the whole call once more on
 * an HttpClientApiException with 401 Unauthorized. A second 401, or any other
 * HttpClientApiException, goes to IExceptionHandlerService and is rethrown, while other exception
 * types pass through unhandled. Both overloads share the _refresh counter.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.Exceptions;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.BL.Management.Base
{
    public class ApiCaller : IApiCaller
    {
        private const int RefreshMax = 1;
        /// <summary>
        /// Retries taken so far. With RefreshMax at 1, a first 401 raises this to 1 and the call
        /// runs again; a second 401 finds 1 &lt; 1 false, and the error is handled and rethrown.
        /// </summary>
        private int _refresh;
        private readonly IExceptionHandlerService _exceptionHandlerService;
        private readonly IManagementToken _managementToken;

        /// <summary>
        /// Both services are resolved from the MvvmCross container, so they must be registered
        /// before an ApiCaller is constructed.
        /// </summary>
        public ApiCaller()
        {
            _managementToken = Mvx.IoCProvider.Resolve<IManagementToken>();
            _exceptionHandlerService = Mvx.IoCProvider.Resolve<IExceptionHandlerService>();
        }

        public async Task<T> ExecuteAsync<T>(Func<string, Task<T>> func)
        {
            try
            {
                var token = await _managementToken.GetTokenAsync();
                return await func(token);
            }
            catch (HttpClientApiException ex)
            {
                if (ex.StatusCode == HttpStatusCode.Unauthorized)
                {
                    if (_refresh < RefreshMax)
                    {
                        _refresh++;
                        // The retry requests the token again before calling func.
                        return await ExecuteAsync(func);
                    }

                    _exceptionHandlerService.ApiExceptionHandler(ex);
                    throw;
                }

                _exceptionHandlerService.ApiExceptionHandler(ex);
                throw;
            }
            finally
            {
                // Every exit, including that of the nested retry, resets the counter to 0, so the
                // next call gets its own retry.
                _refresh = 0;
            }
        }

        /// <summary>
        /// Follows the same retry rule as the generic overload, for calls that return no result.
        /// </summary>
        public async Task ExecuteAsync(Func<string, Task> func)
        {
	        try
	        {
		        var token = await _managementToken.GetTokenAsync();
		        await func(token);
	        }
	        catch (HttpClientApiException ex)
	        {
		        if (ex.StatusCode == HttpStatusCode.Unauthorized)
		        {
			        if (_refresh < RefreshMax)
			        {
				        _refresh++;
				        await ExecuteAsync(func);
				        return;
			        }

			        _exceptionHandlerService.ApiExceptionHandler(ex);
			        throw;
		        }

		        _exceptionHandlerService.ApiExceptionHandler(ex);
		        throw;
	        }
	        finally
	        {
		        _refresh = 0;
	        }
        }
    }
}
