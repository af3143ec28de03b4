using System.Collections.Generic;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// The repository tree's changes to the model: a node moved under another parent, the siblings
    /// of one kind put in a new order, an element or a package copied beside itself.
    /// </summary>
    public partial class ModelManager
    {
        /// <summary>
        /// Puts the node under the parent: a package under a package, an element or a diagram under
        /// a package or an element, an attribute or an operation under an element. False when the
        /// parent cannot hold the node.
        /// </summary>
        public async Task<bool> MoveArtifactAsync(int repoId, RepoTreeBranch node, RepoTreeBranch parent,
            IObjectModelValidator objectValidator, ControllerContext controllerContext)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            var package = parent as RepoTreeBranchPackage;
            var element = parent as RepoTreeBranchElement;
            var packageId = package?.ID ?? element?.PackageID ?? 0;
            var parentId = element?.ID ?? 0;
            switch (node)
            {
                case RepoTreeBranchPackage when package != null:
                    await eaStore.MovePackageAsync(node.Guid, package.ID, objectValidator, controllerContext);
                    return true;
                case RepoTreeBranchElement when package != null || element != null:
                    await eaStore.MoveElementAsync(node.Guid, parentId, packageId, objectValidator, controllerContext);
                    return true;
                case RepoTreeBranchDiagram when package != null || element != null:
                    await eaStore.MoveDiagramAsync(node.Guid, parentId, packageId, objectValidator, controllerContext);
                    return true;
                case RepoTreeBranchAttribute when element != null:
                    await eaStore.MoveAttributeAsync(node.Guid, parentId, packageId, objectValidator, controllerContext);
                    return true;
                case RepoTreeBranchOperation when element != null:
                    await eaStore.MoveOperationAsync(node.Guid, parentId, packageId, objectValidator, controllerContext);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gives the siblings of the node's kind, listed by GUID, their places in the list's order.
        /// </summary>
        public Task ReorderArtifactsAsync(int repoId, RepoTreeBranch node, List<string> ordered, ControllerContext controllerContext)
        {
            var eaStore = EnterpriseArchitectStoreFactory.Resolve(repoId);
            return node switch
            {
                RepoTreeBranchPackage => eaStore.ReorderPackageListAsync(ordered, controllerContext),
                RepoTreeBranchElement => eaStore.ReorderElementListAsync(ordered, controllerContext),
                RepoTreeBranchDiagram => eaStore.ReorderDiagramListAsync(ordered, controllerContext),
                RepoTreeBranchAttribute => eaStore.ReorderAttributeListAsync(ordered, controllerContext),
                _ => eaStore.ReorderOperationListAsync(ordered, controllerContext)
            };
        }

        /// <summary>
        /// Copies the element or the package with all it holds beside the original; the copy's GUID.
        /// </summary>
        public Task<string> CloneArtifactAsync(int repoId, string guid, ModelType type, ControllerContext controllerContext)
        {
            return _dcomRepository.CloneArtefact(repoId, guid, type, controllerContext);
        }
    }
}
