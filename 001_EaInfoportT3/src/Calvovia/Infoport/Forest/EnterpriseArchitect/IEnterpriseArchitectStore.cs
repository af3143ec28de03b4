using System;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// Reads and writes the EA repository tables of one repository.
    /// </summary>
    public interface IEnterpriseArchitectStore : IDisposable
    {
    }
}
