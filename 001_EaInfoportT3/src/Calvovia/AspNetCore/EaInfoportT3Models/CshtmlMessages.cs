namespace Calvovia.AspNetCore.EaInfoportT3Models
{
	/// <summary>
	/// Used by *Controllers* to create a message (error/success):
	/// - $"{NameSpace}.{ControllerName}.{ActionName}.{EnumName}";
	/// - MessagesEaInfoportT3_Controllers_GlobalSearchController_Paging_SearchGuidNotFound
	/// - MessagesEaInfoportT3_Controllers_RepositoryController_Tree_SystemError
	/// Used for easier translation between users.
	/// </summary>
	public enum CshtmlMessages
	{
		/// <summary>
		/// Enum names end up in translation keys, so renaming a member breaks its translations.
		/// </summary>
		None,
		SystemError,
		SuccessfullySaved,
		SuccessfullyRemoved,
		ErrorSaving,
		ErrorRemoving,
		SearchGuidNotFound,
		SearchPathNotFound,
		SearchPhraseEmpty
	}

	/// <summary>
	/// Describes a type of sorting that can happen to a list.
	/// </summary>
	public enum CshtmlTableSortingType
	{
		/// <summary>
		/// None is the default value, and the table helper skips sorting when the type is None.
		/// </summary>
		None, // Nothing sorted (default)
		Asc, // Ascending or rising
		Desc // Descending or falling
	}
}
