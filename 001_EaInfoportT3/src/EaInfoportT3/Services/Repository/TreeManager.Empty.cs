namespace EaInfoportT3.Services.Repository;

public partial class TreeManager
{
}
