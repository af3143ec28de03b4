/*
 * Holds the SMTP connection and sender settings as a plain options object whose properties all
 * have defaults, with credentials and sender identity starting empty.
 */
using MailKit;
using MailKit.Net.Smtp;
using MailKit.Security;
using Microsoft.AspNetCore.Identity.UI.Services;
using Microsoft.Extensions.Options;
using MimeKit;
using MimeKit.Text;
using System.Dynamic;

namespace EaInfoportT3.Services.Notification
{
    public class EmailSenderOptions
    {
        public string Host_Address { get; set; } = "email.active24.com";
        public int Host_Port { get; set; } = 465;
        public string Host_Username { get; set; } = "";
        public string Host_Password { get; set; } = "";
        /// <summary>
        /// Auto lets MailKit choose the socket security from the port, so the default port 465 gets
        /// implicit TLS.
        /// </summary>
        public MailKit.Security.SecureSocketOptions Host_SecureSocketOptions { get; set; } = SecureSocketOptions.Auto;
        public string Sender_EMail { get; set; } = "";
        public string Sender_Name { get; set; } = "";
    }
}
