/*
 * Keeps a per-thread flag, false on each thread until set, that limits the current thread to
 * warnings and errors; other threads keep their own value.
 */
using System.Threading;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace
{
    internal static class LogContext
    {
        private static readonly ThreadLocal<bool> CanLogWarnAndErrorOnlyThreadLocal = new ThreadLocal<bool>();

        internal static bool CanLogWarnAndErrorOnly
        {
            get
            {
                return CanLogWarnAndErrorOnlyThreadLocal.Value;
            }
            set
            {
                LogContext.CanLogWarnAndErrorOnlyThreadLocal.Value = value;
            }
        }
    }
}
