using System.Drawing;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Models.RepositoryViewModels;
using Repository = Calvovia.AspNetCore.Identity.Repository;

namespace EaInfoportT3.Controllers
{
    public partial class ModelController
    {
        /// <summary>
        /// The diagram for the position editor: its image and the places of its elements in
        /// diagram coordinates, the numbers Repository/UpdateDiagramPosition takes back. The image is
        /// named by its path under the web root, as the page links it.
        /// </summary>
        private async Task<ModelDiagramMV> GetDiagramData(ApplicationUser user, Repository repository, string guid)
        {
            var branch = (RepoTreeBranchDiagram)_treeManager.GetDetail(repository.Id, guid, DetailProperty.Basic);
            var (image, size, scale) = _treeManager.GetDiagramImage(repository.Id, guid, repository.ArchiveDiagramCount);
            var diagram = new RepoTreeNodeDiagram
            {
                Guid = branch.Guid,
                ID = branch.ID,
                ParentID = branch.ParentID,
                Name = branch.Name,
                Type = branch.Type,
                Stereotype = branch.Stereotype,
                Image = image?.Replace(_hostingEnvironment.WebRootPath ?? _hostingEnvironment.ContentRootPath, ""),
                ImageSize = size,
                DiagramPositions = await _modelManager.GetDiagramPositionsAsync(repository.Id, guid)
            };

            return new ModelDiagramMV
            {
                Diagram = diagram,
                Offset = new Point(),
                Scale = scale,
                SelectList = await _modelManager.GetAllLists(repository.Id, ModelType.Diagram)
            };
        }
    }
}
