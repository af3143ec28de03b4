using X.PagedList;

namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Holds Pagination values in .cshtml classes
	/// </summary>
	public class CshtmlPaginationData
	{
		/// <summary>
		/// The <see cref="CshtmlTableSetup"/>
		/// </summary>
		public CshtmlTableSetup CshtmlTableSetup { get; set; }

		/// <summary>
		/// The paginator <see cref="IPagedList"/>
		/// </summary>
		public IPagedList Pagination { get; set; }
	}
}
