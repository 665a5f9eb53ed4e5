/*
 * Builds one mail message from the configured properties and sends it synchronously over SMTP.
 * Send splits the recipient and Bcc strings into addresses, uses a tag-stripped copy of the text
 * as the main body and adds an HTML alternate view, then attaches files and sets the notification
 * options. It then creates a new SmtpClient inside a lock and sends the message. Any exception
 * becomes an error Result, preferring its inner exception, and success returns an ok Result with
 * empty text. From serves as both sender and reply-to, so it and the server properties must be set
 * before Send.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Authentication;
using System.Text;
using System.Timers;
using QuabeLor.Core.Types;

namespace QuabeLor.Core.Net
{
    public class EmailSender
    {
        // Add missing support for TLS 1.2
        private const SslProtocols _Tls12 = SslProtocols.Tls12;
        private const SecurityProtocolType Tls12 = (SecurityProtocolType)SslProtocols.Tls12;

        #region MyRegion

        public String Smtp
        {
            set;
            get;
        }

        public String From
        {
            set;
            get;
        }

        public String User
        {
            set;
            get;
        }

        public String Pass
        {
            set;
            get;
        }

        public String Bcc
        {
            set;
            get;
        }

        public int Port
        {
            set;
            get;
        }
        public Boolean ActivarSSL
        {
            set;
            get;
        }

        public Boolean SendConfirm
        {
            set;
            get;
        }

        public Boolean SendEntregue
        {
            set;
            get;
        }

        /// <summary>
        /// Instance-level lock: it serializes client setup and sending only among calls on the same
        /// EmailSender, while the protocol setting made inside it affects the whole process.
        /// </summary>
        private object Key = new Object();

        #endregion MyRegion

        /// <summary>
        /// to must hold at least one address, or Tos[0] throws and the call returns an error Result
        /// instead of sending.
        /// </summary>
        public Result Send(
                            String to,
                            String assunto,
                            String message,
                            Boolean useHtml = false,
                            Boolean useTemplate = false,
                            params Attachment[] anexos)
        {
            try
            {
                //Definir o To:
                MailAddressCollection Tos = new MailAddressCollection();
                if (to.Contains(",") || to.Contains(";"))
                {
                    (from p in to.Split(',', ';')
                     select p).ToList().ForEach(p => Tos.Add(p));
                }
                else
                {
                    Tos.Add(to);
                }

                String AlternateBody = "";
                // Computed from the original message before the newline replacement below, so the
                // plain-text body keeps its real line breaks.
                string BodyText = HtmlRemoval.StripTagsRegexCompiled(message);
                // With a template the message goes into the HTML view unchanged; otherwise its
                // line breaks become <br> and it is wrapped in a minimal UTF-8 HTML document.
                if (useTemplate)
                {
                    AlternateBody += message;
                }
                else
                {
                    /*** \r\n -> <br> ***/
                    message = message.Replace("\r\n", "<br>");
                    // "\r\n" is replaced first, so "a\r\nb" becomes "a<br>b" rather than getting
                    // two <br> tags from the single-character replacements.
                    message = message.Replace("\n\r", "<br>");
                    message = message.Replace("\n", "<br>");
                    message = message.Replace("\r", "<br>");

                    AlternateBody += "<!DOCTYPE HTML PUBLIC \"-//W3C//DTD HTML 4.0 Transitional//PT\">";
                    AlternateBody += "<HTML><HEAD><META http-equiv=Content-Type content=\"text/html; charset=utf-8\">";
                    AlternateBody += "</HEAD><BODY>" + message + "</BODY></HTML>";
                }                

                // The first parsed address becomes the constructor's To and is then removed, so
                // the loop adds only the remaining recipients; without RemoveAt the first one
                // would appear twice.
                MailMessage m = new MailMessage(From, Tos[0].Address, assunto, BodyText);
                Tos.RemoveAt(0);
                (from p in Tos
                 select p).ToList().ForEach(p => m.To.Add(p));

                // This flag applies only to the tag-stripped Body; the alternate view is always
                // labelled text/html.
                m.IsBodyHtml = useHtml;
                m.ReplyTo = new MailAddress(From);

                //Definir o Bcc
                if (!String.IsNullOrEmpty(Bcc))
                {
                    // Bcc is split the same way, but each piece is wrapped in a new MailAddress,
                    // which throws on an empty or malformed piece.
                    if (Bcc.Contains(",") || Bcc.Contains(";"))
                    {
                        (from p in Bcc.Split(',', ';')
                         select p).ToList().ForEach(p => m.Bcc.Add(new MailAddress(p)));
                    }
                    else
                    {
                        m.Bcc.Add(new MailAddress(Bcc));
                    }
                }

                AlternateView av = AlternateView.CreateAlternateViewFromString(AlternateBody, Encoding.UTF8, "text/html");
                m.AlternateViews.Add(av);

                if (anexos != null)
                {
                    foreach (Attachment a in anexos)
                    {                        
                        m.Attachments.Add(a);
                    }
                }

                //ENVIAS AS CONFIRMAÇÕES 

                if (SendConfirm)
                    m.Headers.Add("Disposition-Notification-To", From); 		
		
                // Asks the server for delivery status notifications on success, failure and delay.
                if (SendEntregue)
                    m.DeliveryNotificationOptions = DeliveryNotificationOptions.OnSuccess | DeliveryNotificationOptions.OnFailure | DeliveryNotificationOptions.Delay; 		

                lock (Key)
                {

                    // ServicePointManager.SecurityProtocol is process-wide, so this setting
                    // affects every later connection in the process, not just this send.
                    if (ActivarSSL)
                        // Add missing support for TLS 1.2
                        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                    
                    // A fresh client per call; default credentials are turned off so that the User
                    // and Pass pair is what authenticates.
                    SmtpClient c = new SmtpClient(Smtp, Port);
                    c.EnableSsl = ActivarSSL;
                    c.UseDefaultCredentials = false;
                    c.Credentials = new  System.Net.NetworkCredential(User, Pass);

                    // Send blocks until done and raises failures here, which reach the catch;
                    // SendCompleted fires only for SendAsync, so the handler attached next does
                    // not run for this call.
                    c.Send(m);
                    //MANTEN NESSA ORDEM!!!                  
                   c.SendCompleted += new SendCompletedEventHandler(cc_SendCompleted);

                }
                return Result.NewOk("");
            }
            catch (Exception e)
            {
                // Unwraps one level only; e.g. an SmtpException wrapping an IOException is
                // reported as the IOException.
                return Result.Error(e.InnerException != null ? e.InnerException : e);
            }
        }


        void cc_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {

        }
    }
}
