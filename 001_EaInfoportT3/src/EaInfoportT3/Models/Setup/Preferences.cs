namespace EaInfoportT3.Models.Setup
{
	/// <summary>
	/// Holds repository preferences.
	/// </summary>
	public class Preferences
	{
		/// <summary>
		/// Diagram zoom values are stored as whole numbers; nothing here limits their range.
		/// </summary>
		public int DiagramZoomX { get; set; }

		public int DiagramZoomY { get; set; }
	}
}
