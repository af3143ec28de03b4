namespace Calvovia.AspNetCore.Search
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A search result row for a problem (issue) reported on an element.
	/// </summary>
	public class SearchProblem
	{
		public static IDictionary<string, object> Create(string ProblemType, string Problem, string Status, string Priority,
			string ResolvedBy, DateTime? DateResolved, string Guid, string Name)
		{
			return new Dictionary<string, object>()
			{
				{ "ProblemType", ProblemType },
				{ "Problem", Problem },
				{ "Status", Status },
				{ "Priority", Priority },
				{ "ResolvedBy", ResolvedBy },
				{ "DateResolved", DateResolved },
				{ "GUID", Guid },
				{ "Name", Name },
			};
		}
	}
}
