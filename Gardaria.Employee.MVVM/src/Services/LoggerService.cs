/*
 * Records diagnostics, warnings and exceptions through the error management layer and echoes each
 * saved entry to the MvvmCross trace log. Each category accepts only TraceType values inside its
 * own enum band: diagnostics from Diagnostic up to but not including Warning, and warnings from
 * Warning up to but not including Error. Other values are only traced with a complaint and not
 * saved. Short overloads supply a general trace type. Exception overloads substitute a placeholder
 * ArgumentNullException for a null error, so a null error still produces a stored entry.
 * GetAllTraces reads back what the management layer holds.
 */
using System;
using System.Threading.Tasks;
using MvvmCross;
using System.Collections.Generic;
using MvvmCross.Logging;
using Gardaria.Employee.BL.IManagement;
using Gardaria.Employee.Entities.DataModel;
using Gardaria.Employee.Entities.Enums;
using Gardaria.Employee.Resources;
using Gardaria.Employee.Services.IServices;

namespace Gardaria.Employee.MVVM.Services
{
    public class LoggerService : ILoggerService
    {
        private const string InvalidCrewId = "-1";

        private readonly IManagementError managementError;
        private readonly IMvxLog _logProvider;

        public LoggerService()
        {
            managementError = Mvx.IoCProvider.Resolve<IManagementError>();
            _logProvider = Mvx.IoCProvider.Resolve<IMvxLog>();
        }

        public async Task TraceDiagnostic(string mainReason, string description, string userId = null)
        {
            await this.TraceDiagnostic(TraceType.DiagnosticGeneral, mainReason, description, userId).ConfigureAwait(false);
        }

        public async Task TraceDiagnostic(TraceType specificActionTrace, string mainReason, string description,
            string userId = null)
        {
            // A value equal to TraceType.Warning or above belongs to the warning band and is
            // rejected here.
            if ((int) specificActionTrace < (int) TraceType.Diagnostic || (int) specificActionTrace >= (int) TraceType.Warning)
            {
                _logProvider.Trace("A diagnostic trace can only be a TraceType of 1XX");
                return;
            }

            // Nothing is saved or traced when both texts are null, empty or whitespace; if only
            // one is present, the other is stored as an empty string.
            if (string.IsNullOrWhiteSpace(mainReason) && string.IsNullOrWhiteSpace(description))
                return;

            await managementError.SaveDiagnostic(
                mainReason ?? string.Empty,
                description ?? string.Empty,
                userId ?? string.Empty,
                specificActionTrace).ConfigureAwait(false);
            // Tracing happens only after the save completes, so a save that throws propagates its
            // exception and skips this line.
            _logProvider.Trace("Error: " + specificActionTrace +
                               "\n\nMain info: " + mainReason +
                               "\n\nDescription: " + description);
        }

        public async Task SaveWarning(string mainReason, string description, string userId = null)
        {
            await this.SaveWarning(TraceType.WarningGeneral, mainReason, description, userId).ConfigureAwait(false);
        }

        public async Task SaveWarning(TraceType specificActionTrace, string mainReason, string description,
            string userId = null)
        {
            if ((int) specificActionTrace < (int) TraceType.Warning || (int) specificActionTrace >= (int) TraceType.Error)
            {
                _logProvider.Trace("A warning trace can only be a TraceType of 2XX");
                return;
            }

            if (string.IsNullOrWhiteSpace(mainReason) && string.IsNullOrWhiteSpace(description))
                return;

            await managementError.SaveWarning(
                mainReason ?? string.Empty,
                description ?? string.Empty,
                userId ?? string.Empty,
                specificActionTrace).ConfigureAwait(false);
            _logProvider.Trace("Error: " + specificActionTrace +
                               "\n\nMain info: " + mainReason +
                               "\n\nDescription: " + description);
        }

        public async Task SaveException(Exception error, string userId = null)
        {
            if (error == null)
            {
                // The placeholder carries the resource message, and the call goes to the typed
                // overload, whose own null check is then not hit.
                await this.SaveException(TraceType.ExceptionWithOutTrace,
                        new ArgumentNullException("Error", AppResources.ExceptionWithOutTrace), userId)
                    .ConfigureAwait(false);

                return;
            }

            await this.SaveException(TraceType.ExceptionGeneral, error, userId).ConfigureAwait(false);
        }

        public async Task SaveException(TraceType specificActionTrace, Exception error, string userId = null)
        {
            if (error == null)
            {
                await this.SaveException(specificActionTrace,
                        new ArgumentNullException("Error", AppResources.ExceptionWithOutTrace))
                    .ConfigureAwait(false);

                return;
            }

            // userId is passed through unchanged here, so it may be null, unlike the diagnostic
            // and warning paths, which replace null with an empty string.
            await managementError.SaveException(error, userId, specificActionTrace).ConfigureAwait(false);
            _logProvider.Trace("Error: " + specificActionTrace +
                               "\n\nException: " + error.GetType().Name +
                               " Message : " + error.Message +
                               " , StackTrace:" + error.StackTrace);
        }

        public Task<List<EventTrace>> GetAllTraces()
        {
            return managementError.GetAllExceptions();
        }
    }
}
