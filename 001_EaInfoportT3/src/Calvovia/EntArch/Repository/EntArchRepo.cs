using System.Linq;
using System.Threading.Tasks;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using EaInfoportT3.Data;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.EntArch.Repository.Interfaces.EntArchRepo
{
    /// <summary>
    /// An EA repository read through its tables.
    /// </summary>
    public interface IEntArchRepo
    {
        Task<TDiagram> GetDiagramAsync(string guid);
    }
}

namespace Calvovia.EntArch.Repository.Repository.EF
{
    /// <summary>
    /// An EA repository over its EF context.
    /// </summary>
    public class EntArchRepoEF : IEntArchRepo
    {
        private readonly RepositoryDbContext _context;

        public EntArchRepoEF(RepositoryDbContext context)
        {
            _context = context;
        }

        public Task<TDiagram> GetDiagramAsync(string guid)
        {
            return _context.TDiagram.AsNoTracking().FirstOrDefaultAsync(d => d.DiagramGUID == guid);
        }
    }
}
