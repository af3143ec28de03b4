using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.Models;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Deleting, diagram placement and the links of an element to its composite diagram, its
    /// classifier or the operation it calls; and the select lists of the model forms.
    /// </summary>
    public partial class ModelManager
    {
        /// <summary>
        /// The select lists of the form of the given kind, by field name: the tagged value form
        /// picks the predefined type of the value, the element and diagram forms an MDG type.
        /// </summary>
        public Task<IDictionary<string, IDictionary<string, string>>> GetAllLists(int repoId, ModelType type)
        {
            IDictionary<string, IDictionary<string, string>> lists = new Dictionary<string, IDictionary<string, string>>();
            if (type == ModelType.TaggedValue)
            {
                lists.Add(ModelEntityTaggedValue.TaggedValueEnum, Enum.GetNames<TaggedValueEnum>().ToDictionary(name => name, name => name));
            }
            else if (type is ModelType.Element or ModelType.Diagram)
            {
                // The MDG technologies' types ("technology::type"): none is known to the portal.
                lists.Add(ModelEntityElement.MDGTechnologyType, new Dictionary<string, string>());
            }

            return Task.FromResult(lists);
        }

        /// <summary>
        /// Keeps the uploaded file as the item's document: linked to it, or as an external
        /// document; the kind is written as the document's type.
        /// </summary>
        public async Task<IdentityResult> UploadDocument(int repoId, string guid, IFormFile file, bool linked, bool external)
        {
            using var content = new MemoryStream();
            await file.CopyToAsync(content);
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            await repo.SaveDocumentAsync(guid, Path.GetFileName(file.FileName), content.ToArray(),
                external ? "ExternalDocument" : linked ? "LinkedDocument" : "Document");
            return IdentityResult.Success;
        }

        public Task DeleteArtifactAsync(int repoId, string guid, IDictionary<string, string> keys, DetailKind kind,
            IObjectModelValidator objectValidator, ControllerContext controllerContext)
        {
            return _dcomRepository.DeleteArtefact(repoId, guid, keys, kind, controllerContext);
        }

        public Task<IdentityResult> AddElementOnDiagram(int repoId, string diagramGuid, string elementGuid, Rectangle position,
            IObjectModelValidator objectValidator, ControllerContext controllerContext)
        {
            return Task.FromResult(_dcomRepository.AddElementOnDiagram(repoId, diagramGuid, elementGuid, position, controllerContext)
                ? IdentityResult.Success
                : IdentityResult.Failed(new IdentityError { Description = "Not added" }));
        }

        /// <summary>
        /// Shows or hides the icon of the element on the diagram through the HideIcon entry of its
        /// style.
        /// </summary>
        public async Task<IdentityResult> AddHideIconIntoDiagramObjectByBool(int repoId, string diagramGuid, string elementGuid,
            bool hideIcon, ControllerContext controllerContext)
        {
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            var diagram = await repo.GetDiagramAsync(diagramGuid);
            var element = await repo.GetElementAsync(elementGuid);
            var diagramObject = diagram == null || element == null
                ? null
                : (await diagram.GetDiagramObjectsAsync()).FirstOrDefault(o => o.ObjectID == element.Id);
            if (diagramObject == null)
            {
                return IdentityResult.Failed(new IdentityError { Description = "Not on the diagram" });
            }

            var style = string.Join("", (diagramObject.Style ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Where(entry => !entry.StartsWith("HideIcon=", StringComparison.Ordinal)).Select(entry => entry + ";"));
            diagramObject.Style = style + (hideIcon ? "HideIcon=1;" : "HideIcon=0;");
            await diagramObject.UpdateAsync();
            return IdentityResult.Success;
        }

        /// <summary>
        /// The places of the diagram's elements, in diagram coordinates.
        /// </summary>
        public async Task<IList<EaInfoportT3.Services.Repository.DiagramPosition>> GetDiagramPositionsAsync(int repoId, string diagramGuid)
        {
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            var positions = new List<EaInfoportT3.Services.Repository.DiagramPosition>();
            foreach (var diagramObject in await (await repo.GetDiagramAsync(diagramGuid)).GetDiagramObjectsAsync())
            {
                var element = await repo.GetElementAsync(diagramObject.ObjectID);
                positions.Add(new EaInfoportT3.Services.Repository.DiagramPosition { ObjectGUID = element?.Guid, ObjectID = diagramObject.ObjectID, Rectangle = diagramObject.Rectangle });
            }

            return positions;
        }

        /// <summary>
        /// Makes the diagram the element's composite diagram; without a diagram, a new one named
        /// after the element is made in its package.
        /// </summary>
        public Task SetCompositeDiagram(int repoId, string diagramGuid, string elementGuid)
        {
            return _dcomRepository.SetCompositeDiagram(repoId, diagramGuid, elementGuid);
        }

        /// <summary>
        /// Makes the element with the given id the classifier of the element (the behaviour a
        /// call behaviour action calls).
        /// </summary>
        public async Task EditActionForBehaviour(int repoId, int classifierId, string elementGuid)
        {
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            var classifier = await repo.GetElementAsync(classifierId);
            var element = await repo.GetElementAsync(elementGuid);
            element.Classifier = classifierId;
            element.ClassifierGuid = classifier?.Guid;
            await element.UpdateAsync();
        }

        /// <summary>
        /// Makes the operation the one the call operation action calls.
        /// </summary>
        public async Task EditActionForOperation(int repoId, string operationGuid, string elementGuid, ControllerContext controllerContext)
        {
            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repoId);
            var element = await repo.GetElementAsync(elementGuid);
            element.ClassifierGuid = operationGuid;
            await element.UpdateAsync();
        }
    }
}
