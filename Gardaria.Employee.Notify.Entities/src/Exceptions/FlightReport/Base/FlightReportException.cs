/*
 * Defines the shared shape of flight-report errors (an error code plus a title and message) and
 * turns an operation result's first error into one of four concrete subclasses.
 * GetCustomApiException reads the error's code and context and picks the subclass.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Enum;
using Gardaria.Employee.Notify.Resources;
using WelsaLin.CrossCutting.ComponentModel;

namespace Gardaria.Employee.Notify.Entities.Exceptions.FlightReport.Base
{
    public abstract class FlightReportException : Exception
    {
        protected FlightReportException() : base()
        {
        }

        protected FlightReportException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        #region Properties

        /// <summary>
        /// Nothing assigns this, so the base yields the enum's default value unless a subclass
        /// overrides it, as each subclass here does.
        /// </summary>
        public virtual FlightReportError ReportError { get; }

        public abstract string CustomTitle { get; }

        public abstract string CustomMessage { get; }

        #endregion

        #region Static Methods

        public static FlightReportException GetCustomApiException<T>(OperationResult<T> result)
        {
            // Only the first error is looked at; an empty Errors sequence makes First throw
            // InvalidOperationException.
            var error = result.Errors.First();
            var errorCode = (FlightReportError)error.Code;

            // Without additional data there is no context to map by, so the error's own exception
            // is rethrown.
            if (error.AdditionalData == null) 
            {
                throw error.Exception; 
            }

            // This unboxing cast throws InvalidCastException unless AdditionalData holds a boxed
            // BackContext.
            var context = (BackContext)error.AdditionalData;

            if (context == BackContext.EmployeePersonalFlightDetail)
            {
                switch (errorCode)
                {
                    case FlightReportError.FlightNotFound: return new FlightNotFoundException();
                    case FlightReportError.CrewNotInFlight: return new CrewNotInFlightException();
                    case FlightReportError.OnlyPilotInCommandCanUpdate: return new OnlyPilotInCommandCanUpdateException();
                    case FlightReportError.DuplicateFlight: return new DuplicateFlightReportException();
                }
            }

            // Any other context or unmatched code ends here, so callers must expect null.
            return null;
        }

        #endregion
    }
}
