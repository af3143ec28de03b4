namespace EaInfoportT3.StartupExtensions
{
    /// <summary>
    /// Settings of <c>Calvovia:EntArch:Canvas</c> bound from configuration.
    /// </summary>
    public class CalvoviaEntArchCanvasSettings : ICalvoviaEntArchCanvasSettings
    {
        /// <summary>
        /// Stays "Disabled" when configuration gives no Mode.
        /// </summary>
        public string? Mode { get; set; } = "Disabled";
    }
}
