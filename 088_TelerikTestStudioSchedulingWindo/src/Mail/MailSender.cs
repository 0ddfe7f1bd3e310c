using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Net.Mail;
using System.Net;
using ArtOfTest.Common.Serialization;
using Telerik.TestStudio.Scheduling.WindowsService.Resources;
using System.IO;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Scheduling.WindowsService.Mail
{
    /// <summary>
    /// This class handle the sending of e-mails.
    /// </summary>
    public class MailSender
    {
        /// <summary>
        /// One client is reused for every send, and its completion handler is wired once in the
        /// constructor.
        /// </summary>
        private SmtpClient client;
        private MailMessage message;
        private MailBodyResultHtmlGenerator generator;

        /// <summary>
        /// The actual message that will be send.
        /// </summary>
        protected virtual MailMessage Message
        {
            get
            {
                // Created on first use, and again after each completed send, so each send starts
                // from an empty message.
                if (message == null)
                {
                    message = new MailMessage();
                }
                return message;
            }
        }

        /// <summary>
        /// Creates a new instance of the MailSender class.
        /// </summary>
        /// <param name="host">The SMTP host this sender will use.</param>
        /// <param name="port">The port to use for the SMTP connection.</param>
        /// <param name="userName">The username for authenticating with the SMTP host.</param>
        /// <param name="password">The password for authenticating with the SMTP host.</param>
        public MailSender(string host, int port, string userName, string password)
	    {
            client = new SmtpClient(host, port);
            // Without a password, no credentials are set, and the client connects with its default
            // credentials.
            if (!string.IsNullOrEmpty(password))
            {
                client.Credentials = new NetworkCredential(userName, password);
            }
            
            // Failures during the asynchronous send arrive here, not as exceptions from SendMail.
            client.SendCompleted += new SendCompletedEventHandler(client_SendCompleted);
            generator = new MailBodyResultHtmlGenerator();
            
	    }

        /// <summary>
        /// Adds one or more recepients.
        /// </summary>
        /// <param name="mails">The mailes to add.</param>
        public void AddRecipients(List<string> mails)
        {

            foreach (string mail in mails)
            {
                Message.To.Add(mail);
            }

        }

        /// <summary>
        /// Sets the sender to be used.
        /// </summary>
        /// <param name="mail">The e-mail address of the sender.</param>
        /// <param name="displayName">The display name of the sender.</param>
        public void SetSender(string mail, string displayName)
        {
            Message.From = new MailAddress(mail,displayName);
        }

        /// <summary>
        /// Sets the body of the message using the results of a test run.
        /// </summary>
        /// <param name="result">The test run results to present.</param>
        public void SetResultHTMLBody(RunResult result)
        {
            // The HTML view must be added before InjectResources, which attaches the images to the
            // first alternate view.
            Message.IsBodyHtml = true;
            SetBody(generator.GenerateHTMLResult(result));
            InjectResources();
        }

        /// <summary>
        /// Sets the body of the e-mail message to the specified value.
        /// </summary>
        /// <param name="body">The message body.</param>
        public virtual void SetBody(string body)
        {
            
            AlternateView view = AlternateView.CreateAlternateViewFromString(body, Encoding.UTF8, "text/html");
            SetAlernativeView(view);

        }

        /// <summary>
        /// Injects resourses to the alternate views of the message.
        /// Henceforth downloaded by the mail client.
        /// </summary>
        public virtual void InjectResources()
        {
            Image img = ResultResource.Pass;
            MemoryStream passStream = new MemoryStream();
            img.Save(passStream, System.Drawing.Imaging.ImageFormat.Png);

            byte[] passContent = new byte[passStream.Length];
            // Rewind so the stream can be read from the start.
            passStream.Position = 0;
            passStream.Read(passContent, 0, (int)passStream.Length);
            // LinkedResource reads from the current position, so the stream is rewound again after
            // the read, or the image would be empty.
            passStream.Position = 0;

            LinkedResource passResource = new LinkedResource(passStream);
            // The HTML body refers to the image by this content id, so both must stay in step.
            passResource.ContentId = @"resources/Pass.png";

            // Index 0 is the view added by SetBody, so a body must already be set.
            message.AlternateViews[0].LinkedResources.Add(passResource);

            img = ResultResource.Fail;
            MemoryStream failStream = new MemoryStream();
            img.Save(failStream, System.Drawing.Imaging.ImageFormat.Png);

            byte[] failContent = new byte[failStream.Length];
            failStream.Position = 0;
            failStream.Read(failContent, 0, (int)failStream.Length);
            failStream.Position = 0;

            LinkedResource failResource = new LinkedResource(failStream);
            failResource.ContentId = @"resources/Fail.png";

            message.AlternateViews[0].LinkedResources.Add(failResource);
        }

        /// <summary>
        /// Adds the provided alternative view to the messages alternative view collection.
        /// </summary>
        /// <param name="view">The AlternateView to be added to the message.</param>
        public virtual void SetAlernativeView(AlternateView view)
        {
            Message.AlternateViews.Add(view);
        }

        /// <summary>
        /// Attaches the run result as a file attachment to the e-mail message.
        /// </summary>
        /// <param name="runResult">The run result to attach.</param>
        public virtual void SetRunResultAttachment(RunResult runResult)
        {
            string xml = new ArtOfTest.Common.Design.SerializerService().SerializeToJSON(runResult);

            byte[] buffer = Encoding.UTF8.GetBytes(xml);
            MemoryStream stream = new MemoryStream(buffer);

            // The whole run result travels as UTF-8 JSON (the .aiiresult format) in a file named after the run.
            Attachment attachment = new Attachment(stream, runResult.Name + ".aiiresult");
            Message.Attachments.Add(attachment);
        }

        /// <summary>
        /// Sets the subject of the e-mail message.
        /// </summary>
        /// <param name="subject">The subject to set.</param>
        public void SetSubject(string subject)
        {
            Message.Subject = subject;
        }

        /// <summary>
        /// Sets the subject of the e-mail message by using a template and a test run.
        /// </summary>
        /// <param name="subject">The template for the subject.</param>
        /// <param name="result">The results for the test run.</param>
        public void SetSubject(string subject, RunResult result)
        {
            // An empty machine name means no machine suffix is appended.
            SetSubject(subject,result, string.Empty);
        }

        /// <summary>
        /// Sets the subject of the e-mail message by using a template and a test run.
        /// </summary>
        /// <param name="subject">The template for the subject.</param>
        /// <param name="result">The results for the test run.</param>
        /// <param name="machineName">The name of the machine generating the result.</param>
        public void SetSubject(string subject, RunResult result, string machineName)
        {
            StringBuilder subjectBuilder = new StringBuilder(subject);
            // Placeholders are replaced in this order, so a run name that contains a later
            // placeholder such as $Summary is replaced too.
            subjectBuilder.Replace("$Name", result.Name);

            StringBuilder summaryBuilder = new StringBuilder();
            summaryBuilder.Append("(");
            summaryBuilder.Append(result.PassedCount);
            summaryBuilder.Append("/");
            summaryBuilder.Append(result.TestResults.Count);
            // For example, 3 of 4 tests passing gives "(3/4 Passed)".
            summaryBuilder.Append(" Passed)");

            subjectBuilder.Replace("$Summary", summaryBuilder.ToString());
            // The overall outcome comes from PassedResult, not from comparing the counts.
            if (result.PassedResult)
            {
                subjectBuilder.Replace("$Result", "Passed");
            }
            else
            {
                subjectBuilder.Replace("$Result", "Failed");
            }
            // Formatted with the service's current culture.
            subjectBuilder.Replace("$EndTime", result.EndTime.ToString());
            // The machine name is always appended at the end and is not a placeholder. For
            // example, "$Name $Result" for run "Smoke" on machine "M1" gives "Smoke Failed
            // Machine: M1".
            if (string.IsNullOrEmpty(machineName) == false)
            {
                subjectBuilder.Append(string.Format(" Machine: {0}", machineName)); 
            }

            SetSubject(subjectBuilder.ToString());
        }

        /// <summary>
        /// Sends the mail to the recipients.
        /// </summary>
        public virtual void SendMail()
        {
            try
            {

                // The subject is passed as the user token. Only synchronous errors, such as a
                // missing sender or recipient, are caught below.
                this.client.SendAsync(Message, this.Message.Subject);
            }
            catch (Exception ex)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Sending mail failed: "+ex.Message, System.Diagnostics.EventLogEntryType.Error);
            }

        }

        void client_SendCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // Drops the sent message so the next use of Message builds a fresh one without the old
            // recipients, body or attachments.
            message = null;
            if (e.Error != null)
            {
                TestStudioSchedulingService.ServiceLog.WriteEntry("Smtp sending email failed: " + e.Error.Message, System.Diagnostics.EventLogEntryType.Error);
            }
        }
    }
}
