using Microsoft.AspNetCore.Mvc;

namespace EaInfoportT3.StartupExtensions
{
    /// <summary>
    /// Settings for the Calvovia.EntArch.Canvas component.
    /// </summary>
    public interface ICalvoviaEntArchCanvasSettings
    {
        public string Mode { get; set; }
    }
}
