using System;

namespace DorvoRix.Features.Logging
{
    /// <summary>
    /// Writes log entries to the console, each prefixed with its level.
    /// </summary>
    public class LoggingService : ILoggingService
    {
        public void Debug(string message) => Console.WriteLine($"[Debug] {message}");

        public void Warning(string message) => Console.WriteLine($"[Warning] {message}");

        public void Error(Exception exception) => Console.WriteLine($"[Error] {exception}");
    }
}
