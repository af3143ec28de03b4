/*
 * One publication setting: whether images are kept in the database.
 */
namespace EaInfoportT3.Models.Setup
{
    public class Publication
    {
        public bool PersistImageInDatabase { get; set; }
    }


}
