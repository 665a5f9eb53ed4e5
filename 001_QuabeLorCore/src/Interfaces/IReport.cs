namespace QuabeLor.Core.Interfaces
{
    public interface IReport
    {
        /// <summary>
        /// Report metadata record.
        /// </summary>
        long ID { set; get; }
        string SecurityKey { set; get; }
        string Location { set; get; }
        string Description { set; get; }
        string FileName { set; get; }
        /// <summary>The report group (ID of one of CommonServices.GetNameReports).</summary>
        long refReportGroup { set; get; }
    }
}
