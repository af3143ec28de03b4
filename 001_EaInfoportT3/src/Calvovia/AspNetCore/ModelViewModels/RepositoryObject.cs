/*
 * Holds one member, guid, with value 0, so it is also the enum's default.
 */
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.Infoport;
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.ModelViewModels
{
    public enum RepositoryObject : int
    {
        guid = 0
    }
}
