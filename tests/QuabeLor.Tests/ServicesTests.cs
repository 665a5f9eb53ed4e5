/*
 * Checks the service clients against local peers. Each test points a client at an SmsGatewayPeer,
 * SmtpPeer, HttpPeer or TcpListener, or builds temporary folders for it, and then asserts on what
 * the peer recorded or on the files written. CoreSettings values and the application's Logs
 * directory are process-wide, so a test sets up its settings or files before creating the client
 * and removes its files in finally. Private timer handlers and fields are reached by reflection,
 * so one pass of a timed job runs at once and the default address can be read without a network
 * call.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using QuabeLor.Core.Exceptions;
using Newtonsoft.Json.Linq;
using QuabeLor.Core.Net;
using QuabeLor.Core.SMS.Altice;
using QuabeLor.Core.SMS.NOS;
using QuabeLor.Core.Tcp;
using QuabeLor.Core.Updates;
using QuabeLor.Tests.Helpers.Services;
using Xunit;
using Auth = QuabeLor.Core.GalmelioAuth.Helpers;
using UsenditGateway = QuabeLor.Core.SMS.Usendit.Usendit;

namespace QuabeLor.Tests
{
    public class ServicesTests
    {
        /// <summary>
        /// Rewrites the three gateway address settings to paths on the peer. Gateways created after
        /// this call pick up the peer's address.
        /// </summary>
        static void PointGatewaysAt(SmsGatewayPeer peer)
        {
            CoreSettings.Set("QuabeLor_Core_Nos_smspro_WebServices", peer.Http.Url + "SmsPro/DEMO/smsproservices.asmx");
            CoreSettings.Set("QuabeLor_Core_Altice_smsexpress_SubmissionManagerService", peer.Http.Url + "altice");
            CoreSettings.Set("QuabeLor_Core_Usendit_api_RemoteUsendit", peer.Http.Url + "usendit");
        }

        [Fact]
        public void Sms_EachGatewaySendsRecipientTextAndSenderToTheAddressInTheSettings()
        {
            // This instance is built before the settings are redirected, so it shows the default
            // address, with the shop code LOJA1 in the path.
            var byDefault = new SMSPro("LOJA1");
            byDefault.Init("user", "pass", "QuabeLor");
            // The address is read from the private _sms web service field, because the test does
            // not send through this instance.
            Assert.Equal("https://smspro.nos.pt/smspro/LOJA1/smsproservices.asmx?WSDL",
                ((QuabeLor.Core.NOS.smspro.WebServices)typeof(SMSPro).GetField("_sms", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(byDefault)).Url);
            using (var peer = new SmsGatewayPeer())
            {
                PointGatewaysAt(peer);
                // One gateway from each provider is created behind the shared ISMSServico
                // interface, so the same Init/SendSms calls drive all three.
                var gateways = new QuabeLor.Core.SMS.ISMSServico[] { new SMSPro("LOJA1"), new SMSExpress(), new UsenditGateway() };
                foreach (var gateway in gateways)
                {
                    gateway.Init("user", "pass", "QuabeLor");
                    // The accented Portuguese text checks that non-ASCII characters reach each
                    // provider unchanged.
                    var result = gateway.SendSms("Olá, o seu pedido está pronto", "912345678");
                    Assert.True(result.Ok, gateway.GetType().Name + ": " + result.Message);
                }

                var nos = peer.Http.Requests.Single(r => r.Path.Contains(".asmx"));
                // The recorded path is not the configured one: the shop code passed to the
                // constructor takes the DEMO segment's place and ?WSDL is appended.
                Assert.Equal("/smspro/LOJA1/smsproservices.asmx?WSDL", nos.Path);
                var altice = peer.Http.Requests.Single(r => r.Path == "/altice").Body;
                // More than one request can reach /usendit, so the send is picked out by the
                // SendMessages operation in its body.
                var usendit = peer.Http.Requests.Single(r => r.Path == "/usendit" && r.Body.Contains("SendMessages")).Body;
                // Each tuple gives a provider's field names for recipient, text and sender; Field
                // pulls that value from the recorded request body.
                foreach (var (body, to, text, sender) in new[] { (nos.Body, "MsisdnList", "strMessage", "strIdentifier"), (altice, "recipients", "message", "sender"), (usendit, "Msisdn", "MessageText", "Sender") })
                {
                    Assert.Equal("912345678", SmsGatewayPeer.Field(body, to));
                    Assert.Equal("Olá, o seu pedido está pronto", SmsGatewayPeer.Field(body, text));
                    Assert.Equal("QuabeLor", SmsGatewayPeer.Field(body, sender));
                }
            }
        }

        [Fact]
        public void Email_SendsHtmlWithAttachmentToEveryRecipientAndBcc_AndARefusedConnectionIsAnError()
        {
            using (var smtp = new SmtpPeer())
            {
                var sender = new EmailSender { Smtp = "127.0.0.1", Port = smtp.Port, From = "loja@quabelor.test", User = "u", Pass = "p", Bcc = "arquivo@quabelor.test" };
                var anexo = new Attachment(new MemoryStream(Encoding.UTF8.GetBytes("recibo 1")), "recibo.txt", "text/plain");
                // The two recipients are given as one semicolon-separated string, and the body
                // contains a newline.
                var result = sender.Send("a@cliente.test;b@cliente.test", "Recibo", "<b>Obrigado</b>\nVolte sempre", true, false, anexo);

                Assert.True(result.Ok, result.Message);
                var m = smtp.Messages.Single();
                // The envelope recipients are the two To addresses followed by the Bcc address.
                Assert.Equal(new[] { "a@cliente.test", "b@cliente.test", "arquivo@quabelor.test" }, m.Recipients);
                // The headers are everything before the first blank line (CRLF CRLF), so the Bcc
                // address must appear in the envelope but not in any header.
                var headers = m.Data.Substring(0, m.Data.IndexOf("\r\n\r\n"));
                Assert.Contains("Subject: Recibo", headers);
                Assert.DoesNotContain("arquivo@", headers);
                Assert.Contains("text/html", m.Data);
                Assert.Contains("recibo.txt", m.Data);
            }

            // Binds port 0 to get a free port, then stops the listener, so connecting to that port
            // is refused.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            int port = ((IPEndPoint)closed.LocalEndpoint).Port;
            closed.Stop();
            var refused = new EmailSender { Smtp = "127.0.0.1", Port = port, From = "loja@quabelor.test", User = "u", Pass = "p" }
                .Send("a@cliente.test", "Recibo", "texto");
            // A refused connection comes back as Ok false instead of an exception.
            Assert.False(refused.Ok);
        }

        [Fact]
        public void Updates_InstalledVersionIsReportedToTheLocalServer()
        {
            using (var peer = new HttpPeer(r => new HttpPeer.Response { Body = "{\"Ok\":true,\"Message\":\"\"}" }))
            {
                // The four numbers map to VersionMajor, VersionMinor, VersionBuild and
                // VersionRevision in that order, and the request goes to the base URL plus
                // WSMain/MarkAsUpdated.
                var local = MIOUpdatesAPI.MarkAsUpdatedToLocalServer("APP1", 2, 1, 3, 4, "EST1", peer.Url + "local/");

                Assert.True(local.Ok, local.Message);
                Assert.Equal("/local/WSMain/MarkAsUpdated", peer.Requests.Single().Path);
                var sent = JObject.Parse(peer.Requests[0].Body);
                Assert.Equal("EST1", (string)sent["EstabelecimentoUID"]);
                // Posto is filled from the machine's host name, not from an argument.
                Assert.Equal(Dns.GetHostName(), (string)sent["Posto"]);
                Assert.Equal(new[] { 2, 1, 3, 4 }, new[] { "VersionMajor", "VersionMinor", "VersionBuild", "VersionRevision" }.Select(k => (int)sent[k]));
            }
        }

        [Fact]
        public void LogUploader_ResumesAfterTheServersLastLineThenSendsTheNextFilesIn100LineBatches()
        {
            // This is the application's real Logs folder, which is why the whole folder is deleted
            // in finally.
            string logs = QuabeLor.Core.Utils.IOUtils.GetAppDirectory("Logs");
            Directory.CreateDirectory(logs);
            File.WriteAllLines(Path.Combine(logs, "2026-01-01.log"), Enumerable.Range(1, 150).Select(i => "a" + i));
            File.WriteAllLines(Path.Combine(logs, "2026-01-02.log"), Enumerable.Range(1, 150).Select(i => "b" + i));
            try
            {
                // GET answers that the server's last line is a1 of 2026-01-01.log; every other
                // request is acknowledged with Ok.
                using (var peer = new HttpPeer(r => new HttpPeer.Response
                {
                    Body = r.Method == "GET" ? "{\"Key\":\"2026-01-01.log\",\"Value\":\"a1\"}" : "{\"Ok\":true,\"Message\":\"\"}"
                }))
                {
                    var uploader = new LogUploader { BaseAddress = peer.Url, EstabelecimentoUID = "EST1", Fonte = FontesLog.Updater, Posto = "POSTO1" };
                    uploader.Start();
                    // one upload pass, as the 5-minute timer runs it
                    typeof(LogUploader).GetMethod("timer_Elapsed", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(uploader, new object[] { null, null });

                    Assert.StartsWith("/api/WSMain/GetLastLineFromLastFileUploaded?estabelecimentoID=EST1&fonte=Updater&Posto=POSTO1", peer.Requests[0].Path);
                    // Each upload is reduced to its fileName query value and to its JSON-string
                    // body split into lines.
                    var uploads = peer.Requests.Skip(1).Select(r => (r.Path.Split(new[] { "fileName=" }, StringSplitOptions.None)[1].Split('&')[0],
                        Newtonsoft.Json.JsonConvert.DeserializeObject<string>(r.Body).Split(new[] { Environment.NewLine }, StringSplitOptions.None))).ToList();
                    // The resumed file's remaining 149 lines, a2 to a150, go in a single request.
                    // The next file, 150 lines, is split into b1–b100 and b101–b150.
                    Assert.Equal(new[] { "2026-01-01.log", "2026-01-02.log", "2026-01-02.log" }, uploads.Select(u => u.Item1));
                    Assert.Equal(Enumerable.Range(2, 149).Select(i => "a" + i), uploads[0].Item2);
                    Assert.Equal(Enumerable.Range(1, 100).Select(i => "b" + i), uploads[1].Item2);
                    Assert.Equal(Enumerable.Range(101, 50).Select(i => "b" + i), uploads[2].Item2);
                }
            }
            finally
            {
                Directory.Delete(logs, true);
            }
        }

        [Fact]
        public void UpdateCycle_ChecksDownloadsAndAppliesTheUpdateFromTheUpdateFolder()
        {
            // A unique root keeps parallel or repeated runs from sharing update and install
            // folders.
            string root = Path.Combine(Path.GetTempPath(), "ql-update-" + Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(root, "updates", "Caixa"), install = Path.Combine(root, "install");
            Directory.CreateDirectory(folder);
            Directory.CreateDirectory(install);
            // The package holds one entry, config/versao.txt containing 1.1, which the test later
            // looks for in the install folder.
            using (var zip = System.IO.Compression.ZipFile.Open(Path.Combine(folder, "caixa-1.1.0.0.zip"), System.IO.Compression.ZipArchiveMode.Create))
            using (var w = new StreamWriter(zip.CreateEntry("config/versao.txt").Open()))
                w.Write("1.1");
            File.WriteAllText(Path.Combine(folder, "updates.xml"),
                "<Updates><Update Version=\"1.0.5.0\" File=\"caixa-1.0.5.0.zip\" /><Update Version=\"1.1.0.0\" File=\"caixa-1.1.0.0.zip\" /></Updates>");
            try
            {
                // TrySetResult keeps the first UpdateEnd result and ignores any later events.
                var ended = new TaskCompletionSource<(bool, string, Version, string)>();
                var controller = new CUpdateController(Guid.NewGuid().ToString(), "Caixa", false, Path.Combine(root, "updates"), "Caixa");
                // The starting version is set by hand and the install location is redirected to
                // the temp install folder, so the test's host assembly plays no part.
                controller.UseHostAssemblyVersion = false;
                controller.Version = new Version(1, 0, 0, 0);
                controller.OverrideAssemblyLocation(Path.Combine(install, "Caixa.exe"));
                controller.UpdateEnd += (ok, msg, version, log) => ended.TrySetResult((ok, msg, version, log));
                controller.Start();
                // This bounds the whole check, download and apply cycle at 30 seconds.
                Assert.True(ended.Task.Wait(30000), "the update cycle did not end");
                // the next tick builds a new updater, which starts from the installed version
                typeof(CUpdateController).GetMethod("timer_Elapsed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(controller, new object[] { null, null });
                Assert.Equal(new Version(1, 1, 0, 0), controller.Version);
                controller.Stop();

                var (success, message, newVersion, logPath) = ended.Task.Result;
                Assert.True(success, message);
                Assert.Equal(new Version(1, 1, 0, 0), newVersion);
                Assert.Equal("1.1", File.ReadAllText(Path.Combine(install, "config", "versao.txt")));
                Assert.Contains("config/versao.txt", File.ReadAllText(logPath));
                // The update log is written outside root, so its folder is removed separately.
                Directory.Delete(Path.GetDirectoryName(logPath), true);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void TcpClientSync_SendsARequestAndReadsTheReply_AndFailsToConnectToAClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The peer answers two requests by echoing each one after ACK. The first reply carries
            // 1100 extra x characters, so Send must return a reply far longer than the request.
            var peer = Task.Run(() =>
            {
                using (var c = listener.AcceptTcpClient())
                {
                    var s = c.GetStream();
                    var buf = new byte[256];
                    for (int i = 0; i < 2; i++)
                    {
                        int n = s.Read(buf, 0, buf.Length);
                        var reply = Encoding.ASCII.GetBytes("ACK " + Encoding.ASCII.GetString(buf, 0, n) + (i == 0 ? new string('x', 1100) : ""));
                        s.Write(reply, 0, reply.Length);
                    }
                }
            });
            using (var client = new CTcpClientSync(IPAddress.Loopback, port))
            {
                Assert.True(client.Connect());
                Assert.True(client.Send("LOG\r", out string log));
                Assert.Equal("ACK LOG\r" + new string('x', 1100), log);
                Assert.True(client.Send("STATUS 7\r", out string response));
                Assert.Equal("ACK STATUS 7\r", response);
                client.Close();
            }
            // The peer is allowed to finish before the listener stops, which leaves the port
            // closed for the second client.
            peer.Wait(5000);
            listener.Stop();

            using (var client = new CTcpClientSync(IPAddress.Loopback, port))
                Assert.False(client.Connect());
        }

        [Fact]
        public void GalmelioAuth_UrlSafeBase64RoundTrip_AndInvalidInputRaisesErrorBase64()
        {
            // The standard Base64 of the text is T2zDoSA/Pz8+Pg==. The URL-safe form turns / into
            // _ and + into -, and drops the == padding; decoding adds the padding back.
            string base64 = Auth.ConvertStringToBase64String("Olá ???>>");
            Assert.Equal("T2zDoSA/Pz8+Pg==", base64);
            Assert.Equal("T2zDoSA_Pz8-Pg", Auth.UrlEncodeBase64(base64));
            Assert.Equal(base64, Auth.UrlDecodeBase64("T2zDoSA_Pz8-Pg"));
            Assert.Equal("Olá ???>>", Auth.ConvertBase64StringToString(base64));

            // Five characters leave a remainder of 1 modulo 4, which no padding can complete, so
            // decoding raises ErrorBase64.
            Assert.Throws<ErrorBase64>(() => Auth.UrlDecodeBase64("T2zDo"));
            Assert.Throws<ErrorBase64>(() => Auth.ConvertBase64StringToString("não é base64"));
        }
    }
}
