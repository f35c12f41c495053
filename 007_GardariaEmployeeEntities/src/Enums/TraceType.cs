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
    }
}
