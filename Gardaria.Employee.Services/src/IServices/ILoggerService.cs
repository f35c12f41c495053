/*
 * Declares three trace levels: diagnostic, warning and exception. Each has an overload that adds a
 * TraceType, and userId is optional on all of them. GetAllTraces returns the entries as a list of
 * EventTrace.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.Services.IServices
{
    public interface ILoggerService
    {
        Task TraceDiagnostic(string mainReason, string description, string userId = null);
        Task TraceDiagnostic(TraceType specificActionTrace, string mainReason, string description, string userId = null);

        Task SaveWarning(string mainReason, string description, string userId = null);
        Task SaveWarning(TraceType specificActionTrace, string mainReason, string description, string userId = null);

        Task SaveException(Exception error, string userId = null);
        Task SaveException(TraceType specificActionTrace, Exception error, string userId = null);

        Task<List<EventTrace>> GetAllTraces();
    }
}
