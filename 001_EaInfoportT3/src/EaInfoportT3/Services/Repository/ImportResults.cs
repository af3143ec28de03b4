/*
 * Outcomes of a repository import. Each failure member carries a Description attribute holding a
 * readable message.
 */
using System.ComponentModel;

namespace EaInfoportT3.Services.Repository
{
	public enum ImportResults
	{
		/// <summary>
		/// As the first member, None is the enum's default value of zero.
		/// </summary>
		None,
		Success,
		
		[Description("XML file is not XMI version 1.1")]
		NotXMI11,
		[Description("Imported Guid and exported Guid are not equal")]
		GuidsAreNotEqual,      
		[Description("Creating a baseline failed")]
		BaselineFailed,
		[Description("Import failed")]
		ImportFailed,
	}
}
