namespace Calvovia.AspNetCore.Model
{
    // Route values of the links back to the repository page (Repository/Index takes guid, view
    // and type); each holds only the parts that are set.
    public record GuidRouteValue2<TGuid>(TGuid guid);

    public record GuidViewRouteValues<TGuid, TView>(TGuid guid, TView view);

    public record RepositoryRouteWithType<TGuid, TType>(TGuid guid, TType type);

    public record RepositoryRouteWithViewAndType<TGuid, TView, TType>(TGuid guid, TView view, TType type);
}
