/*
 * Uploads the application's .log files to a web service in the background, resuming where the
 * server says the last upload stopped. Start turns BaseAddress into the api root and arms a
 * five-minute timer. Each tick asks the server (Get) for the last file name and line it holds,
 * sends the rest of that file, then walks the later files in sorted order, posting each in chunks
 * of up to 100 lines through Send. No progress is kept locally between ticks beyond the server's
 * answer, so a pass that fails or is cut short is picked up again on the next tick.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading;
using Newtonsoft.Json;
using NLog;
using QuabeLor.Core.Types;
using QuabeLor.Core.Utils;

namespace QuabeLor.Core.Updates
{
    public class LogUploader
    {
        private static Logger Log = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Resume point from the server: Key is a log file name relative to the Logs folder, Value
        /// the last line it holds from that file. Get overwrites it at the start of every pass.
        /// </summary>
        private CKeyValue<string, string> lastFile = null;
        private System.Timers.Timer timer = new System.Timers.Timer();
        /// <summary>
        /// Site root of the service; Start rewrites it in place to the api folder with a trailing
        /// slash, and Get and Send resolve their relative paths against it.
        /// </summary>
        public string BaseAddress { get; set; }
        public string EstabelecimentoUID { get; set; }
        public FontesLog Fonte { get; set; }
        public string Posto { get; set; }

        /// <summary>
        /// Call once, after BaseAddress is set: each call appends the api segment again and
        /// subscribes the handler again. The first tick comes after 300000 ms (five minutes), not
        /// at once.
        /// </summary>
        public void Start()
        {
            BaseAddress = IOUtils.CombineUrlFolders(new string[] { BaseAddress, "api" }) + "/";

            timer.Interval = 300000;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
            timer.AutoReset = true;
            timer.Enabled = true;
        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            int count = 0;

            try
            {
                // The timer stays off for the whole pass and finally turns it back on, so the next
                // tick comes five minutes after this pass ends, even if the pass throws.
                timer.Enabled = false;
                // The resume point is asked from the server on every pass, so each pass goes on
                // from the file and line the server last received. If Get throws, the next tick
                // asks again.
                lastFile = Get();

                var lastMsg = ContinueReadingFile(lastFile);
                if (lastMsg != null)
                    Send(lastMsg, Path.GetFileName(lastFile.Key));

                bool bContinue = true;
                // The files after the server's last file follow (GetNextFile wants a full path);
                // with no resume point, all files from the first.
                string currentFile = null;
                if (lastFile != null && lastFile.Key != null)
                    currentFile = Path.Combine(IOUtils.GetAppDirectory("Logs"), lastFile.Key);

                // count limits a pass to 11 SendNextFile calls: when the 11th returns true, count
                // is 11 > 10 and the loop breaks, leaving the rest for the next tick.
                while (bContinue)
                {
                    bContinue = SendNextFile(currentFile, out currentFile);
                    count++;


                    if (bContinue && count > 10)
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("LogUploader", ex);
            }
            finally
            {
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Uploads the file after currentFile, 100 lines per Send. Returns true when that file was
        /// read to the end, so the caller goes on from nextFile; false when there is no later file,
        /// a full chunk was refused, or anything threw (nextFile is then null).
        /// </summary>
        private bool SendNextFile(string currentFile, out string nextFile)
        {
            try
            {
                nextFile = GetNextFile(currentFile);

                if (nextFile == null)
                    return false;

                using (var fs = File.Open(nextFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var f = new StreamReader(fs))
                    {
                        string msg = "";
                        int count = 0;

                        // Read the file...
                        do
                        {
                            string line = f.ReadLine();

                            // Only reached when the first read finds an empty file, since the loop
                            // otherwise stops on EndOfStream; the file then counts as done.
                            if (line == null)
                            {
                                if (msg.Length > 0)
                                {
                                    var z = Send(msg, Path.GetFileName(nextFile));
                                }

                                return true;
                            }

                            // Add line to the buffer
                            if (msg == "")
                                msg += line;
                            else
                                msg += Environment.NewLine + line;


                            // Count lines, only send 100 per call...
                            count++;
                            if (count == 100)
                            {
                                var result = Send(msg, Path.GetFileName(nextFile));
                                if (result != null && !result.Ok)
                                {
                                    return false;
                                }

                                msg = "";
                                count = 0;
                            }
                        }
                        while (!f.EndOfStream);

                        // Process last avaible lines
                        if (count > 0)
                            Send(msg, Path.GetFileName(nextFile));

                        return true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("SendNextFile", ex);
                nextFile = null;
                return false;
            }
        }

        /// <summary>
        /// Returns the full path of the .log file sorting right after lastFileName, the first one
        /// when lastFileName is null, and null when the folder is empty or lastFileName is last or
        /// not listed. lastFileName must match a listed path exactly.
        /// </summary>
        private string GetNextFile(string lastFileName)
        {
            string path = IOUtils.GetAppDirectory("Logs");

            // First get all files (only logs)...
            var files = Directory.GetFiles(path, "*.log").OrderBy(p => p).ToList();

            // Is it the first file?
            if (lastFileName == null)
                return files.FirstOrDefault();


            // Look for the next file based on lastFileName (last file) ...
            var nextFiles = files.SkipWhile(p => p != lastFileName);

            if (nextFiles == null || nextFiles.Count() <= 1)
                return null;

            return nextFiles.Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Returns every line after the first one equal to lastFile.Value, joined with newlines, or
        /// the whole file if none matches. Example: lines a,b,c with Value b give c; Value x gives
        /// a,b,c. A null Value matches only the final null read, giving an empty string.
        /// </summary>
        private static string ContinueReadingFile(CKeyValue<string, string> lastFile)
        {
            if (lastFile == null || lastFile.Key == null)
                return null;

            string logsDir = IOUtils.GetAppDirectory("Logs");
            string p = Path.Combine(logsDir, lastFile.Key);

            // Returns null rather than opening a file that resolves outside the Logs folder, such
            // as a Key with .. or a rooted Key, which Path.Combine returns unchanged.
            if (!IsInsideFolder(logsDir, p))
                return null;

            string msg = "";
            bool bContinue = false;

            using (StreamReader reader = new StreamReader(File.Open(p, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                // Every line, the first included, is read in the loop and compared.
                string text = "";
                while (text != null)
                {
                    text = reader.ReadLine();

                    if (bContinue && text != null)
                    {
                        if (msg != "")
                            msg += Environment.NewLine + text;
                        else
                            msg = text;
                    }

                    if (text == lastFile.Value)
                    {
                        bContinue = true;
                    }
                }

                if (!bContinue)
                {
                    reader.BaseStream.Position = 0;
                    msg = reader.ReadToEnd();
                }
            }

            return msg;

        }

        /// <summary>
        /// The root gets exactly one trailing separator before the case-insensitive prefix test, so
        /// C:\app\Logs2\x.log is not taken as inside C:\app\Logs. An empty base folder means the
        /// current directory.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Blocks on the GET and deserializes the body as the resume pair; a non-success status
        /// throws from EnsureSuccessStatusCode. Every failure is rethrown, so the tick handler logs
        /// it and skips the pass.
        /// </summary>
        private CKeyValue<string, string> Get()
        {
            try
            {
                string path = "WSMain/GetLastLineFromLastFileUploaded?estabelecimentoID=" + EstabelecimentoUID +
                              "&fonte=" + Fonte.ToString() + "&Posto=" + Posto;

                Log.Debug("GetLastLineFromLastFileUploaded:" + BaseAddress + path);

                using (HttpClient client = new HttpClient { BaseAddress = new Uri(BaseAddress) })
                {
                    string message =
                        client.GetAsync(path).Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;

                    return JsonConvert.DeserializeObject<CKeyValue<string, string>>(message);
                }
            }
            catch (System.Net.WebException)
            {
                // Do not log Web exeptions...
                throw;
            }
            catch (Exception ex)
            {
                Log.Error("GetLastLineFromLastFileUploaded" + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// Posts text as a JSON string, with the file name in the query, and returns the service's
        /// Result. Any exception, including a non-success status, is turned into Result.Error with
        /// its message instead of propagating.
        /// </summary>
        public Result Send(string text, string fileName)
        {
            try
            {
                // Post no WS
                using (HttpClient client = new HttpClient { BaseAddress = new Uri(BaseAddress) })
                {
                    string path = "WSMain/UploadLog?estabelecimentoUID=" + EstabelecimentoUID + "&fonte=" +
                                  Fonte.ToString() + "&fileName=" + fileName + "&Posto=" + Posto;

                    string message =
                        client.PostAsJsonAsync(path, text).Result.EnsureSuccessStatusCode().Content.
                            ReadAsStringAsync().Result;

                    return JsonConvert.DeserializeObject<Result>(message);
                }
            }
            catch (Exception ex)
            {
                Log.ErrorException("LogUploader", ex);
                return Result.Error(ex.Message);
            }
        }
    }
}
