/*
 * Numbering starts at Object = 1, so zero matches no member.
 */
namespace EaInfoportT3.Filters
{
    public enum ElementType
    {
        Object = 1,
        Attribute,
        Operation,
        Package
    }
}
