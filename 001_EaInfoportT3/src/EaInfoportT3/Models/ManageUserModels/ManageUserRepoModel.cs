/*
 * Gathers one user, the repositories and roles on offer, and SignedRoles, which maps each
 * repository to a list of roles. Unlike its sibling models it holds plain lists rather than a
 * page.
 */
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Models.Paging;
using Microsoft.AspNetCore.Mvc.Rendering;
using System.Collections.Generic;

namespace EaInfoportT3.Models.ManageUserModels
{
    public class ManageUserRepoModel
    {
        public ApplicationUser User { get; set; }
        public IList<Calvovia.AspNetCore.Identity.Repository> Repos { get; set; }
        public IList<ApplicationRole> Roles { get; set; }
        public Dictionary<Calvovia.AspNetCore.Identity.Repository, List<ApplicationRole>> SignedRoles { get; set; }
    }
}
