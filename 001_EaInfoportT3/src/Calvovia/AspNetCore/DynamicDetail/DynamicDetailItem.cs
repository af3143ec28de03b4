/*
 * Holds one dynamic detail entry: its ID, its name, its kind, whether it can be deleted, and a
 * size that starts at 1.
 */
using Calvovia.Models.DynamicDetailDynamicItems;

namespace Calvovia.AspNetCore.DynamicDetail;

public class DynamicDetailItem
{
    public int ID { get; set; }
    public bool Deletable { get; set; }
    public string Name { get; set; } = "";
    public int Size { get; set; } = 1;
    public DetailDynamicKind DetailDynamicKind { get; set; }
}
