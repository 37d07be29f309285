/*
 * Logging contract: Debug and Warning take text, and Error takes an exception.
 */
using System;

namespace DorvoRix.Features.Logging
{
    public interface ILoggingService
    {
        void Debug(string message);
        void Warning(string message);
        void Error(Exception exception);
    }
}
