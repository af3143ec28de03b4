namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds table header item values in .cshtml classes
	/// </summary>
	public class CshtmlHeaderItemData
	{
		/// <summary>
		/// The <see cref="CshtmlTableSetup"/>
		/// </summary>
		public CshtmlTableSetup CshtmlTableSetup { get; set; }

		/// <summary>
		/// Is it possible to sort by this table header
		/// </summary>
		public bool Sorting { get; set; } = true;

		/// <summary>
		/// Is it possible to search by this table header
		/// </summary>
		public bool Searching { get; set; } = true;

		/// <summary>
		/// Unique name that is posted by filtering
		/// </summary>
		public string UniqueName { get; set; }

		/// <summary>
		/// Visible name of the table header item
		/// </summary>
		public string VisualName { get; set; }
	}
}
