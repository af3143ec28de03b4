/*
 * Contract for sending one email whose body is built with MimeKit's BodyBuilder.
 */
using MimeKit;
using System.Threading.Tasks;

namespace EaInfoportT3.Services.Notification
{
    public interface IEmailSender
    {
        Task SendEmailAsync(string email, string subject, BodyBuilder message);
    }
}
