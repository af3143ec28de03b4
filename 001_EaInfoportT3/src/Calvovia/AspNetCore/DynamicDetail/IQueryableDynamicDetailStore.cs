using Calvovia.Models.Infoport;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.AspNetCore.DynamicDetail;

/// <summary>
/// A dynamic detail store that exposes its pages and items for queries.
/// </summary>
public interface IQueryableDynamicDetailStore
{
    DbSet<DetailPage> DetailPages { get; }
    DbSet<DetailItem> DetailItems { get; }
}
