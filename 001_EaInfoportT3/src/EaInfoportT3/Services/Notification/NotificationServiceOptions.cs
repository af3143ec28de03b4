namespace EaInfoportT3.Services.Notification
{
    /// <summary>
    /// What the notification runs need: whether they are on, a mail server is set and the licence
    /// has the feature, and how the mails look.
    /// </summary>
    public class NotificationServiceOptions
    {
        public bool NotificationActive { get; set; }
        public bool IsConfiguredEmailServer { get; set; }
        public bool HasNotificationLicence { get; set; }
        public bool DiagramThumbnail { get; set; }
        /// <summary>
        /// The portal address the links in the mails start with; empty takes the server's own.
        /// </summary>
        public string RedirectAddress { get; set; }
    }
}
