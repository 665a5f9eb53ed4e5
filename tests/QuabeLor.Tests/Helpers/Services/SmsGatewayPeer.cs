/*
 * Runs one HttpPeer whose handler returns a canned SOAP success reply chosen from the request. It
 * first checks the path for the first two services. Any other request is told apart by its body:
 * one containing AuthenticateUser gets the login reply, and everything else gets the send reply.
 * Field lets tests read a value out of a recorded envelope without dealing with namespaces.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace QuabeLor.Tests.Helpers.Services
{
    /// <summary>
    /// Test stand-in for the three SMS operators' SOAP services on one local HTTP peer: NOS SMS Pro
    /// (rpc/encoded, path .../smsproservices.asmx?WSDL), Altice SMS Express (path /altice) and Usendit (path /usendit).
    /// Each answers success and the request envelopes stay in Http.Requests.
    /// </summary>
    public sealed class SmsGatewayPeer : IDisposable
    {
        public readonly HttpPeer Http;

        public SmsGatewayPeer()
        {
            Http = new HttpPeer(Answer);
        }

        /// <summary>
        /// Parses the envelope and returns the text of the first element with that local name, in
        /// any namespace. It throws InvalidOperationException when no element matches.
        /// </summary>
        public static string Field(string envelope, string localName) =>
            XDocument.Parse(envelope).Descendants().First(e => e.Name.LocalName == localName).Value;

        /// <summary>
        /// The envelope declares the xsi and xsd prefixes so that the rpc/encoded reply's xsi:type
        /// attribute resolves.
        /// </summary>
        static HttpPeer.Response Soap(string body) => new HttpPeer.Response
        {
            ContentType = "text/xml; charset=utf-8",
            Body = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                   "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" +
                   body + "</soap:Body></soap:Envelope>",
        };

        /// <summary>
        /// The checks run in this order, so a request matching neither path falls through to a body
        /// test. Any body without AuthenticateUser gets the send reply.
        /// </summary>
        static HttpPeer.Response Answer(HttpPeer.Request req)
        {
            if (req.Path.Contains("smsproservices.asmx"))
                return Soap("<q1:SendSMSSelIdResponse xmlns:q1=\"http://smspro.optimus.pt/smspro/\" soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">" +
                            "<SendSMSSelIdResult xsi:type=\"xsd:int\">0</SendSMSSelIdResult></q1:SendSMSSelIdResponse>");
            if (req.Path == "/altice")
                return Soap("<ns:sendSmsSubmissionResponse xmlns:ns=\"http://webservices.smsexpress.altice-empresas.pt/\">" +
                            "<return><status>0</status><message>submitted</message></return></ns:sendSmsSubmissionResponse>");
            if (req.Body.Contains("AuthenticateUser"))
                return Soap("<AuthenticateUserResponse xmlns=\"http://api.usendit.pt/v2/\"><AuthenticateUserResult><Status>SUCCESS" +
                            "</Status></AuthenticateUserResult></AuthenticateUserResponse>");
            return Soap("<SendMessagesResponse xmlns=\"http://api.usendit.pt/v2/\"><SendMessagesResult><ScheduleStatus>SCHEDULE_OK</ScheduleStatus>" +
                        "<ScheduleMessage>scheduled</ScheduleMessage></SendMessagesResult></SendMessagesResponse>");
        }

        public void Dispose() => Http.Dispose();
    }
}
