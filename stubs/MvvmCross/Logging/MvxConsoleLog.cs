// Stand-in for MvvmCross: the default log the setup registers.
using System;
using System.Globalization;

namespace MvvmCross.Logging
{
    /// <summary>
    /// Writes each entry as one line (plus the exception, if any) to the standard error stream, so
    /// it never mixes with a program's own output.
    /// </summary>
    internal sealed class MvxConsoleLog : IMvxLog
    {
        private static readonly object _lock = new object();

        public bool Log(MvxLogLevel logLevel, Func<string> messageFunc, Exception exception = null, params object[] formatParameters)
        {
            // A call without a message only asks whether the level is written; every level is.
            if (messageFunc == null)
            {
                return true;
            }

            var line = string.Format(CultureInfo.InvariantCulture, "[{0:HH:mm:ss.fff}] [{1}] {2}",
                DateTime.Now, logLevel, MvxLogExtensions.Format(messageFunc(), formatParameters));
            lock (_lock)
            {
                Console.Error.WriteLine(line);
                if (exception != null)
                {
                    Console.Error.WriteLine(exception);
                }
            }
            return true;
        }
    }
}
