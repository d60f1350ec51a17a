/*
 * Sends a message either straight over SMTP or as form fields posted to a web endpoint. The
 * PostPHP overloads build a URL-encoded body and hand it to PostMethod, which writes it as UTF-8
 * and returns the HTTP response, and then they log the reply text. SendMail reports failure by
 * throwing, while PostPHP catches every exception in its body and reports through its bool result
 * and error text.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Mail;
using System.Diagnostics;
using System.IO;

namespace BrineLia
{
    public static class Mailer
    {
        /// <summary>
        /// Sends one HTML message from the sender to one recipient through the given host on port
        /// 587 with SSL. The login name is the sender address up to its first '@', so "a.b@host"
        /// logs in as "a.b". Any exception, such as a malformed address or a refused login, is
        /// rethrown as a plain Exception whose message is the original one prefixed with
        /// "Mail.Send: ".
        /// </summary>
        public static void SendMail(string smtpServer, string from, string password,
            string mailto, string caption, string message, string attachFile = null)
        {
            try
            {
                MailMessage mail = new MailMessage();
                mail.From = new MailAddress(from);
                mail.To.Add(new MailAddress(mailto));
                mail.Subject = caption;
                mail.Body = message;
                mail.IsBodyHtml = true;

                SmtpClient client = new SmtpClient()
                {
                    Host = smtpServer,
                    Port = 587,
                    EnableSsl = true,
                    Credentials = new NetworkCredential(from.Split('@')[0], password),
                    DeliveryMethod = SmtpDeliveryMethod.Network
                };

                client.Send(mail);
                mail.Dispose();
            }
            catch (Exception exc)
            {
                throw new Exception("Mail.Send: " + exc.Message);
            }
        }

        /// <summary>
        /// Posts the string as a UTF-8 form body with the process's default credentials and returns
        /// the response unread and open. GetResponse throws a WebException on an error status code,
        /// so a failed post reaches the caller as an exception, not as a returned response.
        /// </summary>
        public static HttpWebResponse PostMethod(string postedData, string postUrl)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(postUrl);
            request.Method = "POST";
            request.Credentials = CredentialCache.DefaultCredentials;

            UTF8Encoding encoding = new System.Text.UTF8Encoding();
            byte[] postData = encoding.GetBytes(postedData);

            request.ContentType = "application/x-www-form-urlencoded";
            // The length is the UTF-8 byte count, not the character count: "é" is one character
            // but two bytes.
            request.ContentLength = postData.Length;

            using(Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(postData, 0, postData.Length);
                requestStream.Close();
            }
                

            return (HttpWebResponse)request.GetResponse();
        }
        public static bool PostPHP(string postUrl, string username, string email, string subj, string message, out string error)
        {
            return PostPHP(postUrl, username, email, subj, message, null, out error);
        }

        /// <summary>
        /// As above; an attachFile goes with the form as the fields attachName (its file name) and
        /// attach (its bytes in base64).
        /// </summary>
        public static bool PostPHP(string postUrl, string username, string email, string subj, string message, string attachFile, out string error)
        {
            bool result = true;
            error = "";
            try
            {
                // Escaping each value stops an '&' or '=' typed by the user from splitting the
                // body into extra fields; "a&b" is sent as "a%26b".
                string postData = string.Format("name={0}&email={1}&subj={2}&mess={3}",
                    Uri.EscapeDataString(username),
                    Uri.EscapeDataString(email),
                    Uri.EscapeDataString(subj),
                    Uri.EscapeDataString(message)
                    );
                // WebUtility has no length limit, unlike Uri.EscapeDataString.
                if (attachFile != null)
                    postData += string.Format("&attachName={0}&attach={1}",
                        WebUtility.UrlEncode(Path.GetFileName(attachFile)),
                        WebUtility.UrlEncode(Convert.ToBase64String(File.ReadAllBytes(attachFile))));
                var response = PostMethod(postData, postUrl);
                if(response != null)
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
                    string resp = sr.ReadToEnd();
                    // The reply is only traced; result stays true whatever the server says, as
                    // long as nothing threw.
                    Trace.TraceInformation("PostPHP response: " + resp);
                }
            }
            catch(Exception e)
            {
                // Reached on an unreadable attachment, a network failure or an error status from
                // GetResponse; the caller gets false and the full exception text.
                result = false;
                error = e.ToString();
                Trace.TraceError($"Send mail failed with error: {e.ToString()}");
            }
            return result;
        }
    }
}
