/*
 * Runs a periodic check, download and apply cycle for one application around an AppLife
 * UpdateController. A System.Timers.Timer fires every AppTryToUpdateInterval minutes. Each tick
 * stops the timer, rebuilds the inner updater from the saved settings and starts an asynchronous
 * check. Completion handlers move a private state field from Checking through CheckComplete,
 * Downloading, DownloadComplete and Applying. The download and apply stages refuse to run unless
 * the field holds the stage before them. ExistePedido can reject an offered version, UpdateStart
 * fires just before applying, and UpdateEnd reports the outcome, usually followed by Start
 * re-arming the timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Kjs.AppLife.Update.Controller;
using QuabeLor.Core.Utils;
using QuabeLor.Core.Types;
using System.ComponentModel;

namespace QuabeLor.Core.Updates
{
    public class CUpdateController
    {
        private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Passed to ApplyUpdate as its shared properties; the constructor adds a ServiceName entry
        /// only when a non-empty service name is given.
        /// </summary>
        public Dictionary<string, string> SharedProperties { get; set; }

        /// <summary>
        /// Stage of the running cycle; Idle means no cycle is in progress, and startCheckForUpdates
        /// will also begin a new check from CheckComplete.
        /// </summary>
        private enum UpdateProcessState
        {
            Idle,
            Checking,
            CheckComplete,
            Downloading,
            DownloadComplete,
            Applying,
        }

        /// <summary>
        /// Each helper prefixes the message with the controller and AppName, joined by a pipe:
        /// AppName "Svc", format "x {0}" and argument 5 give "CUpdateController(Svc)|x 5".
        /// </summary>
        private void LogInfo(string format, params object[] args)
        {
            Log.Info(String.Join("|", new string[] { "CUpdateController(" + AppName + ")", string.Format(format, args) }));
        }
        private void LogDebug(string format, params object[] args)
        {
            Log.Debug(String.Join("|", new string[] { "CUpdateController(" + AppName + ")", string.Format(format, args) }));
        }
        private void LogTrace(string format, params object[] args)
        {
            Log.Trace(String.Join("|", new string[] { "CUpdateController(" + AppName + ")", string.Format(format, args) }));
        }
        private void LogError(string format, params object[] args)
        {
            Log.Error(String.Join("|", new string[] { "CUpdateController(" + AppName + ")", string.Format(format, args) }));
        }
        private void LogErrorException(Exception ex, string format, params object[] args)
        {
            Log.Error(String.Join("|", new string[] { "CUpdateController(" + AppName + ")", string.Format(format, args) }), ex);
        }

        /// <summary>
        /// Reads through to the inner updater, so it returns the Guid parsed from the app ID by the
        /// latest InitUpdate.
        /// </summary>
        public Guid ApplicationId { get { return Updater.ApplicationId; } }

        /// <summary>
        /// Inner updater; every InitUpdate disposes it and builds a new one, so settings only
        /// survive a tick if they are stored in the Saved* properties.
        /// </summary>
        UpdateController Updater = null;
        UpdateProcessState mUpdateProcessState = UpdateProcessState.Idle;

        public bool TimerEnabled
        {
            get { return timer.Enabled; }
        }
        private System.Timers.Timer timer = new System.Timers.Timer();

        /// <summary>
        /// True from the start of a check until the cycle returns to Idle, including while a
        /// downloaded update is being applied.
        /// </summary>
        public bool IsRunning { get { return mUpdateProcessState != UpdateProcessState.Idle; } }

        public event Action UpdateStart;
        public event Action StartCheck;
        /// <summary>
        /// Arguments are the success flag, a message that is empty on success, a version and the
        /// update log path, which is empty when none is known.
        /// </summary>
        public event Action<bool, string,Version,string> UpdateEnd;
        public string AppName { get; set; }
        /// <summary>
        /// Optional filter that returns whether to take a given version; when it is null, every
        /// available update is downloaded. Each tick also calls it with the installed version and
        /// discards the result.
        /// </summary>
        public Func<System.Version, bool> ExistePedido { get; set; }


        private String AppID = "";
        private string UpdateLocation = "";
        public string FolderName { get; set; }
        private Boolean BetaUpdates = false;
        /// <summary>
        /// The Saved* values are re-applied to each new inner updater in InitUpdate.
        /// </summary>
        public Nullable<bool> SavedUseHostAssemblyVersion { get; set; }
        public String SavedOverridedHostAssemblyLocation { get; set; }
        public Version SavedVersion { get; set; }

        /// <summary>
        /// Set by the first Start; while it is false, InitUpdate also logs the base and folder
        /// parts of the update location.
        /// </summary>
        bool inited = false;
        public CUpdateController(String appID, String appName, Boolean betaUpdates, string updateLocation,string folderName, String serviceName = null)
		{
			AppID = appID;
			AppName = appName;
			BetaUpdates = betaUpdates;
			UpdateLocation = updateLocation;
            FolderName = folderName;
            SharedProperties = new Dictionary<string, string>();
            if (!string.IsNullOrEmpty(serviceName))
            {
                LogInfo("ServiceName : {0}", serviceName);
                SharedProperties.Add("ServiceName", serviceName);
            }
            // Minutes are read from configuration with a default of 10 and a floor of 1. 10 gives
            // 10*60*1000 = 600000 ms, while 0 or a negative value becomes 60000 ms.
            int TryToUpdateInterval = ConfigUtils.GetValue<Int32>("AppTryToUpdateInterval", 10); // de 10 em 10 minutos
            if (TryToUpdateInterval < 1)
                TryToUpdateInterval = 1;
            timer.Interval = TryToUpdateInterval * 60 * 1000;
            // Removing before adding keeps a single copy of the handler attached.
            if(timer != null)
                timer.Elapsed -= new ElapsedEventHandler(timer_Elapsed);
            timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);

            // Builds the first inner updater so its properties can be read before Start is called.
            InitUpdate();
        }
        /// <summary>
        /// Disposes any previous updater, builds a new one from the constructor arguments and fixed
        /// defaults, then applies the Saved* overrides so they replace the defaults.
        /// </summary>
        void InitUpdate()
        {
            if (Updater != null)
                Updater.Dispose();
            Updater = new UpdateController();
            Updater.ApplicationId = new Guid(AppID);
            Updater.PublicKeyToken = "<RSAKeyValue><Modulus>wg29CvK08B56lMqu8ELn0ZdFoepnximijSP1lMUApKq4vi4Fq5yB4G8F\r\n" +
                                "                                HrL2UvtB48UexKzZpgkB4uSJtfcuSeZuUdCF48qgpv+Zy0lS7N57ttAH\r\n" +
                                "                                8XliB1vA/8SKfC5W8Z2kdGVmCyVS8HYLMnd98d+9qcOGjHbQfu\r\n" +
                                "                                q4u2m82u0=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
            if (!inited)
            {
                LogInfo("UpdateLocation - base : {0}", UpdateLocation);
                LogInfo("UpdateLocation - folder : {0}", FolderName);
            }
            // Joins base and folder with one slash: "base/" or "base" with folder "App" both give
            // "base/App".
            if (UpdateLocation.EndsWith("/"))
                Updater.UpdateLocation = UpdateLocation + FolderName;
            else
                Updater.UpdateLocation = UpdateLocation + "/" + FolderName;
            if(!inited)
                LogInfo("UpdateLocation: {0}",UpdateLocation);

            Updater.ElevationType = UpdateElevationType.None;
            Updater.UseHostAssemblyVersion = true; 
            Updater.EnableTestUpdates = BetaUpdates;
            Updater.EnableAutoChaining = true;
            // Overrides follow the defaults. SavedVersion goes last because the
            // UseHostAssemblyVersion check reads the new updater, which must already hold the
            // saved flag.
            if (SavedOverridedHostAssemblyLocation != null)
                Updater.OverrideAssemblyLocation(SavedOverridedHostAssemblyLocation);
            if (SavedUseHostAssemblyVersion.HasValue)
                Updater.UseHostAssemblyVersion = SavedUseHostAssemblyVersion.Value;
            if (SavedVersion != null && !UseHostAssemblyVersion)
                Updater.Version = SavedVersion;

        }
        /// <summary>
        /// Saves the location so later rebuilds repeat it, and applies it to the current updater
        /// straight away.
        /// </summary>
        public void OverrideAssemblyLocation(String location)
        {
            SavedOverridedHostAssemblyLocation = location;
            if (Updater != null)
                Updater.OverrideAssemblyLocation(location);
        }
        /// <summary>
        /// The getter reads the live updater; the setter also saves the value so it outlives the
        /// next rebuild.
        /// </summary>
        public bool UseHostAssemblyVersion
        {
            get
            {
                return Updater.UseHostAssemblyVersion;
            }
            set
            {
                SavedUseHostAssemblyVersion = value;
                if (Updater != null)
                    Updater.UseHostAssemblyVersion = value;
            }
        }
        public String HostAssemblyLocation { get { return Updater.HostAssemblyLocation; } }
        /// <summary>
        /// Same save-and-forward pattern; a saved version is pushed into new updaters only when the
        /// host assembly version is not used.
        /// </summary>
        public Version Version
        {
            get
            {
                return Updater.Version;
            }
            set
            {
                SavedVersion = value;
                if (Updater != null)
                    Updater.Version = value;
            }
        }

        public Func<Boolean> IsIdle { get; set; }

        /// <summary>
        /// Stopping the timer first prevents another tick while this cycle is in flight; the
        /// completion paths restart it through timer.Start or Start.
        /// </summary>
        void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Stop();
            LogDebug("Start checking for update on:" + Updater.UpdateLocation);
            InitUpdate();
            Execute.Try(() =>
                {
                    if (ExistePedido != null)
                        ExistePedido(Updater.Version);
                }
                , null);
            startCheckForUpdates();
        }
        /// <summary>
        /// The first call marks the controller inited and runs a cycle at once on the caller's
        /// thread; later calls only restart the timer, so the next cycle waits a full interval.
        /// </summary>
        public void Start()
        {
            if (!inited)
            {
                inited = true;
                timer_Elapsed(null, null);
            }
            else
            {
                timer.Start();
            }
        }
        /// <summary>
        /// Leaves inited false and waits one interval before the first check, so a later Start
        /// still runs a cycle immediately.
        /// </summary>
        public void StartDelayed()
        {
            LogDebug("StartDelayed Updater:" + timer.Interval.ToString());
            timer.Start();
        }
        /// <summary>
        /// Stops the timer and disposes the updater; a later tick rebuilds it through InitUpdate
        /// before checking.
        /// </summary>
        public void Stop()
        {
            timer.Stop();
            if (Updater != null)
            {
                Updater.Dispose();
            }
        }

        public void KillUpdater()
        {
        }

        /// <summary>
        /// Raises StartCheck, then starts an asynchronous check; if a cycle is already past the
        /// check stage, it only calls Start and returns.
        /// </summary>
        void startCheckForUpdates()
        {
            if (StartCheck != null)
                StartCheck();
            KillUpdater();
            LogTrace("startCheckForUpdates -> mUpdateProcessState:{0}", mUpdateProcessState);
            if ((mUpdateProcessState != UpdateProcessState.Idle) && (mUpdateProcessState != UpdateProcessState.CheckComplete))
            {
                Start();
                return;
            }
            mUpdateProcessState = UpdateProcessState.Checking;

            //Check for Updates
            Updater.CheckForUpdateCompleted += new CheckForUpdateCompletedEventHandler(Controller_CheckForUpdateCompleted);
            Updater.CheckForUpdateAsync();
        }
        void Controller_CheckForUpdateCompleted(Object sender, CheckForUpdateCompletedEventArgs e)
        {
            (sender as UpdateController).CheckForUpdateCompleted -= Controller_CheckForUpdateCompleted;
            // The log text uses the inner exception's message when there is one. On failure the
            // cycle returns to Idle and Start re-arms it.
            if (e.Error != null)
            {
                string text = "";
                if (e.Error.InnerException != null)
                    text = e.Error.InnerException.Message;
                else
                    text = e.Error.Message;
                // The arguments are ordered so that {1} is the message and {2} is the update
                // location.
                LogErrorException(e.Error, "CheckForUpdateCompleted Application ID: {0},Address:{2} ErrorMessage:{1}", (sender as UpdateController).ApplicationId, text, Updater.UpdateLocation);
                mUpdateProcessState = UpdateProcessState.Idle;

                Start();
            }
            else
            {
                onCheckForUpdatesComplete();
            }
        }
        /// <summary>
        /// Sets CheckComplete, which startDownload requires. It downloads only when an update
        /// exists and ExistePedido is null or accepts that version; otherwise it returns to Idle
        /// and restarts the timer.
        /// </summary>
        private void onCheckForUpdatesComplete()
        {
            mUpdateProcessState = UpdateProcessState.CheckComplete;
            LogTrace("onCheckForUpdatesComplete -> mUpdateProcessState:{0}", mUpdateProcessState);
            Boolean existePedido = false;
            if (Updater.CurrentUpdate != null)
            {
                if (ExistePedido == null || ExistePedido(Updater.CurrentUpdate.Version))
                {
                    existePedido = true;
                }
            }
            if (existePedido)
            {
                LogDebug("onCheckForUpdatesComplete -> Updates Available -> ApplicationId:{0}, New Version Available:{1}", Updater.ApplicationId, Updater.CurrentUpdate.Version);

                //Check for Updates Download
                startDownload();
            }
            else
            {
                LogTrace("onCheckForUpdatesComplete -> No Updates -> ApplicationId:{0}, Version:{1}", Updater.ApplicationId, Updater.Version);
                mUpdateProcessState = UpdateProcessState.Idle;
                timer.Start();
            }
        }
        private void startDownload()
        {
            // Guard on the state set by onCheckForUpdatesComplete; any other state abandons the
            // cycle.
            if (mUpdateProcessState != UpdateProcessState.CheckComplete)
            {
                LogError("startDownload -> download started with checks for update not complete");
                mUpdateProcessState = UpdateProcessState.Idle;
                Start();
                return;
            }
            mUpdateProcessState = UpdateProcessState.Downloading;
            LogTrace("startDownload -> mUpdateProcessState:{0}", mUpdateProcessState);
            if (Updater.CurrentUpdate != null)
            {
                // Like the check handler, the download handler detaches itself when it runs.
                Updater.DownloadUpdateCompleted += new AsyncCompletedEventHandler(Controller_DownloadUpdateCompleted);
                Updater.DownloadUpdateAsync();
            }
            else
            {
                LogError("startDownload -> Current Update not available (SHOULD NOT ENTER HERE)");
                mUpdateProcessState = UpdateProcessState.Idle;
                timer.Start();
                if (UpdateEnd != null)
                    UpdateEnd(false, "Current Update not available (SHOULD NOT ENTER HERE)",Updater.Version,"");
                Start();
            }
        }
        void Controller_DownloadUpdateCompleted(Object sender, AsyncCompletedEventArgs e)
        {
            (sender as UpdateController).DownloadUpdateCompleted -= Controller_DownloadUpdateCompleted;
            // A download error ends the cycle: the state returns to Idle, the timer restarts, and
            // UpdateEnd reports failure with the current version and no log path.
            if (e.Error != null)
            {
                string text = "";
                if (e.Error.InnerException != null)
                    text = e.Error.InnerException.Message;
                else
                    text = e.Error.Message;
                LogErrorException(e.Error, "DownloadUpdateCompleted Application ID: {0}, ErrorMessage:{1}", (sender as UpdateController).ApplicationId, text);
                mUpdateProcessState = UpdateProcessState.Idle;
                timer.Start();
                if (UpdateEnd != null)
                    UpdateEnd(false, "Error on download update",Updater.Version,"");
                Start();
            }
            else
            {
                onDownloadsComplete();
            }
        }
        /// <summary>
        /// Sets DownloadComplete so the guard in ApplyUpdates passes, then applies at once.
        /// </summary>
        private void onDownloadsComplete()
        {
            mUpdateProcessState = UpdateProcessState.DownloadComplete;
            LogDebug("onDownloadsComplete -> mUpdateProcessState:{0}", mUpdateProcessState);
            ApplyUpdates();
        }
        public Boolean SendToMonitor { get; set; }
        void ApplyUpdates()
        {
            // Guard on the state set by onDownloadsComplete.
            if (mUpdateProcessState != UpdateProcessState.DownloadComplete)
            {
                LogError("ApplyUpdates -> Apply update started with download not complete");
                mUpdateProcessState = UpdateProcessState.Idle;
                timer.Start();                 
                if (UpdateEnd != null)
                    UpdateEnd(false, "Try to apply update but download no completed",Updater.Version,"");
                Start();
                return;
            }
            mUpdateProcessState = UpdateProcessState.Applying;
            LogDebug("ApplyUpdates -> mUpdateProcessState:{0}", mUpdateProcessState);
            try
            {
                if (Updater.CurrentUpdate != null)
                {
                    if (Updater.CurrentUpdate.IsDownloaded)
                    {
                        // The options start with ApplyAllKey and UpdateAssemblyItem.
                        // SetApplicationVersion is added only when the version is tracked here
                        // rather than read from the host assembly, and ClearSharedLocationCache is
                        // added in every case.
                        ApplyUpdateOptions options = ApplyUpdateOptions.ApplyAllKey | ApplyUpdateOptions.UpdateAssemblyItem;
                        if (!UseHostAssemblyVersion)
                        {
                            options |= ApplyUpdateOptions.SetApplicationVersion;
                        }
                        options |= ApplyUpdateOptions.ClearSharedLocationCache;

                        // UpdateStart fires just before ApplyUpdate, which receives
                        // SharedProperties.
                        if (UpdateStart != null)
                            UpdateStart();
                        LogDebug("ApplyUpdates -> Start applying update.");
                        Updater.ApplyUpdate(options, SharedProperties);
                        LogTrace("ApplyUpdate end");
                    }
                }
                // quando chegamos aqui já a aplicação foi actualizada e se a aplicação não fosse capaz de arrancar teria invertido a versão
                LastUpdate lastUpdate = Updater.ReadLastUpdateInformation();
                LogTrace("ReadLastUpdateInformation end");
                // A null record means no update was recorded. A non-Success result reports the
                // starting and target versions, the error text and the log path.
                if (lastUpdate == null)
                {
                    LogError("ApplyUpdates -> {0} was not updated.", AppName);
                    if (UpdateEnd != null)
                        UpdateEnd(false, "Not updated",Updater.Version,"");
                }
                else
                {
                    if (lastUpdate.Result != UpdateResult.Success)
                    {
                        LogError("ApplyUpdates -> Error Applying update from {0} to {1}: {2}. LogPath: {3}", lastUpdate.StartingVersion, lastUpdate.UpdateVersion, lastUpdate.ErrorText, lastUpdate.LogPath);
                        if (UpdateEnd != null)
                            UpdateEnd(false, string.Format("Error Applying update from {0} to {1}. Error Message: {2}",lastUpdate.StartingVersion, lastUpdate.UpdateVersion, lastUpdate.ErrorText),Updater.Version,lastUpdate.LogPath);
                    }
                    else
                    {
                        LogInfo("ApplyUpdates -> Result = Success");
                        // Moves the tracked version forward only on success, and only when it is
                        // not read from the host assembly; Version keeps it for the next tick's updater.
                        if(!Updater.UseHostAssemblyVersion)
                            Version = Updater.CurrentUpdate.Version;
                        if (UpdateEnd != null)
                        {
                            // Reports CurrentUpdate's version when it is set, otherwise the
                            // updater's version. Start has already run here, so the return skips
                            // the Idle reset and the second Start at the end.
                            UpdateEnd(true, "", Updater.CurrentUpdate != null ? Updater.CurrentUpdate.Version : Updater.Version, lastUpdate.LogPath);
                            Start();
                            return; // no caso de uma aplicação dependente do update não quero que esta comece antes da aplicação ser fechada
                        }
                    }
                }
            }
            catch (UpdateException exception)
            {
                // Only these two exception types are caught; after either one, the method falls
                // through to the Idle reset and Start below.
                LogErrorException(exception, "ApplyUpdates -> {0} UpdateException:{1}.", AppName, exception.Message);
                if (UpdateEnd != null)
                    UpdateEnd(false, "Error Applying update: "+exception.Message,Updater.Version,"");
            }
            catch (ValidationException exception)
            {
                LogErrorException(exception, "ApplyUpdates -> {0} ValidationException:{1}.", AppName, exception.Message);
                if (UpdateEnd != null)
                    UpdateEnd(false, "Error Applying update: "+exception.Message,Updater.Version,"");
            }
            // Every path that reaches this line ends here: the state goes back to Idle, and Start
            // re-arms the timer, or runs a cycle at once if Start has never been called.
            mUpdateProcessState = UpdateProcessState.Idle;
            Start();
        }
    }
}
