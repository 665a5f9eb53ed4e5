/*
 * Maps license-plate XML in the std-cgi ver20 namespace onto objects. Plates is the root holding a
 * list of Plate elements, and Plate.FromXml deserializes a whole Plates document and returns its
 * list. Every field stays the string that was sent, and CaptureTime parses CaptureTimeStr again on
 * each read using a fixed invariant-culture pattern.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuabeLor.Core.Hardware
{
    [XmlRoot(ElementName = "Plate", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
    public class Plate
    {
        [XmlElement(ElementName = "captureTime", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String CaptureTimeStr { get; set; }

        [XmlIgnore]
        public DateTime CaptureTime
        {
            // The pattern needs 19 characters: eight date digits, a literal T, six time digits and
            // four fraction digits; a null or differently shaped string throws here instead of
            // returning a default.
            get { return DateTime.ParseExact(CaptureTimeStr, "yyyyMMddTHHmmssffff", CultureInfo.InvariantCulture); }
            set { }
        }

        [XmlElement(ElementName = "plateNumber", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String PlateNumber { get; set; }

        [XmlElement(ElementName = "picName", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String PicName { get; set; }

        [XmlElement(ElementName = "country", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String Country { get; set; }

        [XmlElement(ElementName = "laneNo", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String LaneNo { get; set; }

        [XmlElement(ElementName = "direction", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String Direction { get; set; }

        [XmlElement(ElementName = "matchingResult", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public String MatchingResult { get; set; }

        public static List<Plate> FromXml(string xml)
        {
            try
            {
                using (TextReader reader = new StringReader(xml))
                {
                    try
                    {
                        // The serializer is built for Plates, not Plate, so the input must have
                        // Plates as its root element; a document whose root is a single Plate
                        // fails.
                        var serializer = new XmlSerializer(typeof(Plates));
                        var res = (Plates)serializer.Deserialize(reader);

                        return res.Plate;
                    }
                    catch (Exception) { }

                }
            }
            catch (Exception) { }

            // Any read or parse failure in either try ends here, so callers get null instead of an
            // exception and must check for it.
            return null;
        }
    }

    [XmlRoot(ElementName = "Plates", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
    public class Plates
    {
        [XmlElement(ElementName = "Plate", Namespace = "http://www.std-cgi.com/ver20/XMLSchema")]
        public List<Plate> Plate { get; set; }
        [XmlAttribute(AttributeName = "version")]
        public String Version { get; set; }
        [XmlAttribute(AttributeName = "xmlns")]
        public String Xmlns { get; set; }
    }
}
