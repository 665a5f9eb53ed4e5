// Stand-in for Telerik Reporting (not served): the report definition types the report controller,
// resolver and parser use — a report, its parameters, its items and sub-reports, and report sources.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Telerik.Reporting
{
    /// <summary>An item of a report definition; sections and sub-reports hold items of their own.</summary>
    public class ReportItemBase
    {
        public string Name { get; set; }

        public List<ReportItemBase> Items { get; } = new List<ReportItemBase>();
    }

    /// <summary>A report definition: its name, parameters and items.</summary>
    public class Report : ReportItemBase
    {
        public ReportParameterCollection ReportParameters { get; } = new ReportParameterCollection();

        public event ErrorEventHandler Error;

        /// <summary>Raises Error; true when a handler took it.</summary>
        internal bool RaiseError(Exception exception)
        {
            var handler = Error;
            if (handler == null)
                return false;
            handler(this, new ErrorEventArgs(exception));
            return true;
        }
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string Type { get; set; } = "String";
        public object Value { get; set; }
        public bool Visible { get; set; }
    }

    /// <summary>The parameters of a report; by name, a missing parameter is null.</summary>
    public class ReportParameterCollection : Collection<ReportParameter>
    {
        public ReportParameter this[string name]
        {
            get { return this.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)); }
        }
    }

    /// <summary>A report shown inside another; its source names the report.</summary>
    public class SubReport : ReportItemBase
    {
        public ReportSource ReportSource { get; set; }
    }

    public abstract class ReportSource
    {
    }

    /// <summary>A report given by its file (path or name relative to the resolver's folder).</summary>
    public class UriReportSource : ReportSource
    {
        public string Uri { get; set; }
    }

    /// <summary>A report given as an object already loaded.</summary>
    public class InstanceReportSource : ReportSource
    {
        public Report ReportDocument { get; set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public ErrorEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public delegate void ErrorEventHandler(object sender, ErrorEventArgs eventArgs);
}

namespace Telerik.Reporting.Processing
{
    /// <summary>Namespace named by the views and report files; nothing of it is used.</summary>
    public static class NamespaceDoc { }
}

namespace Telerik.Reporting.Parameters
{
    /// <summary>Namespace named by the report files; nothing of it is used.</summary>
    public static class NamespaceDoc { }
}

namespace Telerik.Reporting.Diagram
{
    /// <summary>Namespace named by the views; nothing of it is used.</summary>
    public static class NamespaceDoc { }
}

namespace Telerik.Reporting.Interfaces
{
    /// <summary>Namespace named by the views; nothing of it is used.</summary>
    public static class NamespaceDoc { }
}
