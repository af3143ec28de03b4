/*
 * Background settings: an automatic logout delay in minutes and an experimental notification
 * switch.
 */
namespace EaInfoportT3.Models.Setup
{
    public class Background
    {
        public int AutomaticLogoutMinutes { get; set; }
        /// <summary>
        /// EXPERIMENTAL
        /// </summary>
        public bool NotificationActive { get; set; }
    }
}
