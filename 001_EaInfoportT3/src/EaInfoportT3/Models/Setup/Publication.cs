/*
 * One switch for whether images are persisted in the database.
 */
namespace EaInfoportT3.Models.Setup;

public class Publication
{
    public bool PersistImageInDatabase { get; set; }
}
