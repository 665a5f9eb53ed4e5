// Stand-in for AppLife Update's UpdateController (Kjs.AppLife.Update.Controller; commercial, not served).
// Written from what CUpdateController calls. It reads "updates.xml" from UpdateLocation (a folder, a
// file:// address or an http address):
//   <Updates><Update Version="1.1.0.0" File="app-1.1.0.0.zip" ApplicationId="…" Test="false" /></Updates>
// (ApplicationId and Test optional), offers the highest version above the current one, copies its zip
// package to a local cache, unpacks it over the folder of the host assembly and records the outcome
// (ReadLastUpdateInformation) with a log file.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace Kjs.AppLife.Update.Controller
{
    public delegate void CheckForUpdateCompletedEventHandler(object sender, CheckForUpdateCompletedEventArgs e);

    public class CheckForUpdateCompletedEventArgs : AsyncCompletedEventArgs
    {
        public CheckForUpdateCompletedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) { }
    }

    public enum UpdateElevationType { None, NormalUser, Administrator }

    [Flags]
    public enum ApplyUpdateOptions
    {
        None = 0,
        ApplyAllKey = 1,
        UpdateAssemblyItem = 2,
        /// <summary>The applied version becomes the controller's Version.</summary>
        SetApplicationVersion = 4,
        /// <summary>The cached package is deleted once applied.</summary>
        ClearSharedLocationCache = 8,
    }

    public enum UpdateResult { Success, Failed }

    public class UpdateException : Exception
    {
        public UpdateException(string message) : base(message) { }
        public UpdateException(string message, Exception inner) : base(message, inner) { }
    }

    public class ValidationException : Exception
    {
        public ValidationException(string message) : base(message) { }
    }

    /// <summary>An update offered by the update location.</summary>
    public class UpdateInformation
    {
        public Version Version { get; internal set; }
        public bool IsDownloaded { get; internal set; }
        public string FileName { get; internal set; }
        internal string LocalPackage { get; set; }
    }

    /// <summary>The outcome of the last applied update.</summary>
    public class LastUpdate
    {
        public UpdateResult Result { get; set; }
        public Version StartingVersion { get; set; }
        public Version UpdateVersion { get; set; }
        public string ErrorText { get; set; }
        public string LogPath { get; set; }
    }

    public class UpdateController : IDisposable
    {
        public const string ManifestFileName = "updates.xml";

        private Version _version;
        private string _hostAssemblyLocation;

        public Guid ApplicationId { get; set; }
        /// <summary>
        /// This stub only stores the token and never reads it, so no package signature is checked,
        /// unlike AppLife Update, which uses the token to verify that an update package was signed
        /// with the matching key.
        /// </summary>
        public string PublicKeyToken { get; set; }
        public string UpdateLocation { get; set; }
        /// <summary>
        /// Nothing in this stub reads this value, so an update never runs with raised rights; in
        /// AppLife Update it chooses the rights the updater process runs with.
        /// </summary>
        public UpdateElevationType ElevationType { get; set; }
        public bool UseHostAssemblyVersion { get; set; }
        public bool EnableTestUpdates { get; set; }
        public bool EnableAutoChaining { get; set; }
        public UpdateInformation CurrentUpdate { get; private set; }

        public event CheckForUpdateCompletedEventHandler CheckForUpdateCompleted;
        public event AsyncCompletedEventHandler DownloadUpdateCompleted;

        public string HostAssemblyLocation
        {
            get
            {
                if (_hostAssemblyLocation != null)
                    return _hostAssemblyLocation;
                var entry = Assembly.GetEntryAssembly();
                return entry != null ? entry.Location : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, AppDomain.CurrentDomain.FriendlyName);
            }
        }

        public void OverrideAssemblyLocation(string location)
        {
            _hostAssemblyLocation = location;
        }

        /// <summary>The host assembly's version when UseHostAssemblyVersion is set, else the one set here.</summary>
        public Version Version
        {
            get
            {
                if (UseHostAssemblyVersion && File.Exists(HostAssemblyLocation))
                    return AssemblyName.GetAssemblyName(HostAssemblyLocation).Version;
                return _version ?? new Version(0, 0, 0, 0);
            }
            set { _version = value; }
        }

        /// <summary>Cache folder of this application: downloaded packages, logs and the last-update record.</summary>
        private string StateFolder
        {
            get
            {
                string dir = Path.Combine(Path.GetTempPath(), "Kjs.AppLife.Update", ApplicationId.ToString());
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        private string LastUpdateFile { get { return Path.Combine(StateFolder, "lastupdate.xml"); } }

        private byte[] Fetch(string fileName)
        {
            Uri uri;
            if (Uri.TryCreate(UpdateLocation, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
            {
                string baseUrl = UpdateLocation.EndsWith("/") ? UpdateLocation : UpdateLocation + "/";
                using (var wc = new WebClient())
                    return wc.DownloadData(new Uri(new Uri(baseUrl), fileName));
            }
            string folder = uri != null && uri.IsFile ? uri.LocalPath : UpdateLocation;
            return File.ReadAllBytes(Path.Combine(folder, fileName));
        }

        public void CheckForUpdateAsync()
        {
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    CurrentUpdate = CheckForUpdate();
                }
                catch (Exception ex)
                {
                    error = new UpdateException("Check for update failed at " + UpdateLocation, ex);
                }
                var h = CheckForUpdateCompleted;
                if (h != null)
                    h(this, new CheckForUpdateCompletedEventArgs(error, false, null));
            });
        }

        private UpdateInformation CheckForUpdate()
        {
            var doc = XDocument.Load(new MemoryStream(Fetch(ManifestFileName)));
            Version current = Version;
            return doc.Root.Elements("Update")
                .Where(u => (string)u.Attribute("ApplicationId") == null || new Guid((string)u.Attribute("ApplicationId")) == ApplicationId)
                .Where(u => EnableTestUpdates || !string.Equals((string)u.Attribute("Test"), "true", StringComparison.OrdinalIgnoreCase))
                .Select(u => new UpdateInformation { Version = new Version((string)u.Attribute("Version")), FileName = (string)u.Attribute("File") })
                .Where(u => u.Version > current)
                .OrderByDescending(u => u.Version)
                .FirstOrDefault();
        }

        public void DownloadUpdateAsync()
        {
            var update = CurrentUpdate;
            Task.Run(() =>
            {
                Exception error = null;
                try
                {
                    if (update == null)
                        throw new UpdateException("No update to download");
                    string local = Path.Combine(StateFolder, Path.GetFileName(update.FileName));
                    File.WriteAllBytes(local, Fetch(update.FileName));
                    update.LocalPackage = local;
                    update.IsDownloaded = true;
                }
                catch (Exception ex)
                {
                    error = ex is UpdateException ? ex : new UpdateException("Download failed", ex);
                }
                var h = DownloadUpdateCompleted;
                if (h != null)
                    h(this, new AsyncCompletedEventArgs(error, false, null));
            });
        }

        /// <summary>Unpacks the downloaded package over the host assembly's folder and records the outcome.</summary>
        public void ApplyUpdate(ApplyUpdateOptions options, IDictionary<string, string> sharedProperties)
        {
            // AppLife Update's ApplyUpdate hands the package to a separate updater process so that
            // files in use can be replaced after the host exits. This stub instead unpacks the zip
            // in the calling process and returns when it is done, so a file the running host holds
            // open can make the extraction fail, and the outcome is then recorded as Failed.
            var update = CurrentUpdate;
            if (update == null || !update.IsDownloaded)
                throw new UpdateException("No downloaded update to apply");

            var record = new LastUpdate
            {
                StartingVersion = Version,
                UpdateVersion = update.Version,
                LogPath = Path.Combine(StateFolder, "update-" + update.Version + ".log"),
            };
            using (var log = new StreamWriter(record.LogPath, false))
            {
                log.WriteLine("{0:o} update {1} -> {2} ({3})", DateTime.Now, record.StartingVersion, record.UpdateVersion, options);
                if (sharedProperties != null)
                    foreach (var p in sharedProperties)
                        log.WriteLine("shared property {0}={1}", p.Key, p.Value);
                try
                {
                    string target = Path.GetDirectoryName(Path.GetFullPath(HostAssemblyLocation));
                    using (var zip = ZipFile.OpenRead(update.LocalPackage))
                    {
                        foreach (var entry in zip.Entries)
                        {
                            string dest = Path.GetFullPath(Path.Combine(target, entry.FullName));
                            if (!dest.StartsWith(target + Path.DirectorySeparatorChar))
                                throw new ValidationException("Package entry outside the application folder: " + entry.FullName);
                            if (entry.Name.Length == 0)
                            {
                                Directory.CreateDirectory(dest);
                                continue;
                            }
                            Directory.CreateDirectory(Path.GetDirectoryName(dest));
                            entry.ExtractToFile(dest, true);
                            log.WriteLine("updated {0}", entry.FullName);
                        }
                    }
                    record.Result = UpdateResult.Success;
                    if ((options & ApplyUpdateOptions.SetApplicationVersion) != 0)
                        _version = update.Version;
                    if ((options & ApplyUpdateOptions.ClearSharedLocationCache) != 0)
                        File.Delete(update.LocalPackage);
                }
                catch (ValidationException)
                {
                    throw;
                }
                catch (Exception ex)
                {
                    record.Result = UpdateResult.Failed;
                    record.ErrorText = ex.Message;
                    log.WriteLine("failed: {0}", ex);
                }
            }
            new XDocument(new XElement("LastUpdate",
                new XAttribute("Result", record.Result),
                new XAttribute("StartingVersion", record.StartingVersion),
                new XAttribute("UpdateVersion", record.UpdateVersion),
                new XAttribute("ErrorText", record.ErrorText ?? ""),
                new XAttribute("LogPath", record.LogPath))).Save(LastUpdateFile);
        }

        /// <summary>The record left by the last ApplyUpdate of this application, or null when there is none.</summary>
        public LastUpdate ReadLastUpdateInformation()
        {
            if (!File.Exists(LastUpdateFile))
                return null;
            var e = XDocument.Load(LastUpdateFile).Root;
            return new LastUpdate
            {
                Result = (UpdateResult)Enum.Parse(typeof(UpdateResult), (string)e.Attribute("Result")),
                StartingVersion = new Version((string)e.Attribute("StartingVersion")),
                UpdateVersion = new Version((string)e.Attribute("UpdateVersion")),
                ErrorText = (string)e.Attribute("ErrorText"),
                LogPath = (string)e.Attribute("LogPath"),
            };
        }

        public void Dispose()
        {
            CheckForUpdateCompleted = null;
            DownloadUpdateCompleted = null;
        }
    }
}
