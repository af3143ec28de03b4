/*
 * ShowRequestId is true only when RequestId is non-null and non-empty.
 */
namespace EaInfoportT3.Models;

public class ErrorViewModel
{
    public string RequestId { get; set; }

    public bool ShowRequestId => !string.IsNullOrEmpty(RequestId);
}
