// Stand-in for Telerik Reporting (not served): reads a report definition (.trdx XML) — the report's
// name, its parameters (Name, Text, Type, Visible, Value) and its items, sub-reports with their
// UriReportSource. Elements are matched by local name, whatever the schema namespace.
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Telerik.Reporting.XmlSerialization
{
    /// <summary>
    /// Loads the XML into an XDocument and requires a root named Report. It then builds a Report
    /// from the root's Name, its ReportParameters children and, recursively, every element under an
    /// Items child. A parameter's Value comes from its attribute, or else from the first child of a
    /// Value element. Telerik creates typed items, but here every item other than SubReport becomes
    /// a plain ReportItemBase.
    /// </summary>
    public class ReportXmlSerializer
    {
        public object Deserialize(Stream stream)
        {
            using (var reader = XmlReader.Create(stream, new XmlReaderSettings { IgnoreWhitespace = true, DtdProcessing = DtdProcessing.Ignore }))
                return Deserialize(reader);
        }

        public object Deserialize(XmlReader reader)
        {
            var root = XDocument.Load(reader).Root;
            if (root == null || root.Name.LocalName != "Report")
                throw new XmlException("Not a report definition: the root element must be <Report>.");

            var report = new Report { Name = Attr(root, "Name") };
            var parameters = Child(root, "ReportParameters");
            if (parameters != null)
            {
                foreach (var p in parameters.Elements().Where(e => e.Name.LocalName == "ReportParameter"))
                {
                    report.ReportParameters.Add(new ReportParameter
                    {
                        Name = Attr(p, "Name"),
                        Text = Attr(p, "Text"),
                        Type = Attr(p, "Type") ?? "String",
                        Visible = string.Equals(Attr(p, "Visible"), "True", StringComparison.OrdinalIgnoreCase),
                        Value = Attr(p, "Value") ?? ValueOf(Child(p, "Value")),
                    });
                }
            }
            ReadItems(root, report);
            return report;
        }

        private static void ReadItems(XElement element, ReportItemBase owner)
        {
            foreach (var items in element.Elements().Where(e => e.Name.LocalName == "Items"))
            {
                foreach (var e in items.Elements())
                {
                    ReportItemBase item;
                    if (e.Name.LocalName == "SubReport")
                    {
                        var uri = Child(Child(e, "ReportSource"), "UriReportSource");
                        item = new SubReport { ReportSource = uri == null ? null : new UriReportSource { Uri = Attr(uri, "Uri") } };
                    }
                    else
                    {
                        item = new ReportItemBase();
                    }
                    item.Name = Attr(e, "Name");
                    owner.Items.Add(item);
                    ReadItems(e, item);
                }
            }
        }

        /// <summary>A parameter's value: the text of its first child (&lt;String&gt;…), or its own text.</summary>
        private static string ValueOf(XElement value)
        {
            if (value == null)
                return null;
            var inner = value.Elements().FirstOrDefault();
            return (inner ?? value).Value.Trim();
        }

        private static XElement Child(XElement e, string localName)
        {
            return e?.Elements().FirstOrDefault(c => c.Name.LocalName == localName);
        }

        private static string Attr(XElement e, string name)
        {
            return e.Attributes().FirstOrDefault(a => a.Name.LocalName == name)?.Value;
        }
    }
}
