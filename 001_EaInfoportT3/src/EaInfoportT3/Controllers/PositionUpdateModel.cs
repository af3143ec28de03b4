/*
 * Carries an item Id and its new Position as integers.
 */
namespace EaInfoportT3.Controllers
{
    public class PositionUpdateModel
    {
        public int Id { get; set; }

        public int Position { get; set; }
    }
}
