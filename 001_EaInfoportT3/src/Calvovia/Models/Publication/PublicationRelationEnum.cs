namespace Calvovia.Models.Publication
{
    /// <summary>
    /// Kakav je odnos korisnika prema ovojnici
    /// </summary>
    public enum PublicationRelationEnum
    {
        /// <summary>
        /// One value per relation; this is not a flags enum, so a user's several relations cannot
        /// be combined into one value.
        /// </summary>
        None, Owner, Approver, ReadAllowed, ReadDenied, Read, Edit, Public,
        Review, Moderator, Delete
    }
}
