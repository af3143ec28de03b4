namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Used in calvovia .cshtml pages to define location of .cshtml files
	/// </summary>
	public class GlobalCshtmlPages
	{
		/// <summary>
		/// These are relative view paths, so they resolve only from views one folder below the
		/// Views root.
		/// </summary>
		public static string TableHeaderItem => "../Calvovia/TableHeaderItem";
		public static string TablePagination => "../Calvovia/TablePagination";
		public static string TableForm => "../Calvovia/TableForm";
		public static string Messages => "../Calvovia/Messages";
		public static string TextEditor => "../Calvovia/TextEditor";
		public static string TextValue => "../Calvovia/TextValue";
		public static string TextEdit => "../Calvovia/TextEdit";
	}

	/// <summary>
	/// Used in calvovia .cshtml pages to define policies
	/// </summary>
	public class GlobalPermissions
	{
		/// <summary>
		/// This must match the policy name used in Authorize attributes, such as the one on
		/// UserPreferences_Get.
		/// </summary>
		public static string Tree => "RequireRepositoryTreeRole";
	}

	/// <summary>
	/// Used in calvovia .cshtml pages to define used controllers
	/// </summary>
	public class GlobalControllers
	{
		/// <summary>
		/// These are controller names without the Controller suffix, as routing expects.
		/// </summary>
		public static string SearchController => "Search";
		public static string RepositoryController => "Repository";
		public static string ModelController => "Model";
	}
}
