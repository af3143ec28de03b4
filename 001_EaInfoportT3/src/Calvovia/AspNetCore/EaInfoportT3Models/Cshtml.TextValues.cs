using System.Collections.Generic;

namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds TextValues values in .cshtml classes
	/// </summary>
	public class CshtmlTextValue
	{
		/// <summary>
		/// The <see cref="CshtmlInformations"/>
		/// </summary>
		public CshtmlInformations Informations { get; set; } = new CshtmlInformations();

		/// <summary>
		/// The value
		/// </summary>
		public object Value { get; set; }
	}

	/// <summary>
	/// Holds TextEdit values in .cshtml classes
	/// </summary>
	public class CshtmlTextEdit
	{
		/// <summary>
		/// Lists of text edit values and the text that is visible to users.
		/// Used for displaying enum lists.
		/// </summary>
		public IDictionary<string, IDictionary<string, string>> Lists { get; set; } = new Dictionary<string, IDictionary<string, string>>();

		/// <summary>
		/// TextEdit Label name
		/// </summary>
		public string Name { get; set; } = "";

		/// <summary>
		/// The <see cref="CshtmlInformations"/>
		/// </summary>
		public CshtmlInformations Informations { get; set; } = new CshtmlInformations();

		/// <summary>
		/// The value
		/// </summary>
		public object Value { get; set; }
	}

	/// <summary>
	/// Holds TextEditor values in .cshtml classes
	/// </summary>
	public class CshtmlTextEditor
	{
		/// <summary>
		/// JS selector name for text editor function !Default: textarea
		/// </summary>
		public string Selector { get; set; } = "textarea";
	}
}
