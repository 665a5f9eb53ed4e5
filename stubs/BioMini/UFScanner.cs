// Stand-in for the Suprema BioMini fingerprint scanner SDK's C# wrapper (UFScannerManager, UFScanner, UFS_STATUS).
// Not the vendor's code: only the members QuabeLor's BioMini driver calls. The scanners are virtual sensors
// (VirtualSensor) fed from a queue of (template, quality) that a test fills: a finger put on the sensor is
// captured by CaptureSingleImage and its template handed out by Extract.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;

namespace BioMini
{
    public enum UFS_STATUS
    {
        OK = 0,
        ERROR = -1,
        NOT_INITIALIZED = -2,
        NO_FINGER = -3,
        CAPTURE_ABORTED = -4,
        NO_IMAGE = -5,
    }

    /// <summary>A sensor plugged in: the fingers put on it wait in a queue until captured.</summary>
    public class VirtualSensor
    {
        private static readonly List<VirtualSensor> attached = new List<VirtualSensor>();

        public static VirtualSensor Attach()
        {
            var s = new VirtualSensor();
            lock (attached) attached.Add(s);
            return s;
        }

        public static void DetachAll()
        {
            lock (attached) attached.Clear();
        }

        internal static List<VirtualSensor> Attached
        {
            get { lock (attached) return new List<VirtualSensor>(attached); }
        }

        internal readonly BlockingCollection<Tuple<byte[], int>> Fingers = new BlockingCollection<Tuple<byte[], int>>();

        /// <summary>Puts a finger on the sensor: the template its capture gives and the image quality (0-100).</summary>
        public void PutFinger(byte[] template, int quality)
        {
            Fingers.Add(Tuple.Create(template, quality));
        }
    }

    public class UFScannerManager
    {
        private readonly ISynchronizeInvoke owner;

        public UFScannerManager(ISynchronizeInvoke owner)
        {
            this.owner = owner;
        }

        public List<UFScanner> Scanners { get; } = new List<UFScanner>();

        /// <summary>Lists the sensors plugged in now.</summary>
        public UFS_STATUS Init()
        {
            Scanners.Clear();
            foreach (var s in VirtualSensor.Attached) Scanners.Add(new UFScanner(s));
            return UFS_STATUS.OK;
        }
    }

    public class UFScanner
    {
        private readonly VirtualSensor sensor;
        private Tuple<byte[], int> captured;
        private CancellationTokenSource capturing;

        internal UFScanner(VirtualSensor sensor)
        {
            this.sensor = sensor;
            TemplateSize = 1024;
            Timeout = 5000;
        }

        public bool IsSensorOn { get { return true; } }
        public bool IsFingerOn { get { return sensor.Fingers.Count > 0; } }
        public int TemplateSize { get; set; }
        public bool DetectCore { get; set; }
        public int Timeout { get; set; }

        public UFS_STATUS ClearCaptureImageBuffer()
        {
            captured = null;
            return UFS_STATUS.OK;
        }

        /// <summary>Waits (up to Timeout, or until AbortCapturing) for a finger and captures it.</summary>
        public UFS_STATUS CaptureSingleImage()
        {
            var cts = new CancellationTokenSource();
            capturing = cts;
            try
            {
                Tuple<byte[], int> finger;
                if (!sensor.Fingers.TryTake(out finger, Timeout, cts.Token)) return UFS_STATUS.NO_FINGER;
                captured = finger;
                return UFS_STATUS.OK;
            }
            catch (OperationCanceledException)
            {
                return UFS_STATUS.CAPTURE_ABORTED;
            }
            finally
            {
                capturing = null;
            }
        }

        public UFS_STATUS AbortCapturing()
        {
            var cts = capturing;
            if (cts != null) cts.Cancel();
            return UFS_STATUS.OK;
        }

        /// <summary>The captured finger's template (TemplateSize bytes at most) and quality.</summary>
        public UFS_STATUS Extract(byte[] template, out int templateSize, out int enrollQuality)
        {
            templateSize = 0;
            enrollQuality = 0;
            var c = captured;
            if (c == null) return UFS_STATUS.NO_IMAGE;
            templateSize = Math.Min(Math.Min(c.Item1.Length, TemplateSize), template.Length);
            Array.Clear(template, 0, template.Length);
            Array.Copy(c.Item1, template, templateSize);
            enrollQuality = c.Item2;
            return UFS_STATUS.OK;
        }
    }
}
