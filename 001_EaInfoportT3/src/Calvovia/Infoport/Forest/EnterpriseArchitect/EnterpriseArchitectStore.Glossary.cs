/*
 * Lists, loads, creates, renames and deletes glossary terms. The entries are read as tracked
 * entities, so an update or delete changes the loaded row and then calls SaveChanges, which writes
 * under the request's user only while AutoSaveChanges is on. Create and update refuse a blank
 * term. Update and delete fail when no entry has the given id. Every outcome is reported as an
 * IdentityResult, not as an exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Model;
using EaInfoportT3.Models.Glossary;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore
    {
        public virtual async Task<IList<TGlossary>> LoadGlossariesListAsync(CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Sorted by term text, so the list follows the order the database gives for that
            // column.
            return await Glossaries.OrderBy(g => g.term).ToListAsync(cancellationToken);
        }

        public virtual async Task<TGlossary> LoadGlossaryAsync(int glossaryID, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // Null when no entry has the id.
            return await Glossaries.SingleOrDefaultAsync(g => g.GlossaryID == glossaryID, cancellationToken);
        }

        /// <summary>
        /// A term without text is refused and nothing is stored.
        /// </summary>
        public virtual async Task<IdentityResult> CreateGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            // A term that is null, empty or only whitespace is refused before anything is added.
            if (string.IsNullOrWhiteSpace(model.Term))
            {
                return IdentityResult.Failed(new IdentityError { Code = nameof(model.Term), Description = "The term is required." });
            }

            // No id is set here; the new entry is added with its term, type and meaning only.
            Glossaries.Add(new TGlossary { term = model.Term, type = model.Type, meaning = model.Meaning });
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> UpdateGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            var glossary = await Glossaries.SingleOrDefaultAsync(g => g.GlossaryID == model.ID, cancellationToken);
            // A missing entry and a blank term both give Failed with no errors, so the caller
            // cannot tell them apart.
            if (glossary == null || string.IsNullOrWhiteSpace(model.Term))
            {
                return IdentityResult.Failed();
            }

            glossary.term = model.Term;
            glossary.type = model.Type;
            glossary.meaning = model.Meaning;
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> DeleteGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            ThrowIfDisposed();
            var glossary = await Glossaries.SingleOrDefaultAsync(g => g.GlossaryID == model.ID, cancellationToken);
            // Failed with no errors when the id matches no entry.
            if (glossary == null)
            {
                return IdentityResult.Failed();
            }

            Glossaries.Remove(glossary);
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
            return IdentityResult.Success;
        }
    }
}
