/*
 * Fingerprint reader exported as IHardware. A 200 ms timer polls the scanners; when a finger is
 * present ReadFinger captures a 384-byte template and either feeds the registration steps in
 * Registo or identifies it against an in-memory cache, raising NewUser on a match. Registration
 * starts with RegistarBiometriaClient, reports each step through FingerReaded, and ends with
 * GravarBiometriaClient, which checks the templates against other users and saves them through
 * GuardaTemplate. Start initializes the scanner manager and matcher once and calls Open, which
 * loads the cache; Close and Stop halt the timers. The ISynchronizeInvoke members run delegates
 * directly on the calling thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using BioMini;
using QuabeLor.Core.Types;
using NLog;

namespace QuabeLor.Core.Hardware.Suprema
{
    [Export(typeof(IHardware))]
    public class BioMini : IHardware, ISynchronizeInvoke
    {
        #region Vars

        /// <summary>
        /// Bytes per template; the 1536-byte FingerPrint buffer holds four of them, two per finger.
        /// </summary>
        private const int TEMPLATE_SIZE = 384;
        private Logger Log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// sync serializes ReadFinger with Start; stopping serializes a timer tick with Close, so
        /// Close waits for a read in progress.
        /// </summary>
        private object sync = new object();
        private object stopping = new object();
        private System.Timers.Timer pooling;
        /// <summary>
        /// Aborts a capture that has not finished 2 s after ReadFinger enables it.
        /// </summary>
        private System.Timers.Timer readtimeout;
        private bool isStarted;

        private UFScanner scanner;
        private UFScannerManager scannerManager;

        private Matcher matcher;

        /// <summary>
        /// User being registered; GravarBiometriaClient refuses to save for any other ID.
        /// </summary>
        private long utilizadorID;
        private int dedos;
        private bool stop = false;
        #endregion

        public string PortName { get; set; } = "";

        /// <summary>
        /// Templates by user ID used for identification; replaced wholesale in Open and updated
        /// after a successful save.
        /// </summary>
        private ConcurrentDictionary<long, UserFingerprint> userFingerprint = new ConcurrentDictionary<long, UserFingerprint>();

        #region Publish Events

        [ServerMethod]
        public event Action<int, int, int> FingerReaded;

        [ServerMethod]
        public event Func<long, byte[], int, bool> GuardaTemplate;

        [ServerMethod]
        public event Action<long> JoinGroupHardwareBiomini;

        [ServerMethod]
        public event Action<long> LeaveGroupHardwareBiomini;

        [ServerMethod]
        public event Action<long> NewUser;

        [ServerMethod]
        public event Func<List<UserFingerprint>> SupremaFingerprints;

        #endregion

        #region Subscribe Events

        /// <summary>
        /// Resets the buffer and step counter and reports step 0; FingerReaded is called without a
        /// null check, so a subscriber is required.
        /// </summary>
        [ClientMethod]
        public virtual void RegistarBiometriaClient(long id, int dedos)
        {
            inRegistration = true;
            utilizadorID = id;
            this.dedos = dedos;
            FingerPrint = new byte[1536];
            templetNumber = 0;
            FingerReaded(0, templetNumber, 0);
        }

        /// <summary>
        /// Runs on a task and reports through FingerReaded with 99 as the step: 10 when the ID
        /// differs from the one being registered, 11 when a new template matches another user, 12
        /// when saving fails, 0 on success.
        /// </summary>
        [ClientMethod]
        public virtual void GravarBiometriaClient(long id, int dedos)
        {
            var st = new System.Threading.Tasks.Task(() =>
            {
                if (utilizadorID != id)
                {
                    FingerReaded(0, 99, 10);
                    return;
                }
                var templates_novo = new List<byte[]>();
                // Each finger takes two template slots, 768 bytes: with dedos 2 it copies bytes 0
                // to 767 and 768 to 1535; a value above 2 runs past the buffer and makes
                // Array.Copy throw inside the task.
                for (byte i = 0; i < dedos; i++)
                {
                    var t = new byte[TEMPLATE_SIZE * 2];
                    Array.Copy(FingerPrint, i * TEMPLATE_SIZE * 2, t, 0, TEMPLATE_SIZE * 2);
                    templates_novo.Add(t);
                }

                foreach (var t in templates_novo)
                {
                    var matching = matcher.Identify(userFingerprint.Values.ToArray(), t, TEMPLATE_SIZE);
                    // A match to the same user is allowed, so re-registering a finger does not
                    // fail here.
                    if (matching.utilizadorID > 0 && matching.utilizadorID != id)
                    {
                        FingerReaded(0, 99, 11);
                        return;
                    }
                }
                bool guarda = GuardaTemplate(utilizadorID, FingerPrint, dedos);
                if (!guarda)
                {
                    FingerReaded(0, 99, 12);
                    return;
                }
                else
                {
                    FingerReaded(0, 99, 0);
                    // The cache changes only after the save succeeded, replacing any earlier entry
                    // for this ID.
                    userFingerprint[id] = new UserFingerprint() { utilizadorID = id, fingerprints = templates_novo };
                }
            });
            st.Start();
        }

        /// <summary>
        /// Clears stop so timer ticks re-enable themselves, then rebuilds the cache from
        /// SupremaFingerprints; both events are invoked without a null check.
        /// </summary>
        public void Open()
        {
            stop = false;
            if (pooling != null) pooling.Start();
            JoinGroupHardwareBiomini(ID);
            var finger = SupremaFingerprints();
            userFingerprint = new ConcurrentDictionary<long, UserFingerprint>();
            foreach (UserFingerprint user in finger)
            {
                userFingerprint.TryAdd(user.utilizadorID, user);
            }
        }

        /// <summary>
        /// stop is set before taking the lock, so a tick already reading does not re-enable the
        /// timer when it finishes.
        /// </summary>
        public void Close()
        {
            stop = true;
            lock (stopping)
            {
                if (pooling != null) pooling.Stop();
                if (readtimeout != null) readtimeout.Stop();
                LeaveGroupHardwareBiomini(ID);
            }
        }

        #endregion


        /// <summary>
        /// The manager gets this object as its ISynchronizeInvoke; both timers start disabled until
        /// Open or ReadFinger enables them.
        /// </summary>
        public BioMini()
        {
            scannerManager = new UFScannerManager(this);

            pooling = new System.Timers.Timer(200);
            pooling.Elapsed += pooling_Elapsed;
            pooling.Enabled = false;

            readtimeout = new System.Timers.Timer(2000);
            readtimeout.Elapsed += readtimeout_Elapsed;
        }

        private void readtimeout_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Disables itself so each capture is aborted at most once.
                readtimeout.Enabled = false;
                if (scanner != null) scanner.AbortCapturing();
            }
            catch (Exception ex)
            {
                Log.Error(ex, "readtimeout_Elapsed");
            }
        }

        private bool IsSensorOn()
        {
            try
            {
                if (scannerManager == null) return false;

                for (int i = 0; i < scannerManager.Scanners.Count; i++)
                {
                    if (scannerManager.Scanners[i].IsSensorOn) return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "IsSensorOn");
                return false;
            }
        }

        /// <summary>
        /// The timer is disabled for the whole read so ticks never overlap, and re-enabled only
        /// when Close has not set stop.
        /// </summary>
        private void pooling_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                lock (stopping)
                {
                    pooling.Enabled = false;
                    ReadFinger();
                    if (!stop) pooling.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "pooling_Elapsed");
            }


        }

        private void ReadFinger()
        {
            lock (sync)
            {
                byte[] templateBuffer = new byte[TEMPLATE_SIZE];
                int templateLength = 0;
                int qualidade = 0;

                // Kept in the field so readtimeout_Elapsed can abort this scanner's capture.
                scanner = IsFingerOn();
                if (scanner != null)
                {
                    try
                    {
                        readtimeout.Enabled = true;

                        scanner.TemplateSize = TEMPLATE_SIZE;
                        scanner.DetectCore = false;

                        // Any status other than OK ends this read quietly; the next tick tries
                        // again.
                        if (scanner.ClearCaptureImageBuffer() != UFS_STATUS.OK) return;

                        if (scanner.CaptureSingleImage() != UFS_STATUS.OK) return;
                        if (scanner.Extract(templateBuffer, out templateLength, out qualidade) != UFS_STATUS.OK) return;

                        Log.Debug("Finger readed, Qualidade:" + qualidade);
                        if (inRegistration)
                        {
                            Registo(templateBuffer, qualidade);
                        }
                        else
                        {
                            // An ID above 0 counts as a match.
                            var matching = matcher.Identify(userFingerprint.Values.ToArray(), templateBuffer, TEMPLATE_SIZE);
                            if (matching.utilizadorID > 0 && NewUser != null) NewUser(matching.utilizadorID);

                        }

                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "ReadFinger");
                    }
                }
            }
        }

        #region Registo

        private bool inRegistration = false;
        private byte[] FingerPrint = new byte[1536];
        /// <summary>
        /// Index of the next template slot, 0 to 3; also the count reported through FingerReaded.
        /// </summary>
        private int templetNumber = 0;
        /// <summary>
        /// Quality below 60 reports code 1. Slot 1 must match slot 0 (code 2 if not), slot 2 must
        /// not match slot 1 (code 3, same finger twice), slot 3 must match slot 2 (code 2).
        /// Registration ends after slot 1 when dedos is 1, otherwise after slot 3; from slot 4 on,
        /// reads are ignored. Example with dedos 1: first read fills slot 0 and reports 1, second
        /// is verified, fills slot 1, reports 2 and ends registration.
        /// </summary>
        private void Registo(byte[] templete, int qualidade)
        {
            //minimo 60
            if (qualidade < 60)
            {
                FingerReaded(qualidade, templetNumber, 1);
                return;
            }
            byte[] tempComparar = new byte[TEMPLATE_SIZE];
            switch (templetNumber)
            {
                case 0:
                    break;
                case 1:
                    Array.Copy(FingerPrint, 0, tempComparar, 0, TEMPLATE_SIZE);
                    var match = matcher.Verify(tempComparar, templete, TEMPLATE_SIZE);
                    if (!match)
                    {
                        FingerReaded(qualidade, templetNumber, 2);
                        return;
                    }
                    if (dedos == 1) inRegistration = false;
                    break;
                case 2:
                    Array.Copy(FingerPrint, TEMPLATE_SIZE, tempComparar, 0, TEMPLATE_SIZE);
                    var match1 = matcher.Verify(tempComparar, templete, TEMPLATE_SIZE);
                    if (match1)
                    {
                        FingerReaded(qualidade, templetNumber, 3);
                        return;
                    }
                    break;
                case 3:
                    Array.Copy(FingerPrint, TEMPLATE_SIZE * 2, tempComparar, 0, TEMPLATE_SIZE);
                    var match2 = matcher.Verify(tempComparar, templete, TEMPLATE_SIZE);
                    if (!match2)
                    {
                        FingerReaded(qualidade, templetNumber, 2);
                        return;
                    }
                    inRegistration = false;
                    break;
                default:
                    return;
            }
            // Stored only after every check passed, so a rejected read leaves the slot free for
            // the next try.
            Array.Copy(templete, 0, FingerPrint, templetNumber * TEMPLATE_SIZE, TEMPLATE_SIZE);
            templetNumber++;
            FingerReaded(qualidade, templetNumber, 0);
        }



        #endregion


        /// <summary>
        /// First scanner reporting a finger; null when none does, when the manager is missing, or
        /// on error.
        /// </summary>
        private UFScanner IsFingerOn()
        {
            try
            {
                if (scannerManager == null) return null;

                for (int i = 0; i < scannerManager.Scanners.Count; i++)
                {
                    if (scannerManager.Scanners[i] != null && scannerManager.Scanners[i].IsFingerOn) return scannerManager.Scanners[i];
                }
                return null;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "IsFingerOn");
                return null;
            }
        }

        #region IHardware

        public long ID { get; set; }

        public int Tipo
        {
            get
            {
                return 2003;
            }
        }

        public string CodigoAtivacao { get; set; }

        /// <summary>
        /// When already started it only reopens after a Stop; otherwise the matcher is created and
        /// Open runs only if scanner initialization returns OK, so a failed init leaves isStarted
        /// false for a later retry.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                Execute.Try(() =>
                {
                    if (isStarted)
                    {
                        if (stop) Open();
                        return;
                    }

                    if (scannerManager.Init() == UFS_STATUS.OK)
                    {
                        matcher = new Matcher();
                        matcher.InitMatcher();
                        isStarted = true;
                        System.Threading.Thread.Sleep(1);
                        Open();

                    }
                }, null);
            }
        }

        /// <summary>
        /// isStarted stays true, so a later Start takes the reopen path; exceptions are swallowed.
        /// </summary>
        public void Stop()
        {
            try
            {
                Close();
                if (pooling != null) pooling.Stop();
                if (readtimeout != null) readtimeout.Stop();
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Runs the delegate synchronously and returns null, so EndInvoke has nothing to wait on;
        /// InvokeRequired is false, so callers invoke directly.
        /// </summary>
        public IAsyncResult BeginInvoke(Delegate method, object[] args)
        {
            this.Invoke(method, args);
            return null;
        }

        public object EndInvoke(IAsyncResult result)
        {
            return null;
        }

        public object Invoke(Delegate method, object[] args)
        {
            method.DynamicInvoke(args);
            return null;
        }

        public bool InvokeRequired
        {
            get { return false; }
        }
    }
}
