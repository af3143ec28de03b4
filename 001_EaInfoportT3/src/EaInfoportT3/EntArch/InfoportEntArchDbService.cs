/*
 * Turns a repository id into an IEntArchRepo. It reads the stored connection details from the
 * Infoport database. When the row is flagged as encrypted, it decodes the connection with a
 * configured key. It then builds a database context through RepositoryDbContextFactory.
 */
using Calvovia;
using Calvovia.AspNetCore.Identity;
using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using Calvovia.EntArch.Repository.Repository.EF;

using Calvovia.EntArch.Repository.Interfaces.EntArchRepo;
using Calvovia.EntArch.Repository.Repository.EF;
using EaInfoportT3.Data;
using EaInfoportT3.Helpers;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EaInfoportT3.EntArch;

public class InfoportEntArchDbService
{
    private readonly InfoportDbContext _infoportDbContext;
    private readonly IConfiguration _configuration;

    public InfoportEntArchDbService(InfoportDbContext infoportDbContext, IConfiguration configuration)
    {
        _infoportDbContext = infoportDbContext;
        _configuration = configuration;
    }

    /// <summary>
    /// Throws InvalidDataException when no row has this id; SingleOrDefaultAsync also throws if
    /// more than one row matches.
    /// </summary>
    public async Task<IEntArchRepo> GetEntArchRepositoryDbContext(int repositoryId)
    {
        var repositoryInfo = await _infoportDbContext.Repositories
            .Where(repository => repository.Id == repositoryId)
            .Select(repository => new RepositoryInfo(
                repository.Connection,
                repository.Dbms,
                repository.Encryption))
            .SingleOrDefaultAsync() ??
                                 throw new InvalidDataException(
                                     $"I couldnt find repository with id: {repositoryId}!");

        if (repositoryInfo.Encryption)
        {
            // The key comes from the EncryptionKey value in the Encryption configuration section.
            var xorKey = _configuration.GetSection("Encryption").GetValue<string>("EncryptionKey");
            // The with expression yields a new record that differs only in Connection; the extra
            // argument depends on the id, e.g. id 3 gives 13*3+7 = 46.
            repositoryInfo = repositoryInfo with
            {
                Connection = SecurityHelper.DeXor64String(xorKey, repositoryInfo.Connection, 13 * repositoryId + 7)
            };
        }

        // The context is built from the connection, which may have been decoded above, and the
        // Dbms value.
        var eaRepositoryDbContext = RepositoryDbContextFactory.CreateEntArchRepositoryDbContext(repositoryInfo, _configuration);
        return new EntArchRepoEF(eaRepositoryDbContext);
    }
}

/// <summary>
/// Carries what the factory needs to open a repository: the connection, its Dbms type and whether
/// the connection is stored encrypted.
/// </summary>
public record RepositoryInfo(string Connection, Repository.DbmsEnum Dbms, bool Encryption);
