using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.Models.Model;
using EaInfoportT3.Data;
using EaInfoportT3.Extensions;
using EaInfoportT3.Models.Repository;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    public partial class EnterpriseArchitectStore
    {
        private DbSet<TDiagramTypes> DiagramTypes => Context.TDiagramTypes;

        private DbSet<TObjectTypes> ObjectTypes => Context.TObjectTypes;

        public DbSet<TPropertyTypes> PropertyTypes => Context.TPropertyTypes;

        public DbSet<TXRef> XRefs => Context.TXRef;

        /// <summary>
        /// These sets exist only on RepositoryDbContext. The cast throws InvalidCastException if
        /// Context is any other type.
        /// </summary>
        public DbSet<TStatusTypes> StatusTypes => ((RepositoryDbContext)Context).TStatusTypes;

        public DbSet<TDocument> Documents => ((RepositoryDbContext)Context).TDocument;

        public DbSet<TSecUser> SecUsers => ((RepositoryDbContext)Context).TSecUsers;

        public DbSet<TSecUserGroup> SecUserGroups => ((RepositoryDbContext)Context).TSecUserGroups;

        public DbSet<TSecLock> SecLocks => ((RepositoryDbContext)Context).TSecLocks;

        public DbSet<UsysSystem> UsysSystem => ((RepositoryDbContext)Context).UsysSystem;

        private DbSet<TProjectRoles> ProjectRoles => ((RepositoryDbContext)Context).TProjectRoles;

        private DbSet<TRiskTypes> RiskTypes => ((RepositoryDbContext)Context).TRiskTypes;

        private DbSet<TTestTypes> TestTypes => ((RepositoryDbContext)Context).TTestTypes;

        private DbSet<TGlossary> Glossaries => ((RepositoryDbContext)Context).TGlossaries;

        public virtual async Task SaveObjectConstraintPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string constraintKey, string constraintTypeKey, IDictionary<string, dynamic> properties, Microsoft.AspNetCore.Mvc.ModelBinding.Validation.IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            // objectKey is used only in this trace message; the row itself is found by objectIDKey
            // together with the constraint and type keys.
            Logger.LogTrace("        {method} with key {key}", "SaveObjectConstraintProp", objectKey);

            IQueryable<TObjectConstraint> getObjectConstraintQueryable = ObjectConstraints.Where(x => x.ObjectID == objectIDKey).Where(x => x.Constraint == constraintKey).Where(x => x.ConstraintType == constraintTypeKey);
            // SingleOrDefault throws InvalidOperationException if more than one row matches, so
            // the three keys are expected to identify at most one constraint.
            TObjectConstraint objectConstraint = getObjectConstraintQueryable.SingleOrDefault();

            // Each field is looked up by a fixed dictionary key, with the field's current value
            // passed as the fallback.
            objectConstraint.Weight = properties.GetValueOrDefaultInfoport("Weight", objectConstraint.Weight);
            objectConstraint.Notes = properties.GetValueOrDefaultInfoport("Notes", objectConstraint.Notes);
            objectConstraint.Status = properties.GetValueOrDefaultInfoport("Status", objectConstraint.Status);

            // Errors are written to the controller's ModelState. The empty prefix makes the
            // entries keyed by bare property names.
            objectValidator.Validate(controllerContext, null, string.Empty, objectConstraint);

            // The signed-in user is passed so the change is stored under that user.
            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        public virtual async Task SaveObjectEffortPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string effortKey, IDictionary<string, dynamic> properties, Microsoft.AspNetCore.Mvc.ModelBinding.Validation.IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            Logger.LogTrace("        {method} with key {key}", "SaveObjectEffortProp", objectKey);
            IQueryable<TObjectEffort> getObjectEffortQueryable = ObjectEfforts.Where(x => x.ObjectID == objectIDKey).Where(x => x.Effort == effortKey);
            TObjectEffort objectEffort = getObjectEffortQueryable.SingleOrDefault();

            objectEffort.EffortType = properties.GetValueOrDefaultInfoport("EffortType", objectEffort.EffortType);
            // The dictionary key is "EValue" while the property is Evalue, so the form must send
            // this exact casing.
            objectEffort.Evalue = properties.GetValueOrDefaultInfoport("EValue", objectEffort.Evalue);
            objectEffort.Notes = properties.GetValueOrDefaultInfoport("Notes", objectEffort.Notes);

            objectValidator.Validate(controllerContext, null, string.Empty, objectEffort);

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }

        public virtual async Task SaveObjectFilePropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string fileNameKey, IDictionary<string, dynamic> properties, Microsoft.AspNetCore.Mvc.ModelBinding.Validation.IObjectModelValidator objectValidator, Microsoft.AspNetCore.Mvc.ControllerContext controllerContext, CancellationToken cancellationToken = default)
        {
            cancellationToken.ThrowIfCancellationRequested();
            ThrowIfDisposed();

            Logger.LogTrace("        {method} with key {key}", "SaveObjectFileProp", objectKey);

            IQueryable<TObjectFiles> getObjectFileQueryable = ObjectFiles.Where(x => x.ObjectID == objectIDKey).Where(x => x.FileName == fileNameKey);
            TObjectFiles objectFile = getObjectFileQueryable.SingleOrDefault();

            objectFile.Type = properties.GetValueOrDefaultInfoport("Type", objectFile.Type);
            // The incoming key is "Notes" for consistency with the other save methods, although
            // the column is Note.
            objectFile.Note = properties.GetValueOrDefaultInfoport("Notes", objectFile.Note);

            objectValidator.Validate(controllerContext, null, string.Empty, objectFile);

            await SaveChanges(controllerContext.HttpContext.User, cancellationToken);
        }
    }
}
