/*
 * Builds search result rows as dictionaries keyed by field name, with one entry per element field.
 * The longer overload calls the shorter one and then adds package name, status and parent package
 * id, so both share the same base keys.
 */
namespace Calvovia.AspNetCore.Search
{
	using System;
	using System.Collections.Generic;

	using EaInfoportT3.Extensions;

	public class SearchItem
	{
		public static IDictionary<string, object> Create( Type EaObjectType, string Name, string Type, string Stereotype, string Notes,
			string Guid, string Author, DateTime? Created, DateTime? Modified, string Version )
		{
			var dic = new Dictionary<string, object>()
			{
				{ "EaObjectType", EaObjectType },
				{ "Name", Name },
                { "Type", Type },
                { "Stereotype", Stereotype },
				{ "Notes", (Notes ?? "").EaStringToHtmlString() },
				{ "GUID", Guid },
				{ "Author", Author },
				{ "Created", Created },
				{ "Modified", Modified },
				{ "Version", Version },
			};

			return dic;
		}

		/// <summary>
		/// A row with the name of the package that holds it, its status and that package's id.
		/// </summary>
		public static IDictionary<string, object> Create( Type EaObjectType, string Name, string Type, string Stereotype, string Notes,
			string Guid, string Author, DateTime? Created, DateTime? Modified, string Version, string Package, string Status, int ParentPackageId )
		{
			// Each call builds a new dictionary, and none of the three added keys are among the
			// base keys, so these Add calls cannot hit a duplicate key.
			var dic = Create(EaObjectType, Name, Type, Stereotype, Notes, Guid, Author, Created, Modified, Version);
			dic.Add("Package", Package);
			dic.Add("Status", Status);
			dic.Add("ParentPackageId", ParentPackageId);
			return dic;
		}
	}
}
