using Calvovia.EA.Models.RepositoryNode;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Hash;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Identity;

namespace EaInfoportT3.Services.Repository
{
    public partial class TreeManager
    {
    }
}
