/*
 * Contract for writing exceptions and plain informational messages to a log.
 */
using System;

namespace Galbebex.Verify.Sage.Contracts.Interfaces
{
    public interface ILoggingService
    {
        void LogError(Exception ex);
        void LogMessage(string message);
    }
}
