using MailKit.Net.Smtp;
using Microsoft.Extensions.Options;
using MimeKit;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    /// <summary>
    /// Sends mails through the SMTP server of the settings, with MailKit.
    /// </summary>
    public class EmailSender : IEmailSender
    {
        private readonly EmailSenderOptions _options;

        public EmailSender(IOptions<EmailSenderOptions> options)
        {
            _options = options.Value;
        }

        public async Task SendEmailAsync(string email, string subject, BodyBuilder message)
        {
            var mail = new MimeMessage();
            mail.From.Add(new MailboxAddress(_options.Sender_Name, _options.Sender_EMail));
            mail.To.Add(MailboxAddress.Parse(email));
            mail.Subject = subject;
            mail.Body = message.ToMessageBody();

            using var client = new SmtpClient();
            await client.ConnectAsync(_options.Host_Address, _options.Host_Port, _options.Host_SecureSocketOptions);
            // No user name means a server that takes mail without signing in.
            if (!string.IsNullOrEmpty(_options.Host_Username))
                await client.AuthenticateAsync(_options.Host_Username, _options.Host_Password);
            await client.SendAsync(mail);
            await client.DisconnectAsync(true);
        }
    }
}
