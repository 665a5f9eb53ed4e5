/*
 * Each test drives a hardware part and checks both the values its events raise and the exact bytes
 * it writes back. Serial and USB parts come from a MEF container. The .Single() calls also fail if
 * a type is exported more than once. CAN, door, vending, payment and report clients are built
 * directly. Handlers are subscribed before Start or Connect. Device input is written in the order
 * a real device would send it. Every driver is stopped in a finally block, so a failed assertion
 * does not leave its port or socket open for the next case.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.CAN;
using QuabeLor.Core.Hardware.CAN.Constants;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using QuabeLor.Core.Hardware.Alerters;
using QuabeLor.Core.Hardware.CardReaders;
using QuabeLor.Core.Hardware.Displays;
using QuabeLor.Core.Hardware.Ethernet;
using QuabeLor.Core.Hardware.Ethernet.MXS;
using QuabeLor.Core.Hardware.Ethernet.Vending;
using QuabeLor.Core.Hardware.MoneyReaders.CashDro;
using QuabeLor.Core.Types;
using QuabeLor.Tests.Helpers.Hardware;
using QuabeLor.Tests.Helpers.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The drivers of 002 through their own transports, each against a stand-in device on this
    /// machine: a pseudo-terminal for serial ports, a listener on 127.0.0.1 for TCP and HTTP(S).
    /// </summary>
    public class HardwareTests
    {
        /// <summary>
        /// Start and end markers of a CAN converter frame. The exchange helper wraps each request
        /// in them and reads until an end marker returns.
        /// </summary>
        const string SOF = "\x7f", EOF = "\x7e";

        /// <summary>The hardware parts as the application gets them: MEF exports of the built assembly.</summary>
        static List<IHardware> ComposeParts()
        {
            // A new container per call creates new part instances, so handlers subscribed in one
            // test never fire in another.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(MF7).Assembly));
            return container.GetExportedValues<IHardware>().ToList();
        }

        [Fact]
        public void SerialReadersAndAlerter_RaiseWhatTheirFramesCarry()
        {
            var parts = ComposeParts();
            // Each case lists a part, the writes sent in order, and the one value it must raise.
            // Worked cases: MF7 keeps the first 14 of 17 digits. RF3B turns 0000123456 into
            // 123456. RF125 drops the last two characters of 0102ABCDEF99. RF125_6H10D keeps
            // ABCDEF from the same field.
            var cases = new (IHardware part, string[] writes, string expected)[]
            {
                (parts.OfType<MF7>().Single(), new[] { "\x02" + "12345678901234567\r\n\x03" }, "12345678901234"),
                (parts.OfType<RF3B>().Single(), new[] { "%XY0000123456ZW?" }, "123456"),
                // An empty frame before the card in the same read: the card is still taken.
                (parts.OfType<RF125>().Single(), new[] { "\x02\x03\x02" + "0102ABCDEF99\x03" }, "0102ABCDEF"),
                (parts.OfType<RF125_6H10D>().Single(), new[] { "\x02" + "0102ABCDEF99\x03" }, "ABCDEF"),
                // Latin-1: a byte above 0x7F keeps its value.
                (parts.OfType<DiamondBarCode>().Single(), new[] { "junk\x02" + "560123\xC7\r\x03" }, "560123\xC7"),
                // MPL has no framing: a partial read is dropped after a quiet gap, then 10 characters make a card.
                (parts.OfType<MPL>().Single(), new[] { "12345", "1234567890" }, "1234567890"),
                (parts.OfType<Alerter>().Single(), new[] { "$7,2,PORTA ABERTA\r#" }, "PORTA ABERTA"),
            };
            // One pseudo-terminal serves every case in turn. Each part's Stop in finally releases
            // the port before the next part opens it.
            using (var pty = new PtyPair())
            {
                foreach (var c in cases)
                {
                    var got = new List<string>();
                    // Every part, the alerter included, is cast to the serial CardReader base. For
                    // the alerter, the single expected entry means only one of NewCard and
                    // NewAlert may fire for its frame.
                    var reader = (CardReader<string, SerialTransport>)c.part;
                    // The handlers take the same lock as the assertions, so adds and reads of got
                    // never overlap.
                    reader.NewCard += (card, serial) => { lock (got) got.Add(card); };
                    if (c.part is Alerter alerter)
                        alerter.NewAlert += a => { lock (got) got.Add(a); };
                    c.part.PortName = pty.SlavePath;
                    c.part.Start();
                    try
                    {
                        foreach (var w in c.writes)
                        {
                            pty.Write(w);
                            // The 800 ms pause after each write leaves a quiet gap between reads.
                            // The MPL case needs that gap to drop "12345" before the ten-character
                            // read arrives.
                            System.Threading.Thread.Sleep(800);
                        }
                        // The part's type name is the failure message, so a timeout names the
                        // driver that raised nothing.
                        Assert.True(Wait.Until(() => { lock (got) return got.Count > 0; }), c.part.GetType().Name);
                        // Exact equality against one entry also fails on a duplicate raise or an
                        // extra frame.
                        lock (got)
                            Assert.Equal(new[] { c.expected }, got);
                    }
                    finally
                    {
                        c.part.Stop();
                    }
                }
            }
        }

        [Fact]
        public void CustomerDisplays_SendLine1Line2AndStandby()
        {
            var parts = ComposeParts();
            using (var pty = new PtyPair())
            {
                // OfType also yields types derived from CD5220_20. The exact-type predicate keeps
                // only that class itself.
                var cd = parts.OfType<CD5220_20>().Single(p => p.GetType() == typeof(CD5220_20));
                cd.PortName = pty.SlavePath;
                cd.Start();
                try
                {
                    cd.NewLinha1ToDisplay("Qty", "Agua", 2, "9.99");
                    // Alignment 2 right-aligns the text and price: "Qty" on the left, then "Agua
                    // 9.99" ending at column 20.
                    Assert.Equal("\x1bQA" + "Qty        Agua 9.99" + "\r", pty.ReadUntil(s => s.EndsWith("\r")));
                    cd.NewLinha2ToDisplay("", "Café €", 1, "");
                    // Alignment 1 centres: "Cafe E" is 6 characters, leaving 14 spaces split 7 and
                    // 7. é and € come out as e and E.
                    Assert.Equal("\x1bQB" + "       Cafe E       " + "\r", pty.ReadUntil(s => s.EndsWith("\r")));
                    cd.DisplayGoToStandbyMode("Param", "Lic", DateTime.Now);
                    // Standby writes both lines padded to 20. The read waits until splitting on \r
                    // gives three pieces, that is, two carriage returns.
                    Assert.Equal("\x1bQA" + "Param".PadRight(20) + "\r\x1bQB" + "Lic".PadRight(20) + "\r", pty.ReadUntil(s => s.Split('\r').Length > 2));
                }
                finally
                {
                    cd.Stop();
                }

                var cd19 = parts.OfType<CD5220_19>().Single();
                cd19.PortName = pty.SlavePath;
                cd19.Start();
                try
                {
                    cd19.NewLinha1ToDisplay("", "Total", 2, "");
                    // Here alignment 2 pads to 19 columns instead of 20.
                    Assert.Equal("\x1bQA" + "Total".PadLeft(19) + "\r", pty.ReadUntil(s => s.EndsWith("\r")));
                }
                finally
                {
                    cd19.Stop();
                }

                var epson = parts.OfType<EPSON>().Single();
                epson.PortName = pty.SlavePath;
                epson.Start();
                try
                {
                    epson.NewLinha2ToDisplay("", "Obrigado", 0, "");
                    // The four-character prefix plus 20 padded characters make 24, which is the
                    // length the read waits for.
                    Assert.Equal("\x1f$\x01\x02" + "Obrigado".PadRight(20), pty.ReadUntil(s => s.Length >= 24));
                }
                finally
                {
                    epson.Stop();
                }
            }
        }

        [Fact]
        public void UsbReaders_ReadTheCardsTypedIntoTheirDevice()
        {
            var parts = ComposeParts();
            foreach (var part in new IHardware[] { parts.OfType<RF125USB>().Single(), parts.OfType<RF3M>().Single() })
            {
                // Each reader gets its own FIFO, deleted in finally, so reports from one part
                // cannot reach the other.
                var fifo = HidKeyboard.NewFifo();
                var got = new List<string>();
                ((CardReader<string, USBTransport>)part).NewCard += (card, serial) => { lock (got) got.Add(card); };
                part.PortName = fifo;
                part.Start();
                try
                {
                    // The write end is opened only after Start. Disposing it at the end of the
                    // block closes the device before the wait.
                    using (var dev = new FileStream(fifo, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
                    {
                        // RF3M takes only 8- or 14-digit cards: the 3-digit one is dropped there.
                        var reports = HidKeyboard.Reports("123").Concat(HidKeyboard.Reports("00123456")).ToArray();
                        dev.Write(reports, 0, reports.Length);
                    }
                    // The same reports give RF125USB both cards but RF3M only the 8-digit one.
                    var expected = part is RF3M ? new[] { "00123456" } : new[] { "123", "00123456" };
                    Assert.True(Wait.Until(() => { lock (got) return got.Count >= expected.Length; }), part.GetType().Name);
                    // The extra 100 ms after the count is reached gives any unexpected further
                    // card time to arrive, so exact equality can catch it.
                    System.Threading.Thread.Sleep(100);
                    lock (got)
                        Assert.Equal(expected, got);
                }
                finally
                {
                    part.Stop();
                    File.Delete(fifo);
                }
            }
        }

        [Fact]
        public void CanConverter_AnswersTheBoardsCardsDoorsAndMaintenance()
        {
            using (var pty = new PtyPair())
            {
                var conv = new CANConvComm { PortName = pty.SlavePath };
                var cards = new Dictionary<int, CanCard>();
                var requests = new List<CanAccessRequest>();
                var events = new List<string>();
                // Cards 1 to 4 take these types and modes by position. The frames address them as
                // 0001 to 0004, and the events report that number as CardID.
                var types = new[] { CanCardTypes.MXS_IP_V1, CanCardTypes.MXS_IP_K, CanCardTypes.MXS_IP_V2, CanCardTypes.MXS_IP_M20 };
                var modes = new[] { CanCardModes.Normal, CanCardModes.Acesso, CanCardModes.Access, CanCardModes.Acesso };
                for (int id = 1; id <= 4; id++)
                {
                    var c = CanCard.Create(conv, 100 + id, id, types[id - 1], modes[id - 1], TipoLeituraCartoes.N_Cartao, AcessoTipos.Indefinido, types[id - 1], 7, 0);
                    // Every access is granted except serial "0506". The reply carries the time
                    // 08:05:09 and echoes the request's direction back.
                    c.OnAccessRequest += req => { lock (requests) requests.Add(req); return Task.FromResult(CanAccessRequestResult.Access(req, req.Serial != "0506", "", new DateTime(2024, 1, 1, 8, 5, 9), req.Sentido)); };
                    c.OnVersaoReceived += (card, v) => { lock (events) events.Add(card.CardID + " version " + v); return Task.FromResult(true); };
                    c.OnDoorRequest += (m, card) => { lock (events) events.Add(card.CardID + " door " + (int)m); return Task.FromResult(true); };
                    c.OnRexRequest += card => { lock (events) events.Add(card.CardID + " rex"); return Task.FromResult(true); };
                    c.OnMasterRequest += card => { lock (events) events.Add(card.CardID + " master"); return Task.FromResult(true); };
                    // Cards are registered before Start, so the first frame already finds its
                    // card.
                    conv.AddCanCard(c);
                    cards[id] = c;
                }
                var errors = new List<string>();
                conv.OnError += e => { lock (errors) errors.Add(e); return Task.FromResult(true); };
                conv.Start();
                try
                {
                    Func<string, string> exchange = frame =>
                    {
                        pty.Write(SOF + frame + EOF);
                        return pty.ReadUntil(s => s.Contains(EOF));
                    };

                    // Mxs_V: card bytes 12 34 56, entry code 1 -> "a" permit frame with its checksum.
                    Assert.Equal(SOF + "0001ac132" + EOF, exchange("0001A012034056001"));
                    Assert.Equal("123456", requests[0].Serial);
                    Assert.Equal(AcessoTipos.Entrada, requests[0].Sentido);
                    // Mxs_K answers with "A" + the verdict byte; Mxs3 (1B18) with "A", the verdict, the time, 0 and its direction.
                    Assert.StartsWith(SOF + "0002Ac\x01", exchange("0002a099088001"));
                    // The groups 099 and 088 become the serial 9988. The trailing 001 is not part
                    // of it.
                    Assert.Equal("9988", requests[1].Serial);
                    // The serial 0506 is refused: verdict byte 0, then the time as bytes 8, 5 and
                    // 9, then "0" and direction byte 1 for Entrada.
                    Assert.StartsWith(SOF + "0003Ac\x00\x08\x05\x09" + "0\x01", exchange("0003ac\x05\x06" + "1"));
                    Assert.Equal(AcessoTipos.Entrada, requests[2].Sentido);
                    // Mxs_M20: every byte is the card, permit as "a1".
                    Assert.StartsWith(SOF + "0004ac1", exchange("0004A042043"));
                    Assert.Equal("4243", requests[3].Serial);

                    // Door, REX and master requests are answered and raised.
                    Assert.Equal(SOF + "0001oc23F" + EOF, exchange("0001Oc2"));
                    Assert.Equal(SOF + "0002bc\x01" + "02" + EOF, exchange("0002b001"));
                    Assert.Equal(SOF + "0002Mc2C" + EOF, exchange("0002m"));
                    // Mxs_K echoes a door frame with "o"; Mxs_M20 answers master with lower-case "m".
                    Assert.Equal(SOF + "0002oc13F" + EOF, exchange("0002oc1"));
                    Assert.Equal(SOF + "0004mc0A" + EOF, exchange("0004M"));

                    // Version request: a card read while it waits is answered too, and the board's reply is taken as the answer it waited for.
                    cards[1].SendVersaoFWRequest();
                    Assert.Equal(SOF + "0001DcV70" + EOF, pty.ReadUntil(s => s.Contains(EOF)));
                    // The card frame arrives while the version request is still waiting. The
                    // converter must still raise the access request, making five in all.
                    pty.Write(SOF + "0001A012034056001" + EOF);
                    Assert.True(Wait.Until(() => { lock (requests) return requests.Count == 5; }));
                    pty.Write(SOF + "0001DcV2.5" + EOF);
                    // The permit is the same frame as in the first exchange because it is for the
                    // same card.
                    Assert.Equal(SOF + "0001ac132" + EOF, pty.ReadUntil(s => s.Contains(EOF)));
                    Assert.True(Wait.Until(() => { lock (events) return events.Contains("1 version V2.5"); }));
                    lock (events)
                        Assert.Superset(new HashSet<string> { "1 door 2", "2 rex", "2 master" }, new HashSet<string>(events));

                    // Maintenance requests left unanswered are reported once the wait times out.
                    cards[1].SendResetUCRequest();
                    cards[4].SendDebugModeRequest(true);
                    // '\x7e' is EOF, so more than two pieces means both maintenance frames have
                    // arrived.
                    var sent = pty.ReadUntil(s => s.Split('\x7e').Length > 2);
                    Assert.Contains("0001DcTt", sent);
                    Assert.Contains("0004DcD1", sent);
                    // The error text names each request without the "c" that the sent frame
                    // carries after "D". The wait adds 3000 ms to the driver's own response
                    // timeout.
                    Assert.True(Wait.Until(() => { lock (errors) return errors.Exists(e => e.Contains("No response") && e.Contains("0001DTt")) && errors.Exists(e => e.Contains("0004DD1")); }, Constantes.WAIT_RESPONSE_TIMEOUT + 3000));
                }
                finally
                {
                    // The converter stops first, then each card.
                    conv.Stop();
                    foreach (var c in cards.Values)
                        c.Stop();
                }
            }
        }
        [Fact]
        public void MxsDoorController_HandshakesAnswersCardsAndOpensTheDoor()
        {
            using (var peer = new TcpPeer())
            {
                // The controller has id 3 and uses Acesso mode with card reading.
                var device = new MxsDevice(3, "127.0.0.1", peer.Port, CanCardModes.Acesso, TipoLeituraCartoes.Cartao, 0, 0, AcessoTipos.Indefinido);
                Command asked = null;
                // The handler grants access and sets the time to 08:05. The answer frame then
                // carries 0805.
                device.OnAccessRequest += (d, cmd) => { asked = cmd; cmd.Hora = new DateTime(2024, 1, 1, 8, 5, 0); return true; };
                var errors = new List<string>();
                device.OnError += (id, e) => { lock (errors) errors.Add(e); };
                device.Connect();
                try
                {
                    peer.Accept();
                    // On connecting it asks the board's version; the answer picks the mXSRabbit protocol.
                    Assert.Equal("%1GSW02DV?", peer.ReadUntil(s => s.EndsWith("?")));
                    // One write holds two frames: the acknowledgement of the version request and
                    // the board's version reply.
                    peer.Write("%1gsw02?%1mxs10dmXSRabbit?");
                    Assert.Equal("%1MXS10?", peer.ReadUntil(s => s.EndsWith("?")));

                    // A card on reader C, entering: acknowledged, asked, answered.
                    peer.Write("%2mxs09aC1123456?");
                    // The device acknowledges frame %2 and sends its answer with the same index.
                    // Reader C entering becomes "AC1" in the answer.
                    Assert.Equal("%2MXS09?%2GSW08AC110805?", peer.ReadUntil(s => s.Split('?').Length > 2));
                    Assert.Equal("123456", asked.Serial);
                    Assert.Equal(AcessoTipos.Entrada, asked.Tipo);
                    peer.Write("%2gsw08?");

                    device.OpenDoor(new TerminalInfo { Leitor = 1, Sentido = AcessoTipos.Entrada });
                    // The next message takes index 3. Opening the door on reader 1, entering,
                    // sends "AB1" followed by a zero time.
                    Assert.Equal("%3GSW08AB110000?", peer.ReadUntil(s => s.EndsWith("?")));
                    // The board drops before its ack: the new connection asks the version again.
                    peer.Accept();
                    Assert.Equal("%4GSW02DV?", peer.ReadUntil(s => s.EndsWith("?")));
                    // An acknowledgement of another message (other index and length) is out of sync.
                    peer.Write("%9gsw03?");
                    Assert.True(Wait.Until(() => { lock (errors) return errors.Contains("Out of sync"); }));
                    // The next post resends the queue head first; its ack lets the new message go.
                    device.OpenDoor(new TerminalInfo { Leitor = 1, Sentido = AcessoTipos.Entrada });
                    Assert.Equal("%4GSW02DV?", peer.ReadUntil(s => s.EndsWith("?")));
                    peer.Write("%4gsw02?");
                    // Only after %4 is acknowledged does the door message go, now as index 5.
                    Assert.Equal("%5GSW08AB110000?", peer.ReadUntil(s => s.EndsWith("?")));
                }
                finally
                {
                    device.Disconnect();
                }
            }
        }

        [Fact]
        public void VendingMachine_StartsUpSellsToACardAndCancelsWithoutBalance()
        {
            using (var peer = new TcpPeer())
            {
                var vending = new mXSRabbitVending(4, "127.0.0.1", peer.Port);
                var log = new List<string>();
                // Card "1234" gets user 42 with a balance of 12.34. Any other card gets user 42
                // with a zero balance.
                vending.OnCardReaded += (v, card, pass) => { lock (log) log.Add("card " + card + "/" + pass); return new VendingStartSession { UtilizadorID = 42, Saldo = card == "1234" ? 12.34m : 0m }; };
                vending.OnProductSelect += (v, product, price) => { lock (log) log.Add("product " + product + " " + price); };
                vending.OnBuy += (v, product, price, motor) => { lock (log) log.Add("buy " + product + " " + price + " " + motor); };
                vending.Connect();
                try
                {
                    peer.Accept();
                    Func<string, string> exchange = frame =>
                    {
                        peer.Write(frame);
                        return peer.ReadUntil(s => s.EndsWith("*"));
                    };
                    // The board's frames are written with doubled markers ("##...**"), and the
                    // driver answers with single ones ("#...*").
                    Assert.Equal("#R1*", exchange("##X**"));
                    Assert.Equal("#A1*", exchange("##R**"));
                    peer.Write("##A**");
                    // The card frame splits into card 1234 and pass 5678. The acknowledgement
                    // follows the balance in cents over five digits: 12.34 becomes 1234, then
                    // 01234.
                    Assert.Equal("#c*#B01234*", Exchange2(peer, "##c12345678**"));
                    Assert.Equal(42L, vending.UtilizadorID);
                    peer.Write("##B**");
                    // The board sends price 00150 for product A12. The log keeps both as the
                    // strings received.
                    Assert.Equal("#P1*", exchange("##P00150A12**"));
                    // The buy event reports motor 1 from this frame.
                    Assert.Equal("#V*", exchange("##V1**"));
                    // A card without balance gets its session cancelled.
                    Assert.Equal("#c*#E1*", Exchange2(peer, "##c99995678**"));
                    // Two sessions back to back: the second waits for the first's ack.
                    peer.Write("##E**");
                    // Two sessions are queued: 10 becomes 01000 and 20 becomes 02000.
                    vending.StartSession(7, 10m);
                    vending.StartSession(8, 20m);
                    // The read asks for two frames but gets only the first within 1000 ms. The
                    // second session is not sent until the "##B**" acknowledgement.
                    Assert.Equal("#B01000*", peer.ReadUntil(s => s.Split('*').Length > 2, 1000));
                    Assert.Equal("#B02000*", exchange("##B**"));
                    lock (log)
                        Assert.Equal(new[] { "card 1234/5678", "product A12 00150", "buy A12 00150 1", "card 9999/5678" }, log);
                }
                finally
                {
                    vending.Disconnect();
                }
            }
        }

        /// <summary>
        /// Reads until two frames are complete, for replies made of an acknowledgement followed by
        /// a second frame.
        /// </summary>
        static string Exchange2(TcpPeer peer, string frame)
        {
            peer.Write(frame);
            return peer.ReadUntil(s => s.Split('*').Length > 2);
        }

        [Fact]
        public void CashDro_RunsAnOperationOverHttpsWithItsOwnCertificate()
        {
            // The response is chosen by the operation name in the query. Any operation not named
            // gets code 1 with empty data.
            using (var peer = new HttpPeer(request =>
            {
                var target = request.Path;
                var op = target.Split(new[] { "operation=" }, StringSplitOptions.None)[1].Split('&')[0];
                // startOperation returns id 77. askOperation returns the operation as JSON inside
                // a JSON string. setOperationImported returns code 0.
                var json = op == "startOperation" ? "{\"code\":1,\"data\":\"77\"}"
                    : op == "askOperation" ? "{\"code\":1,\"data\":\"{\\\"operation\\\":{\\\"operationId\\\":77,\\\"state\\\":\\\"F\\\",\\\"total\\\":500,\\\"totalIn\\\":1000,\\\"totalOut\\\":500}}\"}"
                    : op == "setOperationImported" ? "{\"code\":0,\"data\":\"unknown operation\"}"
                    : "{\"code\":1,\"data\":\"\"}";
                return new HttpPeer.Response { Body = json };
            }, https: true))
            {
                // The last two arguments reach the server as posid=5 and posuser=9, per the URL
                // assertion below.
                var client = new CashDroClient("127.0.0.1:" + peer.Port, "pos", "secret", 5, 9);

                // Payment is sent as type=3, with the amount 500 in the JSON parameters.
                var start = client.Start(CashDroOperationType.Payment, 500);
                Assert.True(start.Ok, start.Message);
                Assert.Equal(77, start.Value);
                Assert.True(client.Acknowledge(77).Ok);
                var ask = client.Ask(77);
                Assert.True(ask.Ok, ask.Message);
                Assert.Equal("F", ask.Value.operation.state);
                Assert.Equal(1000, ask.Value.operation.totalIn);
                Assert.True(client.Finish(77, CashDroFinishType.Finalize).Ok);
                var set = client.Set(77);
                // Code 0 makes the result fail, with the server's data text as its message.
                Assert.False(set.Ok);
                Assert.Equal("unknown operation", set.Message);

                // The five calls must reach the server in this order, one request each.
                Assert.Equal(new[] { "startOperation", "acknowledgeOperationId", "askOperation", "finishOperation", "setOperationImported" },
                    peer.Requests.Select(r => r.Path.Split(new[] { "operation=" }, StringSplitOptions.None)[1].Split('&')[0]));
                Assert.Equal("/Cashdro3WS/index.php?operation=startOperation&name=pos&password=secret&type=3&posid=5&posuser=9&parameters={\"amount\":500}",
                    Uri.UnescapeDataString(peer.Requests[0].Path));
                // Finalize is sent as type=1.
                Assert.EndsWith("operationId=77&type=1", peer.Requests[3].Path);
            }
        }

        [Fact]
        public void ReportingRestClient_DownloadsTheDocument()
        {
            // The body includes a 0xFF byte and a 0 byte, so the bytes must pass through without
            // any text decoding to compare equal.
            var xps = new byte[] { 0x50, 0x4B, 3, 4, 0xFF, 0 };
            using (var peer = new HttpPeer(request => new HttpPeer.Response { Bytes = xps }))
            using (var client = new ReportingRestClient("http://127.0.0.1:" + peer.Port + "/api/reports/doc.xps"))
            {
                Assert.Equal(xps, client.GetXPS());
                Assert.Equal("/api/reports/doc.xps", peer.Requests.Single().Path);
                Assert.Equal("application/octet-stream", peer.Requests.Single().Headers["Accept"]);
            }
        }

        [Fact]
        public void Codecs_MxReaderAndPlates()
        {
            // mXReader: what the host builds, the reader's parser reads back; a wrong CRC leaves no data.
            var sent = new mXReaderSendedFrame { TOF = MxRSendedFrameTypes.CardResponse, SN = 0x1A, Data = new[] { "1", "AB" } }.ToString();
            // Fields are comma-separated, then the CRC of everything up to the last comma, in hex,
            // then "#".
            Assert.Equal("$2,0,1A,0,4,1,AB," + mXReaderRecivedFrame.CalculaCRC("$2,0,1A,0,4,1,AB,", 16).ToString("X") + "#", sent);
            // With argument 2, the CRC of "$1," is the XOR of its three character codes: 0x24 ^
            // 0x31 = 0x15, then ^ 0x2C = 0x39.
            Assert.Equal(0x24 ^ 0x31 ^ 0x2C, mXReaderRecivedFrame.CalculaCRC("$1,", 2));
            // A bad-CRC frame and a short one leave the good frame that follows them in the buffer whole.
            var data = "noise$1,0,2,0,1,9,00#$1,0,2#" + sent;
            // The first Parse returns a frame with null Data for the bad CRC. The second returns
            // null for the short frame. The third returns the good one.
            var bad = mXReaderRecivedFrame.Parse(ref data);
            Assert.NotNull(bad);
            Assert.Null(bad.Data);
            Assert.Null(mXReaderRecivedFrame.Parse(ref data));
            var frame = mXReaderRecivedFrame.Parse(ref data);
            // The number 2 sent as CardResponse is read back as IOChange, so the two enums share
            // codes.
            Assert.Equal(MxRRecivedFrameTypes.IOChange, frame.TOF);
            Assert.Equal(0x1Au, frame.SN);
            Assert.Equal(new[] { "1", "AB" }, frame.Data);

            // Plates from the camera's XML.
            var xml = "<Plates version=\"2.0\" xmlns=\"http://www.std-cgi.com/ver20/XMLSchema\"><Plate><captureTime>20240102T0304055000</captureTime>"
                + "<plateNumber>12AB34</plateNumber><direction>forward</direction></Plate><Plate><plateNumber>99ZZ99</plateNumber></Plate></Plates>";
            // The second plate has no capture time. Only its number is checked.
            var plates = Plate.FromXml(xml);
            Assert.Equal(new[] { "12AB34", "99ZZ99" }, plates.Select(p => p.PlateNumber));
            // The trailing digits 5000 become 500 milliseconds.
            Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5, 500), plates[0].CaptureTime);
            // Cut-off XML gives null rather than throwing.
            Assert.Null(Plate.FromXml("<Plates"));
        }
    }
}
