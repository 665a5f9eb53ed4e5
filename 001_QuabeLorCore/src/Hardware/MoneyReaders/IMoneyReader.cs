/*
 * Cash reader contract: Open starts a session for a user ID with session text, Close ends it, and
 * events report received amounts, info, errors, alerts and a closing long and decimal.
 */
using System;

namespace QuabeLor.Core.Hardware.MoneyReaders
{
    public interface IMoneyReader
    {
        long ID { get; set; }

        [ServerMethod]
        event Action<decimal, MoneyTypes, decimal, long> MoneyRecieved;

        [ServerMethod]
        event Action<string> MoneyReaderInfo;

        [ServerMethod]
        event Action<string> MoneyReaderError;

        [ServerMethod]
        event Action<string> MoneyReaderAlert;

        [ServerMethod]
        event Action<long, decimal> MoneyReaderClosed;

        void Open(long userID, string sessionInfo);

        void Close();
    }
}
