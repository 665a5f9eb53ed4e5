using System;
using System.Diagnostics;
using System.Threading;

namespace QuabeLor.Tests.Helpers.Sdk
{
    public static class Until
    {
        /// <summary>Polls the condition until it holds or the time runs out; returns whether it held.</summary>
        public static bool True(Func<bool> condition, int milliseconds = 10000)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < milliseconds)
            {
                if (condition()) return true;
                Thread.Sleep(50);
            }
            return condition();
        }
    }
}
