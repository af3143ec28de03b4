namespace Calvovia.Models.Publication
{
    /// <summary>
    /// Enumeracija sa mogućim vrijednostima statusa ovojnice
    /// </summary>
    public enum EnvelopeStatusEnum
    {
        /// <summary>
        /// Implicit values by position; None is zero, so an unset status reads as None.
        /// </summary>
        None, InApproval, Approved, Historized, Denied
    }
}
