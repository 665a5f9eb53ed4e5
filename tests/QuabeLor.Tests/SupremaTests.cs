/*
 * Runs the BioStar 2 and BioStar 1 terminal drivers against virtual devices at a local address,
 * each with its own port and device ID so that facts don't share a terminal. A driver is built
 * from a SupremaModel, given handlers for what it raises (pending users, transfer results, access
 * events, meals, finger scans), then connected. It polls on its own, so the facts wait with
 * Wait.Until and collect results in concurrent queues. Each fact ends with Disconnect or Dispose,
 * and some check that no polling follows.
 */
using QuabeLor.Core.Enums;
using QuabeLor.Core.Hardware;
using QuabeLor.Core.Hardware.Suprema;
using QuabeLor.Core.Hardware.Suprema.SDKv1;
using QuabeLor.Core.Hardware.Suprema.SDKv2;
using QuabeLor.Tests.Helpers.Hardware;
using QuabeLor.Tests.Helpers.Sdk;
using Suprema;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace QuabeLor.Tests
{
    /// <summary>
    /// The BioStar 2 and BioStar 1 terminal drivers, constructed as the application does, against the
    /// in-memory terminals of the SDK stand-ins (stubs/SupremaBioStar2, stubs/BioStar1).
    /// </summary>
    public class SupremaTests
    {
        private static IntPtr NewContext()
        {
            // A BioStar 2 driver needs an allocated and initialized SDK context, and
            // initialization must report success before the context is used.
            IntPtr ctx = API.BS2_AllocateContext();
            Assert.Equal((int)BS2ErrorCode.BS_SDK_SUCCESS, API.BS2_Initialize(ctx));
            return ctx;
        }

        /// <summary>
        /// The same seed always yields the same bytes, so a template can be rebuilt later to
        /// compare with what the device stored.
        /// </summary>
        private static byte[] Template(int seed, int size)
        {
            var t = new byte[size];
            new Random(seed).NextBytes(t);
            return t;
        }

        [Fact]
        public void BioStar2_EnrolsPendingUsersAndForwardsOnlyEventsAfterTheLastKnown()
        {
            var device = VirtualDevice.Add("127.0.0.1", 51211, 541000001);
            // Event 1 exists before connecting, and LastEventLogID = 1 marks it as known, so it
            // must not be forwarded.
            device.AddEvent(BS2EventCodeEnum.AP_AUTH_OPENED_BY_ID, "1");
            var terminal = new SupremaModel { ID = 1, IP = "127.0.0.1", Porto = 51211, Modo = CanCardModes.Acessos, LastEventLogID = 1 };
            var v2 = new SupremaDeviceV2(NewContext(), terminal);

            var pending = new List<UserBlob>
            {
                new UserBlob
                {
                    v2UserID = "42", utilizadorID = 420, bioTerminalTransferID = 7, name = "João",
                    TipoBio = BiometriaModoTipos.ApenasCartao, cards = new List<string> { "1A2B" },
                    fingerprints = new List<Fingerprint> { new Fingerprint { data = Template(1, 768) } }
                }
            };
            var results = new ConcurrentQueue<TerminalTransferResult>();
            var events = new ConcurrentQueue<Event>();
            int polls = 0;
            // Exchange hands over the pending list on the first poll and an empty list afterwards,
            // so the user is enrolled once however many polls run.
            v2.OnGetUsers += t => { Interlocked.Increment(ref polls); return Interlocked.Exchange(ref pending, new List<UserBlob>()); };
            v2.OnGetUsersResult += (t, r) => { r.ForEach(results.Enqueue); return true; };
            v2.OnEvento += (t, e) => { e.ForEach(events.Enqueue); return true; };

            Assert.True(v2.Connect());
            Assert.True(Wait.Until(() => results.Count == 1));
            var result = results.Single();
            Assert.True(result.Ok, result.Info);
            // The result carries the bioTerminalTransferID of the user it came from.
            Assert.Equal(7, result.TerminalTransferID);

            var user = device.GetUser("42");
            // The name is stored with its accent removed.
            Assert.Equal("Joao", user.Name);
            // The card text is written as bytes starting at offset 30 of the card data.
            Assert.Equal(new byte[] { 0x1A, 0x2B }, user.Cards.Single().data.Skip(30));
            Assert.Equal(2, user.Blob.setting.cardAuthMode);
            Assert.Equal(Template(1, 768), user.Fingers.Single().data);

            // tnaKey 1 is read as an entry, and only this new event, ID 2, reaches the handler.
            device.AddEvent(BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD, "42", tnaKey: 1);
            Assert.True(Wait.Until(() => events.Count > 0));
            var ev = events.Single();
            Assert.Equal(2, ev.ID);
            Assert.Equal("42", ev.UserID);
            Assert.True(ev.AccessAllowed);
            Assert.Equal(AcessoTipos.Entrada, ev.InOut);
            v2.Disconnect();
            int polled = polls;
            // After Disconnect the poll count has to stay put for 2.5 seconds.
            Assert.False(Wait.Until(() => polls > polled, 2500));
        }

        [Fact]
        public void BioStar2_MealModeGrantsTheMealAndWithdrawsItOnceTaken()
        {
            var device = VirtualDevice.Add("127.0.0.1", 51212, 541000002);
            var terminal = new SupremaModel { ID = 2, IP = "127.0.0.1", Porto = 51212, Modo = CanCardModes.ApenasRefeicoes, refRefeitorio = 5 };
            var v2 = new SupremaDeviceV2(NewContext(), terminal);
            var taken = new ConcurrentQueue<string>();
            v2.OnGetUtilizadoresTodos += t => new List<UserBlob> { new UserBlob { v2UserID = "7" }, new UserBlob { v2UserID = "8" } };
            v2.OnRefeicoesParaConsumir += t => new List<string> { "7" };
            v2.OnGetUsers += t => new List<UserBlob>();
            v2.OnAtualizaEstado += (t, c, d, n, l) => true;
            v2.OnAcessoRefeitorio += (t, u) => { taken.Enqueue(u); return true; };

            Assert.True(v2.Connect());
            // Of the users the handler lists, only 7 has a meal to take. So only 7 is enrolled,
            // with access group 1, and 8 is absent.
            Assert.Equal(new List<uint> { 1 }, device.GetUser("7").AccessGroups);
            Assert.Null(device.GetUser("8"));

            device.AddEvent(BS2EventCodeEnum.AP_AUTH_OPENED_BY_CARD, "7", dateTime: (uint)Suprema.Util.ConvertToUnixTimestamp(DateTime.UtcNow));
            Assert.True(Wait.Until(() => taken.Contains("7")));
            // Once the meal is taken the handler is told, and the user's access group is
            // withdrawn.
            Assert.Empty(device.GetUser("7").AccessGroups);
            v2.Disconnect();
        }

        [Fact]
        public void BioStar2_ServerValidationOpensDoorsAnswersMatchingAndRemovesUsers()
        {
            var device = VirtualDevice.Add("127.0.0.1", 51213, 541000003);
            // ValidacaoNoServidor makes Connect turn on server matching on the device.
            var terminal = new SupremaModel { ID = 3, IP = "127.0.0.1", Porto = 51213, Modo = CanCardModes.Acessos, ValidacaoNoServidor = true };
            IntPtr ctx = NewContext();
            var v2 = new SupremaDeviceV2(ctx, terminal);

            Assert.True(v2.Connect());
            Assert.Equal(1, device.AuthConfig.useServerMatching);
            Assert.Contains(1u, device.AccessGroupIDs);

            Assert.True(v2.SetDoor().Ok);
            Assert.True(v2.DoorOperator(new List<int> { 1 }, true).Ok);
            Assert.True(device.IsDoorUnlocked(1));
            // Dados carries the outcome for the doors asked for. Door 99 doesn't exist, so Dados
            // is false even though the call returns.
            Assert.False(v2.DoorOperator(new List<int> { 99 }, true).Dados);   // no such door

            ushort seq = device.RequestServerMatching("42");
            // The answer has to carry the sequence number of the request it replies to, so the
            // device can pair them.
            v2.ResponseServerMatching(0, new UserBlob { v2UserID = "42", name = "Ana" }, seq);
            Assert.Equal("42", device.GetAnswer(seq).UserID);

            // All 1025 users go through in one call, and reading them back gives 1025 distinct
            // IDs.
            Assert.True(v2.UpdateUsers(Enumerable.Range(42, 1025).Select(i => new UserBlob { v2UserID = i.ToString() }).ToList()).All(r => r.Ok));
            Assert.Equal(1025, v2.UsersFromDevice().Dados.Select(b => string.Join(",", b.user.userID)).Distinct().Count());
            Assert.False(v2.UserToEnroll(new UserBlob { v2UserID = "9", accessGroupId = Enumerable.Range(1, 17).Select(i => (uint)i).ToList() }).Ok);   // over the 16 groups a user holds
            Assert.Null(device.GetUser("9"));
            Assert.True(v2.RemoveUser(42).Ok);
            Assert.Null(device.GetUser("42"));
            // The user is already gone, so the second removal reports failure.
            Assert.False(v2.RemoveUser(42).Ok);
            int connected;
            device.Online = false;   // the link drops: the SDK answers success with the device not connected
            // The driver's periodic check notices that the device is offline and disconnects,
            // after which IsConnected no longer succeeds.
            Assert.True(Wait.Until(() => API.BS2_IsConnected(ctx, device.DeviceID, out connected) != (int)BS2ErrorCode.BS_SDK_SUCCESS));   // the tick disconnected
            device.Online = true;
            v2.Disconnect();
        }

        private static int UnixNow()
        {
            // Gives seconds since the Unix epoch from the local clock, used as log timestamps.
            return (int)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        [Fact]
        public void BioStar1_EnrolsPendingUsersAndForwardsTheLogInBatchesOnce()
        {
            var device = VirtualTerminal.Add("127.0.0.1", 1471, 5001, BSSDK.BS_DEVICE_ID.BIOENTRY_R2);
            // Adds twelve logs for user 42, one second apart, starting a minute ago.
            int start = UnixNow() - 60;
            for (int i = 0; i < 12; i++)
                device.AddLog(EVENT.EVENT_IDENTIFY_SUCCESS, 42, TnaEvento.TNA_F2, start + i);
            var terminal = new SupremaModel { ID = 4, IP = "127.0.0.1", Porto = 1471 };
            var v1 = new SupremaDeviceV1(terminal);

            var pending = new List<UserBlob>
            {
                new UserBlob { v1UserID = 42, utilizadorID = 420, bioTerminalTransferID = 9, cards = new List<string> { "1A00ABCDEF" }, fingerChecksum = new ushort[2], pin = "1234" }
            };
            var results = new ConcurrentQueue<TerminalTransferResult>();
            var batches = new ConcurrentQueue<List<Event>>();
            // The pending user is handed over on the first poll only.
            v1.OnGetUsers += t => Interlocked.Exchange(ref pending, new List<UserBlob>());
            v1.OnGetUsersResult += (t, r) => { r.ForEach(results.Enqueue); return true; };
            v1.OnEvento += (t, e) => { batches.Enqueue(e); return true; };

            v1.Connect();
            // The wait needs both the transfer result and all twelve logs, however they are split
            // into batches.
            Assert.True(Wait.Until(() => results.Count == 1 && batches.Sum(b => b.Count) == 12));
            Assert.True(results.Single().Ok, results.Single().Info);
            BSSDK.BEUserHdr hdr;
            byte[] templates;
            Assert.True(device.GetUser(42, out hdr, out templates));
            // The card text splits into a first byte, 0x1A, for the custom ID and the remaining
            // four bytes, 0x00ABCDEF, for the card ID.
            Assert.Equal(0x00ABCDEFu, hdr.cardID);
            Assert.Equal(0x1A, hdr.cardCustomID);
            var updated = v1.UpdateUsers(new List<UserBlob> { new UserBlob { v1UserID = 50, bioTerminalTransferID = 10, fingerChecksum = new ushort[2] }, new UserBlob { bioTerminalTransferID = 11, fingerChecksum = new ushort[2] } });
            // The second user has no v1UserID, so its transfer fails while the first succeeds, and
            // the results keep the input order.
            Assert.Equal(new[] { "10:True", "11:False" }, updated.Select(r => r.TerminalTransferID + ":" + r.Ok));
            Assert.True(device.GetUser(50, out hdr, out templates));

            // The twelve logs arrive as a batch of ten and then a batch of two.
            Assert.Equal(new[] { 10, 2 }, batches.Select(b => b.Count));
            var last = batches.Last().Last();
            // TNA_F2 is read as an exit.
            Assert.Equal(AcessoTipos.Saida, last.InOut);
            Assert.True(last.AccessAllowed);
            // LastEventTime moves to the timestamp of the newest forwarded log, start + 11.
            Assert.Equal(new DateTime(1970, 1, 1).AddSeconds(start + 11), terminal.LastEventTime);

            device.AddLog(EVENT.EVENT_VERIFY_NOT_GRANTED, 43, TnaEvento.TNA_F1);
            Assert.True(Wait.Until(() => batches.Count == 3));
            Assert.Equal("43", batches.Last().Single().UserID);
            Assert.False(batches.Last().Single().AccessAllowed);

            v1.Disconnect();
            device.AddLog(EVENT.EVENT_IDENTIFY_SUCCESS, 44, TnaEvento.TNA_F1);
            // While the driver is disconnected nothing is read, so no fourth batch appears within
            // 2.5 seconds.
            Assert.False(Wait.Until(() => batches.Count == 4, 2500));

            // Connected again it picks the log up; disposed, it polls no more.
            v1.Connect();
            Assert.True(Wait.Until(() => batches.Count == 4));
            v1.Dispose();
            device.AddLog(EVENT.EVENT_IDENTIFY_SUCCESS, 45, TnaEvento.TNA_F1);
            Assert.False(Wait.Until(() => batches.Count == 5, 2500));
        }

        [Fact]
        public void BioStar1_EnrolsAFingerWithTwoScansAndReadsACardOnTheTerminal()
        {
            var device = VirtualTerminal.Add("127.0.0.1", 1472, 5002, BSSDK.BS_DEVICE_ID.BIOENTRY_R2);
            var v1 = new SupremaDeviceV1(new SupremaModel { ID = 5, IP = "127.0.0.1", Porto = 1472 });
            var steps = new ConcurrentQueue<string>();
            Tuple<long, byte[], int> saved = null;
            v1.OnGetUsers += t => new List<UserBlob>();
            v1.OnEvento += (t, e) => true;
            v1.OnDedoLido += (posto, passo, erro) => steps.Enqueue(posto + ":" + passo + ":" + erro);
            v1.OnSaveFingerPrint += (id, buffer, dedos) => { saved = Tuple.Create(id, buffer, dedos); return true; };

            v1.Connect();
            // Starts an enrolment for user 77 at posto P1, which two finger scans complete.
            v1.RegistarBiometria(77, 1, "P1");
            device.PutFinger(Template(2, 384));
            device.PutFinger(Template(3, 384));

            Assert.True(Wait.Until(() => saved != null));
            // OnDedoLido reports step 0 at the start and one step per scan, all with error 0.
            Assert.Equal(new[] { "P1:0:0", "P1:1:0", "P1:2:0" }, steps);
            Assert.Equal(77, saved.Item1);
            // The saved buffer is the two 384-byte scans joined in scan order, with one finger
            // counted.
            Assert.Equal(Template(2, 384).Concat(Template(3, 384)), saved.Item2);
            Assert.Equal(1, saved.Item3);
            device.PutCard(0xABCDEF);
            // ReadCardID returns the card placed on the terminal.
            Assert.Equal(0xABCDEFu, v1.ReadCardID(77).Dados);
        }
    }
}
