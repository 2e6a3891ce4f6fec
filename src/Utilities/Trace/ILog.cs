/*
 * Logging calls for information, errors, and errors with their exception.
 */
using System;

namespace Dalnolio.AntiVirus.Business.AdminLauncher.Utilities.Trace
{
    public interface ILog
    {
        void Info(string message);

        void LogError(string message);

        void ErrorException(string message, Exception exception);
    }
}
