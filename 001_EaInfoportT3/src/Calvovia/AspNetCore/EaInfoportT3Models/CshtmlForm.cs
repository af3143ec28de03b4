using System.Collections.Generic;

namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds form values in .cshtml classes
	/// </summary>
	public class CshtmlForm
	{
		/// <summary>
		/// TableName should match the name given to CshtmlTable so the posted form reaches the same
		/// stored setup.
		/// </summary>
		public string TableName { get; set; }

		/// <summary>
		/// Name of the method, for example GET or POST
		/// </summary>
		public string Method { get; set; }

		/// <summary>
		/// Input names and Values
		/// </summary>
		public Dictionary<string, string> Inputs { get; set; } = new Dictionary<string, string>();

		/// <summary>
		/// Where the Post will lead to
		/// </summary>
		public string Url { get; set; }
	}
}
