using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuabeLor.Core.Types
{
    public static class Execute
    {
        private static readonly Logger il = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Runs the action; a failure is logged and handed to onError (when given), never thrown.
        /// </summary>
        public static void Try(Action action, Action<Exception> onError)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                il.Error(ex);
                onError?.Invoke(ex);
            }
        }

        /// <summary>
        /// Runs the action once, after the delay, on a pool thread.
        /// </summary>
        public static void WaitAndExecute(int milliseconds, Action action)
        {
            Task.Run(() =>
            {
                Thread.Sleep(milliseconds);
                Try(action, null);
            });
        }
    }
}
