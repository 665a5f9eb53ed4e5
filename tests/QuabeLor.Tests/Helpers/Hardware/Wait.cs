using System;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Hardware
{
    /// <summary>Test helper: polls a condition until it holds or the time is up.</summary>
    public static class Wait
    {
        public static bool Until(Func<bool> condition, int timeoutMs = 10000)
        {
            var end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    return false;
                Thread.Sleep(20);
            }
            return true;
        }
    }
}
