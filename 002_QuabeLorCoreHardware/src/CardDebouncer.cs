using System;
using System.Collections.Generic;

namespace QuabeLor.Core.Hardware
{
    /// <summary>
    /// Lets a card through at most once per window: Check is true for a card that was not let
    /// through in the last ms milliseconds.
    /// </summary>
    public class CardDebouncer
    {
        private readonly long _ms;
        private readonly Dictionary<string, DateTime> _lastSeen = new Dictionary<string, DateTime>();

        public CardDebouncer(long ms)
        {
            _ms = ms;
        }

        public bool Check(string card)
        {
            var now = DateTime.UtcNow;
            lock (_lastSeen)
            {
                DateTime last;
                if (_lastSeen.TryGetValue(card, out last) && (now - last).TotalMilliseconds < _ms)
                    return false;
                _lastSeen[card] = now;
                // Forget cards out of the window so the table does not grow for ever.
                if (_lastSeen.Count > 256)
                {
                    var old = new List<string>();
                    foreach (var kv in _lastSeen)
                        if ((now - kv.Value).TotalMilliseconds >= _ms)
                            old.Add(kv.Key);
                    foreach (var k in old)
                        _lastSeen.Remove(k);
                }
                return true;
            }
        }
    }
}
