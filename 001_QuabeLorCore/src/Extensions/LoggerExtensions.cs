/*
 * Adds an NLog Logger extension that logs a message at Debug level after passing it through
 * Sanitize.
 */
using NLog;

namespace QuabeLor.Core.Extensions
{
    public static class LoggerExtensions
    {
        public static void DebugSanitized(this Logger logger, string message)
        {
            logger.Debug(message.Sanitize());
        }
    }
}
