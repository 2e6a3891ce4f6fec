using System;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace
{
    /// <summary>
    /// Writes through System.Diagnostics.Trace; Info is skipped while the thread logs warnings and
    /// errors only.
    /// </summary>
    public class Log : ILog
    {
        public void Info(string message)
        {
            if (!LogContext.CanLogWarnAndErrorOnly)
            {
                System.Diagnostics.Trace.TraceInformation(message);
            }
        }

        public void LogError(string message)
        {
            System.Diagnostics.Trace.TraceError(message);
        }

        public void ErrorException(string message, Exception exception)
        {
            System.Diagnostics.Trace.TraceError(message + ": " + exception);
        }
    }
}
