/*
 * Declares error logging either from an exception or from code, message and stack-trace values.
 */
using System;

namespace Gardaria.Employee.Services.IServices
{
    public interface ICrashlyticsService
    {
        void LogError(Exception exception);
        void LogError(int code, string message, string stackTrace);
    }
}
