/*
 * Settings for automatic logout after a number of minutes and for notifications.
 */
namespace EaInfoportT3.Models.Setup;

public class Background
{
    public int AutomaticLogoutMinutes { get; set; }
    public bool NotificationActive { get; set; }
}
