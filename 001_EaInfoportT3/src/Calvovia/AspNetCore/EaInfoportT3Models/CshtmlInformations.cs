namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds informations values in .cshtml classes
	/// </summary>
	public class CshtmlInformations
	{
		/// <summary>
		/// The <see cref="CshtmlType"/>
		/// </summary>
		public CshtmlType CshtmlType { get; set; }

		/// <summary>
		/// Label in the text edit (CshtmlTextEdit)
		/// </summary>
		public string TranslateLabel { get; set; } = "";

		/// <summary>
		/// Is Informations value editable (CshtmlTextEdit)
		/// </summary>
		public bool IsEditable { get; set; }
	}

	/// <summary>
	/// Holds informations href values in .cshtml classes
	/// </summary>
	public class CshtmlInformationHref
	{
		/// <summary>
		/// Label in the text edit (CshtmlTextEdit)
		/// </summary>
		public string Label { get; set; } = "";

		/// <summary>
		/// Action name
		/// </summary>
		public string Action { get; set; } = "";

		/// <summary>
		/// Controller name
		/// </summary>
		public string Controller { get; set; } = "";

		/// <summary>
		/// Query parameters
		/// </summary>
		public object Parameters = new { };
	}
}
