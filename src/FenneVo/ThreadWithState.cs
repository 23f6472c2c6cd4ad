/*
 * Builds an email with one file attached, sends it over SMTP on whichever thread runs ThreadProc,
 * and reports the outcome through the callback. The constructor stores the recipient, attachment
 * path and callback, and ThreadProc reads them later. The callback receives either the exception
 * message or a fixed success text.
 */
using System;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows;
using System.IO;
using System.Net.Mime;

namespace FenneVo
{
    /// <summary>
    /// Provide same data after using the creation of a new thread
    /// Make for delegate setLabelTextCallback 
    /// or for SendMailWhithAttachament.
    /// Carries the recipient, attachment path and callback to a worker thread, since a thread
    /// start method takes no arguments.
    /// </summary>
    class ThreadWithState
    {
        // fields
        string file;
        string toAddressStr;
        ThreadCallback callback;
        /// <summary>
        /// Shared by all instances and also used as the SMTP login user name.
        /// </summary>
        static string fromAddressStr = "sender@mail.example";
        // constructor
        public ThreadWithState(string to, string fileAttach,
              ThreadCallback callbackDelegate)
        {
            file = fileAttach;
            toAddressStr = to;
            callback = callbackDelegate;
        }

        // method
        public void ThreadProc()
        {
            // Declared outside the try so the catch block can dispose it if it was created before
            // the failure.
            MailMessage message = null;
            try
            {
                // Create the base representation of the specified email 
                MailAddress fromAddress = new MailAddress(fromAddressStr, "EZSlide");
                // The recipient address doubles as its own display name.
                MailAddress toAddress = new MailAddress(toAddressStr, toAddressStr);

                const string body = "Find EZSlide file in attachment";
                const string subject = "EZSlide file converter";

                // The password comes from application settings, and Timeout is in milliseconds, so
                // 200000 is 200 seconds.
                var smtp = new SmtpClient
                {
                    Host = "smtp.gmail.com",
                    Port = 25,
                    EnableSsl = true,
                    DeliveryMethod = SmtpDeliveryMethod.Network,
                    Credentials = new NetworkCredential(fromAddress.Address,
                    global::FenneVo.Properties.Settings.Default.smtpPassword),
                    Timeout = 200000
                };
                message = new MailMessage(fromAddress, toAddress)
                {
                    Subject = subject,
                    IsBodyHtml = true,
                    Body = body,

                };
                // A missing or unreadable file throws here, and that message reaches the callback.
                Attachment data = new Attachment(@file,
                                 MediaTypeNames.Application.Octet);
                ContentDisposition disposition = data.ContentDisposition;

                // Copies the file's timestamps into the attachment's Content-Disposition header.
                disposition.CreationDate = System.IO.File.GetCreationTime(@file);
                disposition.ModificationDate = System.IO.File.GetLastWriteTime(@file);
                disposition.ReadDate = System.IO.File.GetLastAccessTime(@file);
                message.Attachments.Add(data);
                // The using block disposes the client after Send, whether it returns or throws.
                using (smtp)
                    smtp.Send(message);
            }
            catch (Exception e)
            {
                if (callback != null)
                    callback(e.Message);
                if (message != null)
                    message.Dispose();
                // Returning here keeps the success message and second Dispose from running.
                return;
            }

            message.Dispose();
            if (callback != null)
                callback("Succsess ...");
        }

    }
}
