/*
 * COM declarations for a print job: a job that can be cancelled or queried, a stream that reads,
 * writes and closes byte buffers, and the status record.
 */
using System;
using System.Runtime.InteropServices;

namespace QuabeLor.Core.Hardware.Printers {
    /// <summary>
    /// With ComImport and an IUnknown layout, methods bind by vtable order, so their order here
    /// must not change.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("5ab89b06-8194-425f-ab3b-d7a96e350161")]
    internal interface IXpsPrintJob
    {
        void Cancel();
        void GetJobStatus(out XPS_JOB_STATUS jobStatus);
    }
    
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0C733A30-2A1C-11CE-ADE5-00AA0044773D")]
    internal interface IXpsPrintJobStream
    {
        /// <summary>
        /// SizeParamIndex=1 makes the marshaller take the array length from cb.
        /// </summary>
        void Read(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)]byte[] pv, 
            uint cb, 
            [Out] out uint pcbRead);

        void Write(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex=1)]byte[] pv, 
            uint cb, 
            [Out] out uint pcbWritten);

        void Close();
    }

    /// <summary>
    /// Filled through GetJobStatus's out parameter, so field order and sizes must match the native
    /// struct; C# structs default to sequential layout.
    /// </summary>
    internal struct XPS_JOB_STATUS
    {
        public uint                     jobId;
        public int                      currentDocument;
        public int                      currentPage;
        public int                      currentPageTotal;
        public XPS_JOB_COMPLETION       completion;
        public int                      jobStatus;
    };
    
    internal enum XPS_JOB_COMPLETION
    {   
        XPS_JOB_IN_PROGRESS    = 0,
        XPS_JOB_COMPLETED      = 1, 
        XPS_JOB_CANCELLED      = 2,
        XPS_JOB_FAILED         = 3
    };

} // namespace
