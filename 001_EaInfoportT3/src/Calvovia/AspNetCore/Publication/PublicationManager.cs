/*
 * Runs the publication workflow over the section, envelope, permission and change-log stores.
 * Section and envelope edits check names and copy values onto stored rows, and each status, name,
 * note or date change is written to the change log afterwards. Publishing clones the diagram into
 * the portal database, writes its PNG, stores the envelope and logs its first status. Rights are
 * worked out by walking the section path: relation IDs become claim flags, the claims are ORed
 * together, and section defaults finish the result. Every store call gets the CancellationToken
 * property, and only methods that call ThrowIfDisposed refuse to run after Dispose.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.ObjectViewModels;
using Calvovia.AspNetCore.PublicationViewModels;
using Calvovia.AspNetCore.TabsViewModels;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Infoport;
using Calvovia.Extensions.Publication.Core;
using Calvovia.Models.Publication;
using EaInfoportT3.Data;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Publication;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace Calvovia.AspNetCore.Publication
{
    /// <summary>
    /// Publication API over the section, envelope, permission and change-log stores: the section
    /// tree, the envelopes in it, the rights of users and groups on both and the status moves.
    /// Rights given on a section (Owner, Approver, Read) hold for its whole subtree; a repository
    /// administrator is owner of every section of the repository.
    /// </summary>
    public class PublicationManager : IDisposable
    {
        /// <summary>
        /// These labels become the kind of a claim source in GetClaimSources and GrepSectionClaims;
        /// the Section Default label marks rights that come from the section's own defaults.
        /// </summary>
        private const string ClaimTypeUser = "User Role", ClaimTypeGroup = "Group Role", ClaimTypeSection = "Section Default";

        private readonly ISectionStore _sectionStore;
        private readonly IEnvelopeStore _envelopeStore;
        private readonly ISectionPermissionStore _permissionStore;
        private readonly IPublicationChangeLogStore _changeLogStore;
        private readonly IEnvelopeStatusValidator _statusValidator;
        private readonly ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> _userManager;
        private readonly ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> _groupManager;
        private readonly IDbmsPublication _dbmsPublication;
        private readonly IConfiguration _configuration;
        private readonly InfoportDbContext _context;
        private readonly Dcom _dcom;
        private readonly IWebHostEnvironment _environment;
        /// <summary>
        /// Set only by Dispose.
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// The stores and services are kept as given. Only the error describer gets a default, used
        /// when none is passed.
        /// </summary>
        public PublicationManager(ISectionStore sectionStore, IEnvelopeStore envelopeStore, ISectionPermissionStore permissionStore,
            IPublicationChangeLogStore changeLogStore, IEnvelopeStatusValidator statusValidator,
            ApplicationUserManager<ApplicationUser, ApplicationGroup, Repository> userManager,
            ApplicationGroupManager<ApplicationGroup, ApplicationUser, Repository> groupManager,
            IDbmsPublication dbmsPublication, IConfiguration configuration, InfoportDbContext context, Dcom dcom, IWebHostEnvironment environment,
            PublicationErrorDescriber errors = null)
        {
            _sectionStore = sectionStore;
            _envelopeStore = envelopeStore;
            _permissionStore = permissionStore;
            _changeLogStore = changeLogStore;
            _statusValidator = statusValidator;
            _userManager = userManager;
            _groupManager = groupManager;
            _dbmsPublication = dbmsPublication;
            _configuration = configuration;
            _context = context;
            _dcom = dcom;
            _environment = environment;
            ErrorDescriber = errors ?? new PublicationErrorDescriber();
        }

        public PublicationErrorDescriber ErrorDescriber { get; set; }

        /// <summary>
        /// Every store call uses this token, which is None unless a subclass overrides the property
        /// to supply a real one.
        /// </summary>
        protected virtual CancellationToken CancellationToken => CancellationToken.None;

        #region Sections

        public virtual Task<Section> FindSectionRootAsync(int repoId) => _sectionStore.FindRootAsync(repoId, CancellationToken);

        public virtual Task<Section> FindSectionByIdAsync(int id) => _sectionStore.FindByIdAsync(id, CancellationToken);

        /// <summary>
        /// Forwards isDeleted so that deleted child sections can be listed as well.
        /// </summary>
        public virtual async Task<List<Section>> GetChildSectionsAsync(Section section, bool isDeleted) =>
            (await _sectionStore.GetChildSectionsAsync(section, CancellationToken, isDeleted)).ToList();

        /// <summary>
        /// The ancestors of the section, the root first; the section itself is not part of it.
        /// </summary>
        public virtual async Task<List<Section>> GetParentPathAsync(Section section)
        {
            var path = new List<Section>();
            // Walks up through GetParentAsync until no parent is left and puts each ancestor at
            // the front. For root R, child A and grandchild B, B gives A first and then [R, A];
            // the root gives an empty list.
            for (var parent = await _sectionStore.GetParentAsync(section, CancellationToken); parent != null; parent = await _sectionStore.GetParentAsync(parent, CancellationToken))
            {
                path.Insert(0, parent);
            }
            return path;
        }

        /// <summary>
        /// A new section takes its parent's defaults when none are given and goes after its
        /// siblings.
        /// </summary>
        public virtual async Task<IdentityResult> CreateSectionAsync(Section section)
        {
            ThrowIfDisposed();
            if (string.IsNullOrWhiteSpace(section.Name)) return IdentityResult.Failed(ErrorDescriber.IsNullOrWhiteSpaceName());
            // A root section gets no inherited defaults and keeps the Position it came with.
            if (section.ParentId != null)
            {
                var parent = await _sectionStore.FindByIdAsync(section.ParentId.Value, CancellationToken);
                // The ??= operator only fills a value the caller left null. A missing parent
                // leaves both defaults null, and later checks use == true and != true, so null
                // counts as no default read and no approval.
                section.DefaultReadAllowed ??= parent?.DefaultReadAllowed;
                section.ApproveRequired ??= parent?.ApproveRequired;
                // The new section goes last among its siblings: with three children already
                // present it gets position 4.
                if (parent != null) section.Position = (await _sectionStore.GetChildSectionsAsync(parent, CancellationToken)).Count + 1;
            }
            return await _sectionStore.CreateAsync(section, CancellationToken);
        }

        public virtual Task<IdentityResult> UpdateAsync(Section section)
        {
            ThrowIfDisposed();
            if (string.IsNullOrWhiteSpace(section.Name)) return Task.FromResult(IdentityResult.Failed(ErrorDescriber.IsNullOrWhiteSpaceName()));
            return _sectionStore.UpdateAsync(section, CancellationToken);
        }

        /// <summary>
        /// Deletes the section with its subtree and their envelopes (marked as deleted).
        /// </summary>
        public virtual async Task<IdentityResult> DeleteSectionAsync(Section section)
        {
            ThrowIfDisposed();
            // Depth first: the whole subtree goes before the section's own envelopes and the
            // section itself. The first failure is returned at once, and what was already deleted
            // stays deleted.
            foreach (var child in await _sectionStore.GetChildSectionsAsync(section, CancellationToken))
            {
                var childResult = await DeleteSectionAsync(child);
                if (!childResult.Succeeded) return childResult;
            }
            // Only envelopes not yet deleted are listed, and each one is marked deleted through
            // the envelope store.
            foreach (var envelope in await _envelopeStore.GetEnvelopesAsync(section, false, CancellationToken))
            {
                var envelopeResult = await _envelopeStore.DeleteAsync(envelope, CancellationToken);
                if (!envelopeResult.Succeeded) return envelopeResult;
            }
            return await _sectionStore.DeleteAsync(section, CancellationToken);
        }

        /// <summary>
        /// Pushes the section's changed defaults down its subtree. A changed read default also
        /// drops the read rights given on the section and below, as the edit page warns.
        /// </summary>
        public virtual async Task<IdentityResult> ResetParentSection(Section section, bool defaultReadAllowed, bool approveRequired)
        {
            ThrowIfDisposed();
            // Defaults are copied from the stored row, not from the section that was passed, so
            // the caller must save the section's new defaults first.
            var stored = await _sectionStore.FindByIdAsync(section.ID, CancellationToken);
            if (stored == null) return IdentityResult.Failed(ErrorDescriber.WrongState());
            var sections = new List<Section> { stored };
            // A breadth-first walk over a list that grows as it runs. For A with children B and C,
            // where B has child D, the order is A, B, C, D.
            for (var i = 0; i < sections.Count; i++)
            {
                var current = sections[i];
                // Index 0 is the section itself, whose defaults are already stored, so it gets no
                // update. Only the defaults flagged by the two arguments are copied down.
                if (i > 0)
                {
                    if (defaultReadAllowed) current.DefaultReadAllowed = stored.DefaultReadAllowed;
                    if (approveRequired) current.ApproveRequired = stored.ApproveRequired;
                    var updateResult = await _sectionStore.UpdateAsync(current, CancellationToken);
                    if (!updateResult.Succeeded) return updateResult;
                }
                // Read rights are removed on every section of the subtree, the starting section
                // included.
                if (defaultReadAllowed)
                {
                    var removeResult = await _permissionStore.RemoveReadPermissionsForSection(current, CancellationToken);
                    if (!removeResult.Succeeded) return removeResult;
                }
                sections.AddRange(await _sectionStore.GetChildSectionsAsync(current, CancellationToken));
            }
            return IdentityResult.Success;
        }

        /// <summary>
        /// Gives the listed children of the parent their positions in the given order.
        /// </summary>
        public virtual async Task<IdentityResult> OrderSectionChilds(int parent, IList<int> orderdChildren)
        {
            var section = await _sectionStore.FindByIdAsync(parent, CancellationToken);
            if (section == null) return IdentityResult.Failed(ErrorDescriber.WrongState());
            foreach (var child in await _sectionStore.GetChildSectionsAsync(section, CancellationToken))
            {
                // The position is one past the child's index in the list. For [7, 5], child 7 gets
                // 1 and child 5 gets 2; a child not in the list gets IndexOf's -1 plus 1, that is
                // 0.
                child.Position = orderdChildren.IndexOf(child.ID) + 1;
                var result = await _sectionStore.UpdateAsync(child, CancellationToken);
                if (!result.Succeeded) return result;
            }
            return IdentityResult.Success;
        }

        #endregion

        #region Envelopes

        public virtual Task<Envelope> FindEnvelopeByIdAsync(int id) => _envelopeStore.FindByIdAsync(id, CancellationToken);

        public virtual async Task<List<Envelope>> GetActiveEnvelopesAsync(Section section, bool isDeleted) =>
            (await _envelopeStore.GetActiveEnvelopesAsync(section, isDeleted, CancellationToken)).ToList();

        public virtual async Task<List<Envelope>> GetInactiveEnvelopesAsync(Section section, bool isDeleted) =>
            (await _envelopeStore.GetInactiveEnvelopesAsync(section, isDeleted, CancellationToken)).ToList();

        /// <summary>
        /// The path of the envelope's section, the root first and the section itself last.
        /// </summary>
        public virtual async Task<List<Section>> GetEnvelopePathAsync(Envelope envelope)
        {
            // Uses the loaded Section navigation when it is there and otherwise fetches the
            // section by SectionID.
            var section = envelope.Section ?? await _sectionStore.FindByIdAsync(envelope.SectionID, CancellationToken);
            var path = await GetParentPathAsync(section);
            path.Add(section);
            return path;
        }

        /// <summary>
        /// The other envelopes that publish a version of the same artifact.
        /// </summary>
        public virtual async Task<List<Envelope>> GetEnvelopeAnotherVersionsAsync(Envelope envelope)
        {
            var versions = new List<Envelope>();
            // Uses the loaded Artifact or fetches it. With no artifact the result is empty.
            var artifact = envelope.Artifact ?? await _envelopeStore.FindArtifactByEnvelopeAsync(envelope, CancellationToken);
            if (artifact == null) return versions;
            foreach (var version in await _envelopeStore.GetAnotherVersionsByArtifactAsync(artifact, CancellationToken))
            {
                // Each other version adds its non-deleted envelope. Versions without one, and the
                // envelope itself, are skipped.
                var other = await _envelopeStore.FindEnvelopeByArtifactAsync(version, CancellationToken);
                if (other != null && other.ID != envelope.ID) versions.Add(other);
            }
            return versions;
        }

        /// <summary>
        /// A new artifact for the GUID with the next version number.
        /// </summary>
        public virtual async Task<Artifact> ArtifactVersionCounterAsync(Artifact artifact)
        {
            var versions = await _envelopeStore.GetAllVersionsByDiagramGuidAsync(artifact.Guid, CancellationToken);
            // Counts every stored artifact with the same GUID: two existing ones make the version
            // "3". The artifact passed in is changed and also returned.
            artifact.Version = (versions.Count + 1).ToString(CultureInfo.InvariantCulture);
            return artifact;
        }

        /// <summary>
        /// The image file of the envelope's artifact under Environment:RelativePublicationPath of the
        /// web root, where the envelope page links it; an artifact without a file name gets one
        /// from its GUID and version.
        /// </summary>
        public virtual string GetImageFilePath(Envelope envelope)
        {
            var artifact = envelope.Artifact;
            if (artifact == null) return null;
            // The generated name is stored on the artifact so that later calls, and the envelope
            // once saved, use the same file. A GUID {ABC} with version 2 gives ABC_2.png.
            if (string.IsNullOrEmpty(artifact.Filename)) artifact.Filename = $"{artifact.Guid.Trim('{', '}')}_{artifact.Version}.png";
            // Without the setting, the folder name falls back to "publication".
            var folder = _configuration.GetSection("Environment").GetValue("RelativePublicationPath", "publication");
            // When no web root is set, the content root is used instead.
            return Path.Combine(_environment.WebRootPath ?? _environment.ContentRootPath, folder, artifact.Filename);
        }

        /// <summary>
        /// Publishes the artifact (a diagram of the repository) in the section: the diagram is
        /// copied into the portal database, EA writes its image to the envelope's image file, and
        /// the envelope waits for approval when the section asks for it, else it is approved at
        /// once.
        /// </summary>
        public virtual async Task<IdentityResult> PublishArtifactAsync(int repoId, Artifact artifact, Envelope envelope, Section section, ApplicationUser user)
        {
            ThrowIfDisposed();
            var errors = new List<IdentityError>();
            // Errors are collected, not returned one at a time, so a missing name and a missing or
            // taken version are reported together.
            if (string.IsNullOrWhiteSpace(envelope.Name)) errors.Add(ErrorDescriber.IsNullOrWhiteSpaceName());
            if (string.IsNullOrWhiteSpace(artifact?.Version)) errors.Add(ErrorDescriber.IsNullOrWhiteSpaceVersion());
            else if ((await _envelopeStore.GetAllVersionsByDiagramGuidAsync(artifact.Guid, CancellationToken)).Any(a => a.Version == artifact.Version)) errors.Add(ErrorDescriber.VersionExist());
            if (errors.Count > 0) return IdentityResult.Failed(errors.ToArray());

            // A zero key makes the store insert a new artifact row. ExtID links that row to the
            // diagram copy made in the portal database.
            artifact.ID = 0;
            artifact.ExtID = _dbmsPublication.CloneDiagramFromRepositoryDbToInfoportDb(repoId, artifact.Guid);
            var now = DateTime.Now;
            envelope.ID = 0;
            envelope.Artifact = artifact;
            // The navigation is cleared so that only SectionID ties the new envelope to its
            // section.
            envelope.Section = null;
            envelope.SectionID = section.ID;
            envelope.RequestorUserId = user.Id;
            envelope.RequestTimestamp = now;
            // The envelope goes after the section's active envelopes: with four active ones it
            // gets position 5.
            envelope.Position = (await _envelopeStore.GetActiveEnvelopesAsync(section, false, CancellationToken)).Count + 1;
            // A null ApproveRequired counts as no approval needed, so the envelope is approved at
            // once.
            if (section.ApproveRequired == true)
            {
                envelope.StatusID = (int)EnvelopeStatusEnum.InApproval;
            }
            else
            {
                envelope.StatusID = (int)EnvelopeStatusEnum.Approved;
                envelope.ApproverUserId = user.Id;
                envelope.DecissionTimestamp = now;
                envelope.DecissionReason = PublicationResources.FormatAutomaticallyApproved(user.UserName);
                envelope.PublishedFrom = now.Date;
                // MaxValue keeps the publication open with no end date.
                envelope.PublishedTo = DateTime.MaxValue;
            }
            // Computed after the envelope has its artifact, since the file name comes from it. The
            // folder is created when missing, and the image is written before the envelope is
            // stored.
            var imageFile = GetImageFilePath(envelope);
            Directory.CreateDirectory(Path.GetDirectoryName(imageFile));
            _dcom[repoId].GetProjectInterface().PutDiagramImageToFile(artifact.Guid, imageFile, 3); // 3: PNG
            var result = await _envelopeStore.CreateAsync(envelope, CancellationToken);
            if (!result.Succeeded) return result;
            // Logged only after CreateAsync, because the log row needs the envelope's generated
            // ID; the first status is recorded as a move from None.
            return await LogAsync(envelope, user, PublicationChangeEnum.Status, EnvelopeStatusEnum.None.ToString(), ((EnvelopeStatusEnum)envelope.StatusID).ToString());
        }

        /// <summary>
        /// Saves name and notes of the envelope (its position stays as ordered); the changes are logged.
        /// </summary>
        public virtual async Task<IdentityResult> UpdateAsync(Envelope envelope, ApplicationUser user)
        {
            ThrowIfDisposed();
            // Works on the stored row, so of the fields sent in only Name and Notes are taken;
            // position, status and dates stay as stored.
            var stored = await _envelopeStore.FindByIdAsync(envelope.ID, CancellationToken);
            if (stored == null) return IdentityResult.Failed(ErrorDescriber.WrongState());
            if (string.IsNullOrWhiteSpace(envelope.Name)) return IdentityResult.Failed(ErrorDescriber.IsNullOrWhiteSpaceName());
            // The differences are taken before copying. Changing only the name logs one Name entry
            // with the old and new names.
            var changes = new List<(PublicationChangeEnum, string, string)>();
            if (stored.Name != envelope.Name) changes.Add((PublicationChangeEnum.Name, stored.Name, envelope.Name));
            if (stored.Notes != envelope.Notes) changes.Add((PublicationChangeEnum.Description, stored.Notes, envelope.Notes));
            stored.Name = envelope.Name;
            stored.Notes = envelope.Notes;
            var result = await _envelopeStore.UpdateAsync(stored, CancellationToken);
            // Each log is written only while the results succeed, so the first failure is returned
            // and no later logs are written.
            foreach (var (type, oldValue, newValue) in changes)
            {
                if (result.Succeeded) result = await LogAsync(stored, user, type, oldValue, newValue);
            }
            return result;
        }

        /// <summary>
        /// Moves the envelope to the status it carries (approve, deny, historize, or approve again
        /// to change the dates of an approved one). The validator judges the move from the stored
        /// status; the change and each changed date are logged.
        /// </summary>
        public virtual async Task<IdentityResult> UpdateEnvelopeStatusAsync(Envelope envelope, ApplicationUser user)
        {
            ThrowIfDisposed();
            var stored = await _envelopeStore.FindByIdAsync(envelope.ID, CancellationToken);
            if (stored == null) return IdentityResult.Failed(ErrorDescriber.WrongState());
            // The wanted status is read from the envelope that was passed in. Its StatusID is then
            // set to the stored status for the validators and put back right after.
            var newStatus = (EnvelopeStatusEnum)envelope.StatusID;
            var oldStatus = (EnvelopeStatusEnum)stored.StatusID;
            envelope.StatusID = stored.StatusID;
            // Approving an envelope that is already approved is a revalidation that compares
            // against the stored row, for changed dates. Any target other than Approved, Denied or
            // Historized, such as InApproval or None, fails with WrongState.
            var result = newStatus switch
            {
                EnvelopeStatusEnum.Approved when oldStatus == EnvelopeStatusEnum.Approved => _statusValidator.ValidateEnvelopeForRevalidation(envelope, stored),
                EnvelopeStatusEnum.Approved => _statusValidator.ValidateEnvelopeForApprove(envelope),
                EnvelopeStatusEnum.Denied => _statusValidator.ValidateEnvelopeForDenied(envelope),
                EnvelopeStatusEnum.Historized => _statusValidator.ValidateEnvelopeForHistorized(envelope),
                _ => IdentityResult.Failed(ErrorDescriber.WrongState())
            };
            envelope.StatusID = (int)newStatus;
            if (!result.Succeeded) return result;

            var changes = new List<(PublicationChangeEnum, string, string)>();
            // The status is logged only when it really changes. A revalidation that moves only
            // PublishedTo gives a single To entry.
            if (oldStatus != newStatus) changes.Add((PublicationChangeEnum.Status, oldStatus.ToString(), newStatus.ToString()));
            if (stored.PublishedFrom != envelope.PublishedFrom) changes.Add((PublicationChangeEnum.From, FormatDate(stored.PublishedFrom), FormatDate(envelope.PublishedFrom)));
            if (stored.PublishedTo != envelope.PublishedTo) changes.Add((PublicationChangeEnum.To, FormatDate(stored.PublishedTo), FormatDate(envelope.PublishedTo)));
            stored.StatusID = envelope.StatusID;
            // The loaded Status entity is cleared so that it cannot disagree with the new StatusID
            // when the row is saved.
            stored.Status = null;
            // Whoever makes this move becomes the approver and decision maker, historizing and
            // denying included.
            stored.ApproverUserId = user.Id;
            stored.DecissionTimestamp = DateTime.Now;
            stored.DecissionReason = envelope.DecissionReason;
            stored.PublishedFrom = envelope.PublishedFrom;
            stored.PublishedTo = envelope.PublishedTo;
            result = await _envelopeStore.UpdateAsync(stored, CancellationToken);
            foreach (var (type, oldValue, newValue) in changes)
            {
                if (result.Succeeded) result = await LogAsync(stored, user, type, oldValue, newValue);
            }
            return result;
        }

        public virtual Task<IdentityResult> DeleteEnvelopeAsync(Envelope envelope) => _envelopeStore.DeleteAsync(envelope, CancellationToken);

        /// <summary>
        /// Gives the listed envelopes of the section their positions in the given order.
        /// </summary>
        public virtual async Task<IdentityResult> OrderEnvelopes(int sectionId, IList<int> orderedEnvelopes)
        {
            var section = await _sectionStore.FindByIdAsync(sectionId, CancellationToken);
            if (section == null) return IdentityResult.Failed(ErrorDescriber.WrongState());
            // Only active, non-deleted envelopes are renumbered, so historized ones keep their
            // positions. As with sections, an envelope missing from the list gets position 0.
            foreach (var envelope in await _envelopeStore.GetActiveEnvelopesAsync(section, false, CancellationToken))
            {
                envelope.Position = orderedEnvelopes.IndexOf(envelope.ID) + 1;
                var result = await _envelopeStore.UpdateAsync(envelope, CancellationToken);
                if (!result.Succeeded) return result;
            }
            return IdentityResult.Success;
        }

        #endregion

        #region Published diagram

        /// <summary>
        /// The copy of the envelope's diagram in the portal database, as the detail page reads it.
        /// </summary>
        public virtual async Task<IDictionary<string, object>> GetDiagramDataFromEnvelopeAsync(Envelope envelope)
        {
            // Needs the envelope's Artifact to be loaded, as FindEnvelopeByIdAsync loads it. When
            // the copy is missing, ID is 0 and the other values are null.
            var diagram = await _context.TDiagram.AsNoTracking().FirstOrDefaultAsync(d => d.DiagramID == envelope.Artifact.ExtID, CancellationToken);
            return new Dictionary<string, object>
            {
                { "ID", diagram?.DiagramID ?? 0 }, { "Guid", diagram?.DiagramGUID }, { "Name", diagram?.Name }, { "Type", diagram?.Type },
                { "Stereotype", diagram?.Stereotype }, { "Notes", diagram?.Notes }, { "Author", diagram?.Author }, { "Version", diagram?.Version }
            };
        }

        /// <summary>
        /// The copied diagram as a tree node, for choosing its detail page.
        /// </summary>
        public virtual async Task<RepoTreeBranch> LoadItemAsync<TKey>(TKey id, DetailKind kind)
        {
            // The key is converted with the invariant culture. A missing diagram gives null, and a
            // null ParentID becomes 0.
            var diagramId = Convert.ToInt32(id, CultureInfo.InvariantCulture);
            var d = await _context.TDiagram.AsNoTracking().FirstOrDefaultAsync(x => x.DiagramID == diagramId, CancellationToken);
            return d == null ? null : new RepoTreeBranchDiagram(null, d.DiagramGUID, d.DiagramID, d.ParentID ?? 0, d.Name, d.Type, d.Stereotype, d.PackageID, d.ModifiedDate, d.Notes);
        }

        /// <summary>
        /// The elements placed on the copied diagram with their rectangles (EA stores the vertical
        /// coordinates negative).
        /// </summary>
        public virtual async Task<List<PublicationEnvelopeObject>> GetEnvelopeObjectsAsync(int repoId, Envelope envelope)
        {
            // All placements on the copied diagram are loaded first, and then their objects in one
            // query, keyed by ID.
            var placements = await _context.TDiagramObjects.AsNoTracking().Where(o => o.DiagramID == envelope.Artifact.ExtID).ToListAsync(CancellationToken);
            var ids = placements.Select(p => p.ObjectID).ToList();
            var objects = await _context.TObject.AsNoTracking().Where(o => ids.Contains(o.ObjectID)).ToDictionaryAsync(o => o.ObjectID, CancellationToken);
            // Placements whose object is not found are dropped. A top of -100 and a bottom of -150
            // become 100 and 150, which makes a rectangle 50 high.
            return placements.Where(p => objects.ContainsKey(p.ObjectID)).Select(p => new PublicationEnvelopeObject
            {
                ObjectId = p.ObjectID,
                Coords = Rectangle.FromLTRB(p.RectLeft ?? 0, -(p.RectTop ?? 0), p.RectRight ?? 0, -(p.RectBottom ?? 0)),
                Envelope = envelope,
                Tooltip = objects[p.ObjectID].Name,
                Target = objects[p.ObjectID].ObjectGUID
            }).ToList();
        }

        /// <summary>
        /// A published diagram is read only, on the page and in each of its tabs.
        /// </summary>
        public virtual ObjectPermissionFlag GetObjectPermission(int diagramId) => ObjectPermissionFlag.Read;

        /// <summary>
        /// Every tab is read-only whatever the kind, matching the page-level Read.
        /// </summary>
        public virtual TabPermissionFlag GetObjectTabPermission(int diagramId, DetailKind kind) => TabPermissionFlag.Read;

        #endregion

        #region Change logs

        public virtual Task<IList<PublicationChangeLog>> GetPublicationChangeLogsForEnvelopeAsync(Envelope envelope, bool isDeleted) =>
            _changeLogStore.GetPublicationChangeLogsForEnvelopeAsync(envelope, CancellationToken, isDeleted);

        /// <summary>
        /// The isDeleted flag controls both which envelopes are read and which of their logs are
        /// included.
        /// </summary>
        public virtual async Task<IList<PublicationChangeLog>> GetPublicationChangeLogsForSectionAsync(Section section, bool isDeleted)
        {
            var logs = new List<PublicationChangeLog>();
            foreach (var envelope in await _envelopeStore.GetEnvelopesAsync(section, isDeleted, CancellationToken))
            {
                logs.AddRange(await _changeLogStore.GetPublicationChangeLogsForEnvelopeAsync(envelope, CancellationToken, isDeleted));
            }
            // Sorting after collecting interleaves the logs of different envelopes by time, with
            // ties broken by ID.
            return logs.OrderBy(l => l.ChangeTimestamp).ThenBy(l => l.ID).ToList();
        }

        public virtual async Task<IList<PublicationChangeLog>> GetPublicationChangeLogsForSectionAndChildsAsync(Section section, bool isDeleted)
        {
            var logs = new List<PublicationChangeLog>(await GetPublicationChangeLogsForSectionAsync(section, isDeleted));
            // Recurses through the whole subtree, and each level sorts the merged list again.
            foreach (var child in await _sectionStore.GetChildSectionsAsync(section, CancellationToken, isDeleted))
            {
                logs.AddRange(await GetPublicationChangeLogsForSectionAndChildsAsync(child, isDeleted));
            }
            return logs.OrderBy(l => l.ChangeTimestamp).ThenBy(l => l.ID).ToList();
        }

        /// <summary>
        /// Every entry is stamped with the current local time and the acting user. The envelope
        /// must already have its ID.
        /// </summary>
        private Task<IdentityResult> LogAsync(Envelope envelope, ApplicationUser user, PublicationChangeEnum type, string oldValue, string newValue) =>
            _changeLogStore.CreateAsync(new PublicationChangeLog
            {
                EnvelopeId = envelope.ID,
                ChangeTypeId = (int)type,
                OldValue = oldValue,
                NewValue = newValue,
                ChangeUserId = user.Id,
                ChangeTimestamp = DateTime.Now
            }, CancellationToken);

        /// <summary>
        /// The invariant general format keeps logged dates the same whatever the server culture.
        /// </summary>
        private static string FormatDate(DateTime date) => date.ToString("G", DateTimeFormatInfo.InvariantInfo);

        #endregion

        #region Permissions

        /// <summary>
        /// The claims the user holds on the section: Owner, Approver and Read given to the user or
        /// to one of the user's groups on the section or above it, Read also from the section's
        /// read default; Structured for any of them; Confirmed when the section needs no approval.
        /// </summary>
        public virtual async Task<SectionClaimFlag> SolveSectionClaims(ApplicationUser user, Section section, IList<Section> sectionPath)
        {
            var claims = SectionClaimFlag.None;
            // Every source's flags are ORed together, so holding Read on the root and Approver on
            // the section gives Approver|Read before Complete runs.
            foreach (var source in await GetClaimSources(user, section, sectionPath)) claims |= source.Key;
            return Complete(claims, section);
        }

        /// <summary>
        /// The claims the group holds on the section, in the same way as for a user.
        /// </summary>
        public virtual async Task<SectionClaimFlag> SolveSectionClaims(ApplicationGroup group, Section section, IList<Section> sectionPath)
        {
            var claims = SectionClaimFlag.None;
            // A path that is passed in must end with the section itself, as GetPathWithSection
            // builds it. Unlike the user overload there is no administrator source, and the read
            // default comes in only through Complete.
            foreach (var pathSection in sectionPath ?? await GetPathWithSection(section))
            {
                claims |= ToClaims(await _permissionStore.GetPermissionIdsInSectionByGroupAsync(pathSection, group, CancellationToken));
            }
            return Complete(claims, section);
        }

        /// <summary>
        /// Where the user's permission on the section comes from, keyed by the permission: the
        /// section that gives it with the kind of the claim and its name. Without a source the
        /// section's own default answers.
        /// </summary>
        public virtual async Task<Dictionary<SectionClaimFlag, Dictionary<Section, KeyValuePair<string, string>>>> GrepSectionClaims(ApplicationUser user, Section section, SectionClaimFlag permission)
        {
            var found = new Dictionary<Section, KeyValuePair<string, string>>();
            foreach (var source in await GetClaimSources(user, section, null))
            {
                // For each section only its first matching source is kept. Sources come nearest
                // first, with user claims before group claims, so a user grant hides a group grant
                // on the same section.
                if (source.Key.HasFlag(permission) && !found.ContainsKey(source.Value.Key)) found.Add(source.Value.Key, source.Value.Value);
            }
            if (found.Count == 0)
            {
                // When nothing grants the permission, the section itself is reported as Section
                // Default with FORBID.
                found.Add(section, new KeyValuePair<string, string>(ClaimTypeSection, nameof(PublicationClaimName.FORBID)));
            }
            return new Dictionary<SectionClaimFlag, Dictionary<Section, KeyValuePair<string, string>>> { { permission, found } };
        }

        public virtual async Task<PublicationSectionPermissionFlag> ConvertSectionClaimFlagToPermissionFlag(ApplicationUser user, Section section)
        {
            // The flags are built from the combined claims. An approver also holds Read, which
            // ToClaims adds, so the result includes Read, ActualPublication, Approve,
            // HistorizedPublication, SectionLog and Structure.
            var claims = await SolveSectionClaims(user, section, null);
            var flag = PublicationSectionPermissionFlag.None;
            if (claims.HasFlag(SectionClaimFlag.Structured)) flag |= PublicationSectionPermissionFlag.Structure;
            if (claims.HasFlag(SectionClaimFlag.Read)) flag |= PublicationSectionPermissionFlag.Read | PublicationSectionPermissionFlag.ActualPublication;
            if (claims.HasFlag(SectionClaimFlag.Approver)) flag |= PublicationSectionPermissionFlag.Approve | PublicationSectionPermissionFlag.HistorizedPublication | PublicationSectionPermissionFlag.SectionLog;
            if (claims.HasFlag(SectionClaimFlag.Owner))
            {
                flag |= PublicationSectionPermissionFlag.Edit | PublicationSectionPermissionFlag.Create | PublicationSectionPermissionFlag.SectionLog
                        | PublicationSectionPermissionFlag.HistorizedPublication | PublicationSectionPermissionFlag.Permission
                        | PublicationSectionPermissionFlag.AddPublication | PublicationSectionPermissionFlag.AddSection;
                // Only a section with a parent can be deleted, even by an owner.
                if (section.ParentId != null) flag |= PublicationSectionPermissionFlag.Delete;
            }
            return flag;
        }

        /// <summary>
        /// The user's rights on the envelope from the claims on its section and the envelope's
        /// status: an approved envelope is read by every reader, the others by their requestor,
        /// owners and approvers. Approvers decide the status; the validator judges each move.
        /// </summary>
        public virtual async Task<PublicationEnvelopePermissionFlag> ConvertEnvelopeClaimFlagToPermissionFlag(ApplicationUser user, Envelope envelope)
        {
            var section = envelope.Section ?? await _sectionStore.FindByIdAsync(envelope.SectionID, CancellationToken);
            var claims = await SolveSectionClaims(user, section, null);
            var owner = claims.HasFlag(SectionClaimFlag.Owner);
            var approver = claims.HasFlag(SectionClaimFlag.Approver);
            // The requestor is matched by user ID, so the requestor keeps rights on their own
            // envelope without any claim on the section.
            var requestor = envelope.RequestorUserId == user.Id;
            var approved = envelope.StatusID == (int)EnvelopeStatusEnum.Approved;
            var flag = PublicationEnvelopePermissionFlag.None;
            if (approved) flag |= PublicationEnvelopePermissionFlag.ActualEnvelope;
            // Plain readers see only approved envelopes. A reader on an in-approval envelope that
            // someone else requested gets no flags at all.
            if (owner || approver || requestor || (approved && claims.HasFlag(SectionClaimFlag.Read))) flag |= PublicationEnvelopePermissionFlag.Read;
            if (owner || approver || requestor) flag |= PublicationEnvelopePermissionFlag.EnvelopeLog;
            // Editing, deleting and republishing belong to owners and the requestor; approvers
            // alone do not get them.
            if (owner || requestor) flag |= PublicationEnvelopePermissionFlag.Edit | PublicationEnvelopePermissionFlag.Delete | PublicationEnvelopePermissionFlag.Republicate;
            if (owner) flag |= PublicationEnvelopePermissionFlag.Move;
            if (approver)
            {
                flag |= PublicationEnvelopePermissionFlag.Approved | PublicationEnvelopePermissionFlag.Denied | PublicationEnvelopePermissionFlag.Historized
                        | PublicationEnvelopePermissionFlag.PublishedFrom | PublicationEnvelopePermissionFlag.PublishedTo | PublicationEnvelopePermissionFlag.DecissionReason;
            }
            return flag;
        }

        /// <summary>
        /// The flag's name is the permission name given to the store, and the users are handled one
        /// after another.
        /// </summary>
        public virtual Task<IdentityResult> AddToPermissionUsersInSectionAsync(IEnumerable<ApplicationUser> users, Section section, SectionClaimFlag permission) =>
            ForEach(users, user => _permissionStore.AddToPermissionToUserInSectionAsync(user, section, permission.ToString(), CancellationToken));

        public virtual Task<IdentityResult> RemoveFromPermissionUsersInSectionAsync(IEnumerable<ApplicationUser> users, Section section, SectionClaimFlag permission) =>
            ForEach(users, user => _permissionStore.RemoveFromPermissionUserInSectionAsync(user, section, permission.ToString(), CancellationToken));

        public virtual Task<IdentityResult> AddToPermissionGroupsInSectionAsync(IEnumerable<ApplicationGroup> groups, Section section, SectionClaimFlag permission) =>
            ForEach(groups, group => _permissionStore.AddToPermissionToGroupInSectionAsync(group, section, permission.ToString(), CancellationToken));

        public virtual Task<IdentityResult> RemoveFromPermissionGroupsInSectionAsync(IEnumerable<ApplicationGroup> groups, Section section, SectionClaimFlag permission) =>
            ForEach(groups, group => _permissionStore.RemoveFromPermissionGroupInSectionAsync(group, section, permission.ToString(), CancellationToken));

        /// <summary>
        /// Publication users of the repository who do not hold the permission on the section yet.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredUserIdsInSectionByPermissionForAddAsync(Repository repository, Section section, SectionClaimFlag permission)
        {
            var holders = await _permissionStore.GetUserIdsInSectionByPermissionAsync(section, permission.ToString(), CancellationToken);
            // Except drops current holders and also removes duplicates, so a user in the role both
            // directly and through a group is listed once.
            return (await _userManager.GetUsersInRoleRepoOrInGroupsAsync(repository, "Publication")).Select(u => u.Id).Except(holders).ToList();
        }

        /// <summary>
        /// Distinct, because the store may list the same holder more than once.
        /// </summary>
        public virtual async Task<IList<string>> GetFilteredUserIdsInSectionByPermissionForRemoveAsync(Repository repository, Section section, SectionClaimFlag permission) =>
            (await _permissionStore.GetUserIdsInSectionByPermissionAsync(section, permission.ToString(), CancellationToken)).Distinct().ToList();

        /// <summary>
        /// Publication groups of the repository that do not hold the permission on the section yet.
        /// </summary>
        public virtual async Task<IList<string>> GetFiltredGroupIdsInSectionByPermissionForAddAsync(Repository repository, Section section, SectionClaimFlag permission)
        {
            var holders = await _permissionStore.GetGroupIdsInSectionByPermissionAsync(section, permission.ToString(), CancellationToken);
            // Groups holding the Publication role in the repository, less the groups that already
            // hold the permission.
            return (await _groupManager.GetGroupsInRepoRoleAsync(repository, "Publication")).Select(g => g.Id).Except(holders).ToList();
        }

        public virtual async Task<IList<string>> GetFiltredGroupsIdsInSectionByPermissionForRemoveAsync(Repository repository, Section section, SectionClaimFlag permission) =>
            (await _permissionStore.GetGroupIdsInSectionByPermissionAsync(section, permission.ToString(), CancellationToken)).Distinct().ToList();

        /// <summary>
        /// Each claim of the user on the section with the section that gives it, the kind of the
        /// claim and its name, the nearest section first.
        /// </summary>
        private async Task<List<KeyValuePair<SectionClaimFlag, KeyValuePair<Section, KeyValuePair<string, string>>>>> GetClaimSources(ApplicationUser user, Section section, IList<Section> sectionPath)
        {
            var sources = new List<KeyValuePair<SectionClaimFlag, KeyValuePair<Section, KeyValuePair<string, string>>>>();
            // Sources without any flag are left out.
            void Add(SectionClaimFlag claims, Section from, string type, string name)
            {
                if (claims != SectionClaimFlag.None) sources.Add(new(claims, new(from, new(type, name))));
            }
            var repository = await _context.Repositories.FindAsync(new object[] { section.RepositoryId }, CancellationToken);
            // A repository administrator gets a source on the section itself with the User flag
            // and the name Owner, ahead of all others.
            if (repository != null && await _userManager.IsInRoleRepoWithGroupsAsync(user, repository, RepositoryRoles.AdminRepository))
            {
                Add(SectionClaimFlag.User, section, ClaimTypeUser, nameof(PublicationClaimName.Owner));
            }
            // The user's groups are loaded once and checked on every section of the path.
            var groups = await _groupManager.GetGroupsInUserAsync(user);
            // The path runs from the root down to the section, so reversing it puts the section
            // first. User grants on a section come before that section's group grants.
            foreach (var pathSection in (sectionPath ?? await GetPathWithSection(section)).Reverse())
            {
                var userClaims = ToClaims(await _permissionStore.GetPermissionIdsInSectionByUserAsync(pathSection, user, CancellationToken));
                // The name is Owner when the grants include Owner and ALLOW otherwise, so an
                // Approver grant is named ALLOW.
                Add(userClaims, pathSection, ClaimTypeUser, userClaims.HasFlag(SectionClaimFlag.Owner) ? nameof(PublicationClaimName.Owner) : nameof(PublicationClaimName.ALLOW));
                foreach (var group in groups)
                {
                    var groupClaims = ToClaims(await _permissionStore.GetPermissionIdsInSectionByGroupAsync(pathSection, group, CancellationToken));
                    Add(groupClaims, pathSection, ClaimTypeGroup, groupClaims.HasFlag(SectionClaimFlag.Owner) ? nameof(PublicationClaimName.Owner) : nameof(PublicationClaimName.ALLOW));
                }
            }
            // The read default comes last and always points at the section itself, not at an
            // ancestor.
            if (section.DefaultReadAllowed == true) Add(SectionClaimFlag.Read, section, ClaimTypeSection, nameof(PublicationClaimName.ALLOW));
            return sources;
        }

        private async Task<List<Section>> GetPathWithSection(Section section)
        {
            var path = await GetParentPathAsync(section);
            path.Add(section);
            return path;
        }

        /// <summary>
        /// Relation types as claims: the type IDs follow <see cref="PublicationRelationEnum"/>.
        /// </summary>
        private static SectionClaimFlag ToClaims(IEnumerable<int> relationTypeIds)
        {
            var claims = SectionClaimFlag.None;
            foreach (var id in relationTypeIds)
            {
                // Owner and Approver each bring Read with them, and unknown IDs add nothing. The
                // IDs [Owner, Read] give Owner|Read.
                claims |= (PublicationRelationEnum)id switch
                {
                    PublicationRelationEnum.Owner => SectionClaimFlag.Owner | SectionClaimFlag.Read,
                    PublicationRelationEnum.Approver => SectionClaimFlag.Approver | SectionClaimFlag.Read,
                    PublicationRelationEnum.Read => SectionClaimFlag.Read,
                    _ => SectionClaimFlag.None
                };
            }
            return claims;
        }

        private static SectionClaimFlag Complete(SectionClaimFlag claims, Section section)
        {
            // The read default is added even when there are no grants.
            if (section.DefaultReadAllowed == true) claims |= SectionClaimFlag.Read;
            // Structured is decided before Confirmed is added. A section with no grants, no read
            // default and a null ApproveRequired therefore gives Confirmed alone, without
            // Structured.
            if (claims != SectionClaimFlag.None) claims |= SectionClaimFlag.Structured;
            if (section.ApproveRequired != true) claims |= SectionClaimFlag.Confirmed;
            return claims;
        }

        private static async Task<IdentityResult> ForEach<T>(IEnumerable<T> items, Func<T, Task> action)
        {
            // Each action is awaited before the next one starts, so they run in order.
            foreach (var item in items) await action(item);
            return IdentityResult.Success;
        }

        #endregion

        public void Dispose() => _disposed = true;

        protected void ThrowIfDisposed()
        {
            // The type name in the exception is that of the actual class, which may be a subclass.
            if (_disposed) throw new ObjectDisposedException(GetType().Name);
        }
    }
}
