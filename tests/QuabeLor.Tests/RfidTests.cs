/*
 * Runs two card readers end to end. The UHF gate reader talks TCP to a UhfReaderPeer on the
 * loopback address, and the test reads back each command the reader sends, including the relay
 * switching. The RD200 reads a temporary file that R200Api.Devices maps to its device key. Each
 * test subscribes to the reader's card event, collects what it reports in a ConcurrentQueue and
 * polls that queue with Wait.Until.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.CardReaders;
using QuabeLor.Core.Hardware.Ethernet;
using QuabeLor.Tests.Helpers.Hardware;
using QuabeLor.Tests.Helpers.Sdk;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The UHF gate reader over the UHFReaderApi stand-in and a reader peer on 127.0.0.1, and the RD200 composed
    /// by MEF over the EasyPOD stand-in's device file.
    /// </summary>
    public class RfidTests
    {
        [Fact]
        public void UhfGate_ReportsATagOnceAndPulsesTheRelayOnlyWhenGranted()
        {
            using (var peer = new UhfReaderPeer())
            {
                var reader = new UHFReader(1, "127.0.0.1", peer.Port, 0, AcessoTipos.Entrada);
                var cards = new ConcurrentQueue<CardEventData>();
                // The handler's return value is the grant decision: only serials ending in ABCD
                // are granted, so only the first tag below pulses the relay.
                reader.CardRecived += (c, r) => { cards.Enqueue(c); return c.Serial.EndsWith("ABCD"); };
                reader.Connect();
                Assert.True(reader.InitOk);
                // The read command is the first line the peer receives after Connect; InitOk is
                // checked against a peer that never answers in the second block.
                Assert.Equal("READ EPC 0 1 3", peer.Next());

                // The raw EPC has 28 hex digits, but the reported serial (checked below) is its
                // first 24, E2000017221101441890ABCD, so the trailing EF01 is gone before the
                // handler tests the ending.
                peer.Send("EPC 0 E2000017221101441890ABCDEF01");
                Assert.Equal("IO 0 1", peer.Next());
                // Timing starts once the relay-on command has been seen, so the 800–3000 ms range
                // bounds the pulse length plus delivery delay.
                var pulse = Stopwatch.StartNew();
                Assert.Equal("IO 0 0", peer.Next());
                Assert.InRange(pulse.ElapsedMilliseconds, 800, 3000);
                var card = cards.Single();
                Assert.Equal("E2000017221101441890ABCD", card.Serial);
                Assert.Equal(1, card.IDLeitor);

                // The repeated tag adds no card, because the count reaches 2 only through the 1234
                // tag; that tag is refused, so no IO command follows.
                peer.Send("EPC 0 E2000017221101441890ABCDEF01");
                peer.Send("EPC 0 E20000172211014418901234");
                Assert.True(Wait.Until(() => cards.Count == 2));
                Assert.Equal("E20000172211014418901234", cards.Last().Serial);
                // A null from Next(1500) means nothing reached the peer within 1500 ms, which
                // proves the refused card did not pulse the relay.
                Assert.Null(peer.Next(1500));
                reader.Disconect();
                Assert.True(Wait.Until(() => peer.Closed));
            }
            // A reader that takes the link but never answers the read command is not left initialised.
            using (var mute = new TcpPeer())
            {
                // TcpPeer accepts the connection but never replies, so the read command gets no
                // answer.
                var reader = new UHFReader(2, "127.0.0.1", mute.Port, 0, AcessoTipos.Entrada);
                reader.Connect();
                Assert.False(reader.InitOk);
            }
        }

        [Fact]
        public void Rd200_PollsTheCardLyingOnTheReaderOncePerDebounceWindow()
        {
            var device = Path.GetTempFileName();
            // Registers the temp file under the device key, so the composed RD200 polls this file
            // as its reader.
            R200Api.Devices["0E62:0317:1"] = device;
            var rd200 = Hardware.Compose<RD200>();
            var cards = new ConcurrentQueue<string>();
            rd200.NewCard += (c, serial) => cards.Enqueue(c);
            rd200.Start();
            try
            {
                // The frame is a four-byte header 02 10 00 00 followed by 12 serial bytes 01..0C.
                // The serial is reported as those 12 bytes reversed and written in hex:
                // 0C0B0A090807060504030201.
                File.WriteAllBytes(device, new byte[] { 0x02, 0x10, 0, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 });
                Assert.True(Wait.Until(() => cards.Count == 1));
                // The same card stays in the file for a second, and Single then proves it was
                // reported only once.
                Thread.Sleep(1000);
                Assert.Equal("0C0B0A090807060504030201", cards.Single());

                // Reversing A1 B2 C3 D4 followed by eight zeros gives eight zero bytes and then
                // D4C3B2A1, so leading zeros are kept in the 24-digit serial.
                File.WriteAllBytes(device, new byte[] { 0x02, 0x10, 0, 0, 0xA1, 0xB2, 0xC3, 0xD4, 0, 0, 0, 0, 0, 0, 0, 0 });
                Assert.True(Wait.Until(() => cards.Count == 2));
                Assert.Equal("0000000000000000D4C3B2A1", cards.Last());

                // Stopped and started again, it goes on polling.
                rd200.Stop();
                rd200.Start();
                // The pause lets the restarted poll read the previous frame before a new card is
                // written.
                Thread.Sleep(500);
                File.WriteAllBytes(device, new byte[] { 0x02, 0x10, 0, 0, 1, 2, 3, 4, 0, 0, 0, 0, 0, 0, 0, 0 });
                Assert.True(Wait.Until(() => cards.Last() == "000000000000000004030201"));
            }
            finally
            {
                // Polling is stopped before the file is deleted, so the reader does not read a
                // missing file.
                rd200.Stop();
                File.Delete(device);
            }
        }
    }
}
