/*
 * Tagged value kinds, with None first so the default value is None.
 */
namespace Calvovia.Models
{
    public enum TaggedValueEnum
    {
        None,
        CheckList,
        Boolean,
        DiagramRef,
        Memo,
        RefGUID,
        Time,
        Date,
        DateTime,
        Enum
    }
}
