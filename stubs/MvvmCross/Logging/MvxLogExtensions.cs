// Stand-in for MvvmCross: the level shortcuts called on IMvxLog.
using System;
using System.Globalization;
using System.Linq;

namespace MvvmCross.Logging
{
    public static class MvxLogExtensions
    {
        public static void Trace(this IMvxLog logger, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Trace, () => Format(message, args));
        }

        public static void Info(this IMvxLog logger, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Info, () => Format(message, args));
        }

        public static void Warn(this IMvxLog logger, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Warn, () => Format(message, args));
        }

        public static void Error(this IMvxLog logger, Func<string> messageFunc)
        {
            logger.Log(MvxLogLevel.Error, messageFunc);
        }

        public static void Error(this IMvxLog logger, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Error, () => Format(message, args));
        }

        public static void Error(this IMvxLog logger, Exception exception, string message, params object[] args)
        {
            logger.Log(MvxLogLevel.Error, () => Format(message, args), exception);
        }

        /// <summary>
        /// Formats with the arguments when there are any. A message that is not a valid format
        /// string (an exception text with braces, say) is kept as is with the arguments appended.
        /// </summary>
        internal static string Format(string message, object[] args)
        {
            if (args == null || args.Length == 0)
            {
                return message;
            }

            try
            {
                return string.Format(CultureInfo.InvariantCulture, message, args);
            }
            catch (FormatException)
            {
                return message + " " + string.Join(" ", args.Select(a => a?.ToString()));
            }
        }

        /// <summary>
        /// Writes an exception that was caught on purpose to the registered log, if there is one.
        /// </summary>
        internal static void LogMasked(Exception exception)
        {
            if (Mvx.IoCProvider.TryResolve(out IMvxLog log))
            {
                log.Log(MvxLogLevel.Error, () => "Exception masked: " + exception.Message, exception);
            }
        }
    }
}
