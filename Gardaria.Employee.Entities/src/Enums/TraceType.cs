namespace Gardaria.Employee.Entities.Enums
{
    public enum TraceType
    {

        /// <summary>
        /// Hundreds group severity: 1xx diagnostic, 2xx warning, 3xx errors, 399 critical, 400
        /// without trace.
        /// </summary>
        Diagnostic = 100,
        UserInvalidAction = 101,
        Warning = 200,
        Error = 300,
        OutOfMemory = 301,
        BadImageFormat = 302,
        FileNotFound = 303,
        BBDDError = 304,
        DownloadError = 305,
        CriticalError = 399,
        ErrorWithOutTrace = 400,

        /// <summary>
        /// Lower-case names are the same values as Diagnostic, Warning and Error; the others take
        /// free numbers in their severity group.
        /// </summary>
        diagnostic = Diagnostic,
        Debug = 102,
        DiagnosticGeneral = 103,
        warning = Warning,
        WarningGeneral = 201,
        error = Error,
        Exception = 306,
        ExceptionGeneral = 307,
        FormatError = 308,
        NumberingError = 309,
        ExceptionWithOutTrace = ErrorWithOutTrace,
    }
}
