/*
 * Anything exposing a settable string Scope, for filtering by scope.
 */
namespace EaInfoportT3.Filters.ByScope
{
    public interface IObjectWithScope
    {
        public string Scope { get; set; }
    }
}
