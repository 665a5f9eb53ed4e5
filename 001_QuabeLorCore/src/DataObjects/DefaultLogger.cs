/*
 * A lazily created shared logger that forwards debug and error messages to the NLog logger named
 * SQLLog.
 */
using NLog;

namespace QuabeLor.Core.DataObjects
{
    public class DefaultLogger : ILogger
    {
        private static DefaultLogger _logger;

        public static DefaultLogger Instance
        {
            get
            {
                // Created on the first read of Instance and reused afterwards.
                if (_logger == null)
                {
                    _logger = new DefaultLogger();
                }
                return _logger;
            }
        }

        private Logger Log = LogManager.GetLogger("SQLLog");

        public void LogDebug(string msg)
        {
            Log.Debug(msg);
        }

        public void LogError(string error)
        {
            Log.Error(error);
        }
    }
}
