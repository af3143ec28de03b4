namespace Calvovia.AspNetCore.Model
{
	/// <summary>
	/// The message (error/success) a controller hands to its view; the names of
	/// Calvovia.AspNetCore.EaInfoportT3Models.CshtmlMessages first, then those the controllers add.
	/// </summary>
	public enum CshtmlMessages
	{
		None,
		SystemError,
		SuccessfullySaved,
		SuccessfullyRemoved,
		ErrorSaving,
		ErrorRemoving,
		SearchGuidNotFound,
		SearchPathNotFound,
		SearchPhraseEmpty,
		SuccessfullyAdded,
		SuccessfullyCreated,
		SuccessfullyDeleted,
		SuccessfullyRestored,
		ErrorAdding,
		SelectedRequired,
		GroupCanBeModified,
		ArtefactDoesntExist,
		YouHaventPermissionShowArtefact
	}
}
