/*
 * Downloads a byte payload from ServerAddress over HTTP and prints XPS or raw bytes to a named
 * local Windows print queue. One HttpClient, created in the constructor and released by Dispose,
 * serves every download. Each print helper runs its work on a dedicated STA thread and routes
 * failures through Execute.Try. SendToPrinter parses the stream as an XPS package and writes it
 * with a print ticket. SendToPrinter2 writes the bytes unchanged into a new spooler job.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Printing;
using System.Windows.Xps.Packaging;
using QuabeLor.Core.Types;
using NLog;

namespace QuabeLor.Core.Hardware
{
    public class HardwareEventsNotification
    {
        public static void Send(string id, NotificationType type, string messaga)
        {

        }
    }

    public class DocumentInfo
    {
        public bool documentReady { get; set; }
        public int pageCount { get; set; }
    }

    public class FormatKey
    {
        public string format { get; set; }
    }

    public class ReportingRestClient : IDisposable
    {
        private HttpClient client;
        private NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
        private string ClientID = "";
        private string ReportInstance = "";
        private string docRequest = "";
        public string ServerAddress { get; set; }
                

        public ReportingRestClient(string serverAddress)
        {
            ServerAddress = serverAddress;            
            client = new HttpClient();
            client.DefaultRequestHeaders.Accept.Clear();
            // The Accept header is set once here, so every request made through this client asks
            // for application/octet-stream.
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/octet-stream"));
        }



        public byte[] GetXPS()
        {
                // Result blocks the caller until the download finishes. A failed request or
                // non-success status surfaces as an AggregateException wrapping the HTTP error.
                return client.GetByteArrayAsync(ServerAddress).Result;
                            
        }

        /// <summary>
        /// Downloads the document from the server address.
        /// </summary>
        public void PrintDocument(string printerName, int numberOfCopies, string reportName, Dictionary<string, object> paramters = null)
        {
            try
            {
                var buffer = GetXPS();

            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so callers of PrintDocument never see a
                // download failure.
                Log.ErrorException("PrintDocument", ex);
            }

        }
        private void SendToPrinter(string printerName, Stream bytes, int numberOfCopies)
        {
            var thread = new System.Threading.Thread(() =>
            {
                Core.Types.Execute.Try(() =>
                {
                    // A fresh GUID is appended to ServerAddress so each call registers a distinct
                    // key in the process-wide PackageStore. Two overlapping prints therefore never
                    // collide on the same URI.
                    var uri = new Uri(ServerAddress + Guid.NewGuid().ToString());
                    var PrintCapabilities = new PrintTicket();

                    // The copy count travels only in this ticket, which is handed to Write below.
                    PrintCapabilities.CopyCount = numberOfCopies;
                    var printServer = new LocalPrintServer();
                    PrintQueue printQueue = null;
                    Log.Debug("PrintDocument:Using Printer " + printerName);
                    printQueue = printServer.GetPrintQueue(printerName);
                    var xpsdw = PrintQueue.CreateXpsDocumentWriter(printQueue);
                   
                    var package = System.IO.Packaging.Package.Open(bytes);
                    //Store the Package in the PackageStore
                    System.IO.Packaging.PackageStore.AddPackage(uri, package);
                  
                    var doc = new XpsDocument(package);
                    Log.Debug("PrintDocument:XPS Document Parsed");
                    // The document URI must equal the PackageStore key so the XPS reader resolves
                    // its parts through the registered package.
                    doc.Uri = uri;

                    xpsdw.Write(doc.GetFixedDocumentSequence(), PrintCapabilities);
                    Log.Debug("PrintDocument:XPS Document Sended to Print");
                    System.IO.Packaging.PackageStore.RemovePackage(uri);
                    doc.Close();


                }, null);

            });
            // WPF printing and XPS objects require a single-threaded apartment. Join then makes
            // the method synchronous for its caller.
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
        }
        public void SendToPrinter2(string printerName, byte[] bytes, int numberOfCopies)
        {
            var thread = new System.Threading.Thread(() =>
            {
                Core.Types.Execute.Try(() =>
                {
                    LocalPrintServer ps = new LocalPrintServer();
                    // UsePrinter access is sufficient to add a job to the queue.
                    PrintQueue queue = new PrintQueue(ps, printerName, PrintSystemDesiredAccess.UsePrinter);
                    var job = queue.AddJob();
                    // The bytes go straight to the spooler without parsing, so the printer driver
                    // must accept their format as is.
                    job.JobStream.Write(bytes, 0, bytes.Length);
                    job.JobStream.Close();
                }, null);
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            // Unlike SendToPrinter, this thread is not joined: the method returns before the bytes
            // reach the spooler, and exceptions on the thread are only logged, not surfaced here.
            thread.Start();
        }

        public void Dispose()
        {
            // After Dispose, any further GetXPS call on this instance fails because the shared
            // client is released.
            client.Dispose();
        }
    }

    public class ReportSource
    {
        public string report { get; set; }
        public Dictionary<string, object> parameterValues { get; set; }
    }
}
