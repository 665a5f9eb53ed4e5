/*
 * Tells an updates web service that a workstation now runs a given application version, by POSTing
 * a WSMarkAsUpdatedMessage to WSMain/MarkAsUpdated and turning the reply into a Result. One method
 * targets the remote server from configuration; the other targets a caller-given API URL, sends
 * the local host name as Posto and retries failed status codes. The private log helpers prefix
 * each message with the class name.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;
using NLog;

namespace QuabeLor.Core.Updates
{
    public class MIOUpdatesAPI
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Retry count used by MarkAsUpdatedToLocalServer; it is static, so every call in the
        /// process shares it, and it is reset to 0 on success or once the retries run out.
        /// </summary>
        private static int RetryMarkAsUpdatedToLocalServerCounter = 0;
        /// <summary>
        /// Formats first and then joins, e.g. LogInfo("v {0}", 5) logs MIOUpdatesAPI|v 5.
        /// </summary>
        private static void LogInfo(string format, params object[] args)
        {
            Log.Info(string.Join("|", "MIOUpdatesAPI", string.Format(format, args)));
        }

        private static void LogDebug(string format, params object[] args)
        {
            Log.Debug(string.Join("|", "MIOUpdatesAPI", string.Format(format, args)));
        }

        private static void LogError(string format, params object[] args)
        {
            Log.Error(string.Join("|", "MIOUpdatesAPI", string.Format(format, args)));
        }

        private static void LogTrace(string format, params object[] args)
        {
            Log.Trace(string.Join("|", "MIOUpdatesAPI", string.Format(format, args)));
        }

        private static void LogErrorException(Exception ex, string format, params object[] args)
        {
            Log.Error(string.Join("|", "MIOUpdatesAPI", string.Format(format, args)), ex);
        }

        // Mark posto as updated on Webserver
        public static Result MarkAsUpdatedToRemoteServer(string eUid, string applicationId, string posto, int versionMajor, int versionMinor, int versionBuild, int versionRevision)
        {
            LogTrace("MarkAsUpdatedToRemoteServer -> ApplicationId:{0}, Posto:{1}, Versao:{2}.{3}.{4}.{5}",
                applicationId, posto, versionMajor, versionMinor, versionBuild, versionRevision);

            if (string.IsNullOrEmpty(applicationId))
            {
                return Result.Error("Não foi possível marcar como Updated. Configuração errada no servidor.");
            }

            using (HttpClient client = new HttpClient())
            {
                string urlServerUpdates = ConfigUtils.GetValue("ServerQuabeLorUpdatesUrl", "https://updates.example/");

                if (string.IsNullOrEmpty(urlServerUpdates))
                {
                    LogError("MarkAsUpdatedToRemoteServer({0}) -> ServerQuabeLorUpdatesUrl config not valid.", applicationId);
                    return Result.Error("Não foi possível marcar como Updated. Configuração errada no servidor.");
                }

                // The relative path resolves by standard Uri rules: with a base ending in /,
                // api/WSMain/MarkAsUpdated is appended; without it, the base's last segment is
                // replaced.
                client.BaseAddress = new Uri(urlServerUpdates);
                client.DefaultRequestHeaders.Accept.Clear();
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                // Create HttpContent to Post
                var message = new WSMarkAsUpdatedMessage()
                {
                    EstabelecimentoUID = eUid,
                    ApplicationId = applicationId,
                    Posto = posto,
                    VersionMajor = versionMajor,
                    VersionMinor = versionMinor,
                    VersionBuild = versionBuild,
                    VersionRevision = versionRevision
                };

                string updatesUrl = "api/WSMain/MarkAsUpdated";

                LogDebug("MarkAsUpdatedToRemoteServer({0}) ->  WS MarkAsUpdated URL:{1}", applicationId, updatesUrl);

                // Call WS MarkAsUpdated
                var markAsUpdatedResult = client.PostAsJsonAsync(updatesUrl, message).Result;

                if (markAsUpdatedResult.IsSuccessStatusCode)
                {
                    // Get result
                    Result serverResult = markAsUpdatedResult.Content.ReadAsAsync<Result>().Result;

                    if (!serverResult.Ok)
                    {
                        LogDebug("MarkAsUpdatedToRemoteServer({0}) -> " + serverResult.Message, applicationId);
                        return Result.Error(serverResult.Message);
                    }
                    else if (!string.IsNullOrEmpty(serverResult.Message))
                    {
                        LogError("MarkAsUpdatedToRemoteServer({0}) -> " + serverResult.Message, applicationId);
                    }

                    return Result.NewOk(serverResult.Message);
                }

                LogError("MarkAsUpdatedToRemoteServer({0}) -> Error calling MarkAsUpdated: StatusCode={1}", applicationId, markAsUpdatedResult.StatusCode.ToString());
                return Result.Error("Error calling MarkAsUpdated");
            }
        }

        /// <summary>
        /// Posto is always this machine's host name, not a parameter. apiUrl is the base that the
        /// relative WSMain/MarkAsUpdated is resolved against, so it must already hold any api
        /// segment and end in / for that segment to be kept.
        /// </summary>
        public static Result MarkAsUpdatedToLocalServer(string applicationId, int versionMajor, int versionMinor, int versionBuild, int versionRevision, string estabelecimentoUid, string apiUrl)
        {
            string posto = SystemUtils.GetHostName();

            LogTrace("MarkAsUpdatedToLocalServer -> ApplicationId:{0}, Posto:{1}, Versao:{2}.{3}.{4}.{5}",
                applicationId, posto, versionMajor, versionMinor, versionBuild, versionRevision);

            using (HttpClient client = new HttpClient())
            {
                string urlServerUpdates = apiUrl;

                if (string.IsNullOrEmpty(urlServerUpdates))
                {
                    Log.Error("MarkAsUpdatedToLocalServer -> LocalUpdatesServerUrl config not valid.");
                    return Result.Error("Não foi possível marcar como Updated. Configuração errada no servidor.");
                }

                client.BaseAddress = new Uri(urlServerUpdates);

                // Create HttpContent to Post
                var message = new WSMarkAsUpdatedMessage()
                {
                    ApplicationId = applicationId,
                    Posto = posto,
                    VersionMajor = versionMajor,
                    VersionMinor = versionMinor,
                    VersionBuild = versionBuild,
                    VersionRevision = versionRevision,
                    EstabelecimentoUID = estabelecimentoUid
                };

                string updatesUrl = "WSMain/MarkAsUpdated";

                Log.Debug("MarkAsUpdatedToLocalServer ->  WS MarkAsUpdated URL:{0}-{1}", client.BaseAddress, updatesUrl);

                // Call WS MarkAsUpdated
                var markAsUpdatedResult = client.PostAsJsonAsync(updatesUrl, message).Result;

                if (markAsUpdatedResult.IsSuccessStatusCode)
                {
                    // Any success status clears the retry count, even when the server's Result
                    // turns out not Ok.
                    RetryMarkAsUpdatedToLocalServerCounter = 0;
                    // Get result
                    Result serverResult = markAsUpdatedResult.Content.ReadAsAsync<Result>().Result;

                    if (!serverResult.Ok)
                    {
                        Log.Debug("MarkAsUpdatedToLocalServer -> " + serverResult.Message);
                        return Result.Error(serverResult.Message);
                    }
                    else if (!string.IsNullOrEmpty(serverResult.Message))
                    {
                        Log.Error("MarkAsUpdatedToLocalServer -> " + serverResult.Message);
                    }

                    return Result.NewOk(serverResult.Message);
                }

                Log.Error("MarkAsUpdatedToLocalServer -> Error calling MarkAsUpdated: StatusCode={0}", markAsUpdatedResult.StatusCode.ToString());

                // Up to three retries one second apart, four attempts in all: failures move the
                // counter 0→1→2→3 with a recursive call each time, and the fourth failure finds 3,
                // resets it and returns the error. Concurrent callers draw on the same counter.
                if (RetryMarkAsUpdatedToLocalServerCounter < 3)
                {
                    RetryMarkAsUpdatedToLocalServerCounter++;
                    // If the sleep is interrupted, the error is logged and the retry still goes
                    // ahead.
                    try
                    {
                        Thread.Sleep(1000);
                    }
                    catch (Exception ex)
                    {
                        LogErrorException(ex, "MarkAsUpdatedToLocalServer -> Error waiting for retry");
                    }
                    return MIOUpdatesAPI.MarkAsUpdatedToLocalServer(applicationId, versionMajor, versionMinor, versionBuild, versionRevision, estabelecimentoUid, apiUrl);
                }

                RetryMarkAsUpdatedToLocalServerCounter = 0;

                return Result.Error("Error calling MarkAsUpdated");
            }
        }

    }
}
