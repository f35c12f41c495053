/*
 * Contract for storing, listing and clearing event traces. Diagnostics and warnings are built from
 * a reason and a description, and exceptions from the Exception itself, each tied to a user id.
 * The default TraceType of each method matches its name, and callers may pass another value.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;

namespace Gardaria.Employee.BL.IManagement
{
    public interface IManagementError
    {
        Task SaveDiagnostic(string mainReason, string description, string userId, TraceType traceType = TraceType.diagnostic);

        Task SaveWarning(string mainReason, string description, string userId, TraceType traceType = TraceType.warning);

        Task SaveException(
            System.Exception error,
            string userId,
            TraceType traceType = TraceType.error);

        Task<List<EventTrace>> GetAllExceptions();

        Task RemoveAll();
    }
}
