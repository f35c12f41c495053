/*
 * Writes diagnostic, warning and exception traces to the error repository and reads or clears
 * them. The three save methods differ only in the default trace type and where the message and
 * stack text come from; each stamps the trace with the UTC time of the call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmCross;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.DL.IRepository;

namespace Gardaria.Employee.BL.Management
{
	public class ManagementError : ManagementBase, IManagementError
	{
		private IErrorRepository _errorRepository;

		public ManagementError()
		{
			_errorRepository = Mvx.IoCProvider.Resolve<IErrorRepository>();
		}

		public async Task SaveDiagnostic(string mainReason, string description, string userId,
			TraceType traceType = TraceType.Debug)
		{
			var errorTrace = new EventTrace
			{
				TimestampUtc = DateTime.UtcNow, TypeTrace = traceType, Message = mainReason, StackTrace = description,
				UserId = userId
			};
			// ConfigureAwait(false) lets the rest run off the caller's synchronization context, so
			// nothing after the await may touch UI state.
			await _errorRepository.Save(errorTrace).ConfigureAwait(false);
		}

		public async Task SaveWarning(string mainReason, string description, string userId,
			TraceType traceType = TraceType.Warning)
		{
			var errorTrace = new EventTrace
			{
				TimestampUtc = DateTime.UtcNow, TypeTrace = traceType, Message = mainReason, StackTrace = description,
				UserId = userId
			};
			await _errorRepository.Save(errorTrace).ConfigureAwait(false);
		}

		public async Task SaveException(Exception exception, string userId,
			TraceType traceType = TraceType.Exception)
		{
			var errorTrace = new EventTrace
			{
				TimestampUtc = DateTime.UtcNow, TypeTrace = traceType, Message = exception.Message,
				StackTrace = exception.ToString(), UserId = userId
			};
			await _errorRepository.Save(errorTrace).ConfigureAwait(false);
		}

		public async Task<List<EventTrace>> GetAllExceptions()
		{
			return await _errorRepository.GetAll().ConfigureAwait(false);
		}

		public async Task RemoveAll()
		{
			// Deletes every stored trace, whatever its type or user.
			await _errorRepository.RemoveAll().ConfigureAwait(false);
		}
	}
}
