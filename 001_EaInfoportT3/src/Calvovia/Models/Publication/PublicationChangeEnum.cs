namespace Calvovia.Models.Publication
{
    /// <summary>
    /// Enumeracija sa mogućim vrijednostima enumeracija koja
    /// predstavlja koje polje je je promjenjeno
    /// </summary>
    public enum PublicationChangeEnum
    {
        /// <summary>
        /// Names the field a publication change touched; From and To are members like any other, so
        /// order matters if values are stored.
        /// </summary>
        None, Status, Name, Description, From, To
    }
}
