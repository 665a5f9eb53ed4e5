using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.CAN;
using QuabeLor.Core.Hardware.CAN.Constants;
using QuabeLor.Core.Hardware.CAN.Models;
using QuabeLor.Core.Hardware.CAN.Results;
using QuabeLor.Tests.Helpers.Hardware;
using System;
using System.Collections.Generic;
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
        const string SOF = "\x7f", EOF = "\x7e";

        [Fact]
        public void CanConverter_AnswersTheBoardsCardsDoorsAndMaintenance()
        {
            using (var pty = new PtyPair())
            {
                var conv = new CANConvComm { PortName = pty.SlavePath };
                var cards = new Dictionary<int, CanCard>();
                var requests = new List<CanAccessRequest>();
                var events = new List<string>();
                var types = new[] { CanCardTypes.MXS_IP_V1, CanCardTypes.MXS_IP_K, CanCardTypes.MXS_IP_V2, CanCardTypes.MXS_IP_M20 };
                var modes = new[] { CanCardModes.Normal, CanCardModes.Acesso, CanCardModes.Access, CanCardModes.Acesso };
                for (int id = 1; id <= 4; id++)
                {
                    var c = CanCard.Create(conv, 100 + id, id, types[id - 1], modes[id - 1], TipoLeituraCartoes.N_Cartao, AcessoTipos.Indefinido, types[id - 1], 7, 0);
                    c.OnAccessRequest += req => { lock (requests) requests.Add(req); return Task.FromResult(CanAccessRequestResult.Access(req, true, "", DateTime.Now, req.Sentido)); };
                    c.OnVersaoReceived += (card, v) => { lock (events) events.Add(card.CardID + " version " + v); return Task.FromResult(true); };
                    c.OnDoorRequest += (m, card) => { lock (events) events.Add(card.CardID + " door " + (int)m); return Task.FromResult(true); };
                    c.OnRexRequest += card => { lock (events) events.Add(card.CardID + " rex"); return Task.FromResult(true); };
                    c.OnMasterRequest += card => { lock (events) events.Add(card.CardID + " master"); return Task.FromResult(true); };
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
                    // Mxs_K answers with "A" + the verdict byte; Mxs3 (1B18) with "A", 1, the time and its direction.
                    Assert.StartsWith(SOF + "0002Ac\x01", exchange("0002a099088001"));
                    Assert.Equal("9988", requests[1].Serial);
                    Assert.StartsWith(SOF + "0003Ac\x01", exchange("0003ac\x05\x06" + "1"));
                    Assert.Equal(AcessoTipos.Entrada, requests[2].Sentido);
                    // Mxs_M20: every byte is the card, permit as "a1".
                    Assert.StartsWith(SOF + "0004ac1", exchange("0004A042043"));
                    Assert.Equal("4243", requests[3].Serial);

                    // Door, REX and master requests are answered and raised.
                    Assert.Equal(SOF + "0001oc23F" + EOF, exchange("0001Oc2"));
                    Assert.Equal(SOF + "0002bc\x01" + "02" + EOF, exchange("0002b001"));
                    Assert.Equal(SOF + "0002Mc2C" + EOF, exchange("0002m"));

                    // Version request: the board's reply is taken as the answer it waited for.
                    cards[1].SendVersaoFWRequest();
                    Assert.Equal(SOF + "0001DcV70" + EOF, pty.ReadUntil(s => s.Contains(EOF)));
                    pty.Write(SOF + "0001DcV2.5" + EOF);
                    Assert.True(Wait.Until(() => { lock (events) return events.Contains("1 version V2.5"); }));
                    lock (events)
                        Assert.Superset(new HashSet<string> { "1 door 2", "2 rex", "2 master" }, new HashSet<string>(events));

                    // Maintenance requests left unanswered are reported once the wait times out.
                    cards[1].SendResetUCRequest();
                    cards[4].SendDebugModeRequest(true);
                    var sent = pty.ReadUntil(s => s.Split('\x7e').Length > 2);
                    Assert.Contains("0001DcTt", sent);
                    Assert.Contains("0004DcD1", sent);
                    Assert.True(Wait.Until(() => { lock (errors) return errors.Exists(e => e.Contains("No response") && e.Contains("0001DTt")) && errors.Exists(e => e.Contains("0004DD1")); }, Constantes.WAIT_RESPONSE_TIMEOUT + 3000));
                }
                finally
                {
                    conv.Stop();
                    foreach (var c in cards.Values)
                        c.Stop();
                }
            }
        }
    }
}
