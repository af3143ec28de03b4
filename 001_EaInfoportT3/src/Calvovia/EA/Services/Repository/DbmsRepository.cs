using EaInfoportT3.Services;

namespace Calvovia.EA.Services.Repository
{
    public partial class DbmsRepository : DbmsDetail
    {
    }
}
