/*
 * Serves the pages for viewing, adding, editing and deleting tagged values on connectors, plus
 * grouped attribute and operation lists for elements. Each tag action resolves the signed-in user,
 * checks an access flag with GetpermissionByConnectorId for the connector, then resolves the store
 * for the user's repository. GET actions build a ModelMV that carries the connector id in Guid and
 * the PropertyID and ElementGuid in Keys, and render a named Razor view. POST actions read those
 * keys back, write through the store or _modelManager, and show the form again when ModelState has
 * errors. Otherwise they redirect to the start element's repository page, or to
 * Detail_ConnectorTag when no ElementGuid is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using EaInfoportT3.Forest.EnterpriseArchitect;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.EA.Models.RepositoryNode;
using EaInfoportT3.Services.Repository;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Authorization;
using Calvovia.AspNetCore.Model;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Mvc.Filters;
using EaInfoportT3.Extensions;


namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Shows the edit form for one tagged value of a connector and requires the Edit flag; a
        /// PropertyID that matches no tag yields 404.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> EditConnectorTag(Int32 connectorId = 0, Int32 view = 0, Int32 propertyId = 0)
        {
            try
            {
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }
                // Permission is checked against the connector, and a missing Edit flag returns 401
                // before the store is touched.
                var requestedAccessLevel = await GetpermissionByConnectorId(user, connectorId);

                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Edit)) {
                    return Unauthorized();
                }

                // The store comes from the user's own RepositoryId, so the connector id is only
                // looked up inside that repository.
                var eaStore = _eaStoreFactory.Resolve(user.RepositoryId);
                // The connector's start object id is loaded so that the owning element's Guid can
                // go into Keys and serve as the redirect target after saving.
                var eaConnectorStart = await eaStore.LoadConnectorStartObjectIdAsync(connectorId); 

                var element = await eaStore.LoadElementItemAsync<Int32>(eaConnectorStart);
                
                // Only ID is filled in on this RepoConnector; the loader receives it alongside the
                // connector id.
                var dummyConnector = new RepoConnector(null) {
                    ID = connectorId
                };
                var elements = await eaStore.LoadConnectorTaggedValuesListAsync<Int32>(connectorId, dummyConnector);
                // Takes the first tag whose PropertyID, read with 0 as the fallback and cast to
                // int, equals the requested id; for example propertyId 7 selects the tag whose
                // PropertyID is 7.
                var getLeaf = elements.FirstOrDefault(t => (int)t.Properties.GetValueOrDefaultInfoport("PropertyID", 0) == propertyId);

                if (getLeaf == null){
                    return NotFound();
                }

                // Keys carry PropertyID and ElementGuid through the form so the POST can find the
                // tag and the redirect target. ElementGuid is empty when no start element was
                // loaded.
                var data = new ModelMV(){
                    Guid = connectorId.ToString(),
                    Type = ModelType.ConnectorTag,
                    Kind = DetailKind.TaggedValue,
                    View = view,
                    Keys = new Dictionary<string, string>{
                        {ModelEntityTaggedValue.PropertyID, propertyId.ToString()},
                        {"ElementGuid", element?.Guid ?? string.Empty}
                    },
                    InputData = getLeaf.Properties,
                };
                
                return View("/Views/Model/ConnectorTagEdit.cshtml", data);
            }
            catch (Exception e) {
                // Any exception from the lookups or the store is logged with the controller and
                // action names and answered with a bare 500.
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, nameof(EditConnectorTag));
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Saves the values posted from the edit form, after the anti-forgery token is validated
        /// and the Edit flag is checked.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> EditConnectorTagData(ModelMV modelData)
        {
            try {
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }
                // Guid holds the connector id as decimal text. int.Parse throws on anything else,
                // and the catch below turns that into 500.
                var requestedAccessLevel = await GetpermissionByConnectorId(user, int.Parse(modelData.Guid));

                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Edit)) {
                    return Unauthorized();
                }

                // A missing or non-numeric PropertyID key returns 404 before anything is written.
                if (!modelData.Keys.TryGetValue(ModelEntityTaggedValue.PropertyID, out var propertyIdStr) || !int.TryParse(propertyIdStr, out var propertyId))
                {
                    return NotFound();
                }

                var eaStore = _eaStoreFactory.Resolve(user.RepositoryId);
                // Copies OutputData into a new Dictionary<string, object> for the save call; for
                // example {"Value":"x"} becomes {"Value":(object)"x"}.
                var output = modelData.OutputData.Select(kvp => new { key = kvp.Key, val = kvp.Value as object}).ToDictionary(item => item.key, item => item.val);

                // ObjectValidator and ControllerContext go to the save, and the next check reads
                // ModelState afterwards to decide between showing the form again and redirecting.
                await eaStore.SaveConnectorTaggedValuePropAsync(int.Parse(modelData.Guid), propertyId, output, ObjectValidator, ControllerContext);
                // On validation errors the stored tag is reloaded to refill InputData. If it is
                // not found, the posted values are shown instead.
                if (ModelState.ErrorCount > 0){
                    // Unlike the GET actions, this load passes no connector object.
                    var elements = await eaStore.LoadConnectorTaggedValuesListAsync<Int32>(int.Parse(modelData.Guid));
                    var getLeaf = elements.FirstOrDefault(t => (int)t.Properties.GetValueOrDefaultInfoport("PropertyID", 0) == propertyId);

                    modelData.InputData = getLeaf?.Properties ?? modelData.OutputData.Select(kvp => new { key = kvp.Key, val = kvp.Value as object}).ToDictionary(item => item.key, item => item.val);
                    return View("/Views/Model/ConnectorTagEdit.cshtml", modelData);
                }

                // When the key is absent, elementGuid is null, so the redirect goes to
                // Detail_ConnectorTag.
                modelData.Keys.TryGetValue("ElementGuid", out var elementGuid);
                if (!string.IsNullOrEmpty(elementGuid)){
                    // A view of 0 is left out of the route values, so the index URL then has no
                    // view parameter.
                    if (modelData.View == 0){
                        return RedirectToAction("Index", "Repository", new { guid = elementGuid });
                    }
                    else {
                        return RedirectToAction("Index", "Repository", new { guid = elementGuid, view = modelData.View });
                    }
                }
                else{
                    return RedirectToAction("Detail_ConnectorTag", new { connectorId = modelData.Guid, view = modelData.View });
                }
            }
            catch (Exception e) {
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: POST", GetType().Name, nameof(EditConnectorTagData));
                return StatusCode(500);
            }

        }

        /// <summary>
        /// Shows an empty add form and requires the Create flag. InputData starts with empty
        /// Property and Value entries, and Keys holds only ElementGuid because no PropertyID exists
        /// yet.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> AddConnectorTag(Int32 connectorId = 0, Int32 view = 0){
            try{
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }
                var requestedAccessLevel = await GetpermissionByConnectorId(user, connectorId);

                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Create)) {
                    return Unauthorized();
                }

                var eaStore = _eaStoreFactory.Resolve(user.RepositoryId);
                var eaConnectorStart = await eaStore.LoadConnectorStartObjectIdAsync(connectorId); 

                var element = await eaStore.LoadElementItemAsync<Int32>(eaConnectorStart);

                var data = new ModelMV() {
                    Guid = connectorId.ToString(),  
                    Type = ModelType.ConnectorTag,
                    Kind = DetailKind.TaggedValue,
                    View = view,
                    Keys = new Dictionary<string, string>{
                        {"ElementGuid", element?.Guid ?? string.Empty}
                    },
                    InputData = new Dictionary<string, object>() {
                        {ModelEntityTaggedValue.Property, string.Empty},
                        {ModelEntityTaggedValue.Value, string.Empty}
                    }
                };
                return View("/Views/Model/ConnectorTagAdd.cshtml", data);
            }
            catch (Exception e) {
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, nameof(AddConnectorTag));
                return StatusCode(500);
            }
        }

        /// <summary>
        /// Creates a tagged value under the connector through _modelManager, then goes to the new
        /// tag's edit page or back to the list.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> AddConnectorTagData(ModelMV modelData)
        {
            try {                
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }
                var requestedAccessLevel = await GetpermissionByConnectorId(user, int.Parse(modelData.Guid));

                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Create)) {
                    return Unauthorized();
                }
                // Passes the connector id as a string, Connector as the parent kind and
                // TaggedValue as the child kind. The returned dictionary is read below for the new
                // PropertyID.
                var result = await _modelManager.CreateArtifactAsync(user.RepositoryId, modelData.Guid, DetailKind.Connector, DetailKind.TaggedValue, modelData.OutputData, user, ObjectValidator, ControllerContext);
                if (ModelState.ErrorCount > 0){
                    // Copies the posted values back into InputData so the add form shows again
                    // what the user entered.
                    modelData.InputData = modelData.OutputData.Select(kvp => new { key = kvp.Key, val = kvp.Value as object}).ToDictionary(item => item.key, item => item.val);
                    return View("/Views/Model/ConnectorTagAdd.cshtml", modelData);
                }
                
                // A numeric PropertyID in the result leads to the new tag's edit page, for example
                // propertyId 12 gives EditConnectorTag with propertyId=12. A null result or a
                // missing or non-numeric id falls through to Detail_ConnectorTag.
                if (result != null && result.TryGetValue(ModelEntityTaggedValue.PropertyID, out var propertyIdStr) && int.TryParse(propertyIdStr, out var propertyId))
                {
                    return RedirectToAction("EditConnectorTag", new { connectorId = modelData.Guid, view = modelData.View, propertyId });
                }
                return RedirectToAction("Detail_ConnectorTag", new { connectorId = modelData.Guid, view = modelData.View });
            }
            catch (Exception e) {
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: POST", GetType().Name, nameof(AddConnectorTagData));
                return StatusCode(500);
            }

        }

        /// <summary>
        /// Shows a delete confirmation using the same tag lookup as EditConnectorTag, but it
        /// requires the Delete flag and renders the delete view.
        /// </summary>
        [HttpGet]
        public async Task<IActionResult> DeleteConnectorTag(Int32 connectorId = 0, Int32 view = 0, Int32 propertyId = 0){
             try{
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }
                var requestedAccessLevel = await GetpermissionByConnectorId(user, connectorId);

                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Delete)) {
                    return Unauthorized();
                }

                var eaStore = _eaStoreFactory.Resolve(user.RepositoryId);
                var eaConnectorStart = await eaStore.LoadConnectorStartObjectIdAsync(connectorId); 

                var element = await eaStore.LoadElementItemAsync<Int32>(eaConnectorStart);
                
                var dummyConnector = new RepoConnector(null) {
                    ID = connectorId
                };
                var elements = await eaStore.LoadConnectorTaggedValuesListAsync<Int32>(connectorId, dummyConnector);
                var getLeaf = elements.FirstOrDefault(t => (int)t.Properties.GetValueOrDefaultInfoport("PropertyID", 0) == propertyId);

                if (getLeaf == null){
                    return NotFound();
                }

                var data = new ModelMV(){
                    Guid = connectorId.ToString(),
                    Type = ModelType.ConnectorTag,
                    Kind = DetailKind.TaggedValue,
                    View = view,
                    Keys = new Dictionary<string, string>{
                        {ModelEntityTaggedValue.PropertyID, propertyId.ToString()},
                        {"ElementGuid", element?.Guid ?? string.Empty}
                    },
                    InputData = getLeaf.Properties,
                };
                
                return View("/Views/Model/ConnectorTagDelete.cshtml", data);
            }
            catch (Exception e) {
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: GET", GetType().Name, nameof(DeleteConnectorTag));
                return StatusCode(500);
            }

        }

        /// <summary>
        /// Deletes the confirmed tag after the anti-forgery token is validated and the Delete flag
        /// is checked for the connector.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public async Task<IActionResult> DeleteConnectorTagData(ModelMV modelData)
        {
            try {                
                var user = await _userManager.GetUserAsync(User);
                if (user == null) {
                    return Unauthorized();
                }

                var requestedAccessLevel = await GetpermissionByConnectorId(user, int.Parse(modelData.Guid));
                if (!requestedAccessLevel.HasFlag(ModelAccessFlag.Delete)) {
                    return Unauthorized();
                }

                // The whole Keys dictionary, including PropertyID and ElementGuid, goes to
                // DeleteArtifactAsync. ModelState is not read afterwards, so the redirect follows
                // in every case where no exception is thrown.
                await _modelManager.DeleteArtifactAsync(user.RepositoryId, modelData.Guid, modelData.Keys, DetailKind.TaggedValue, ObjectValidator, ControllerContext);
                // Uses the same redirect rule as the edit POST: the element page with or without a
                // view, else the connector's tag list.
                modelData.Keys.TryGetValue("ElementGuid", out var elementGuid);
                if (!string.IsNullOrEmpty(elementGuid)){
                    if (modelData.View == 0){
                        return RedirectToAction("Index", "Repository", new { guid = elementGuid });
                    }
                    return RedirectToAction("Index", "Repository", new { guid = elementGuid, view = modelData.View });
                }
                return RedirectToAction("Detail_ConnectorTag", new { connectorId = modelData.Guid, view = modelData.View });
            }
            catch (Exception e) {
                _logger.LogError(e, "Controller: {Name}, Action: {Action}, Type: POST", GetType().Name, nameof(DeleteConnectorTagData));
                return StatusCode(500);
            }

        }

        /// <summary>
        /// Lists an element's attributes grouped by stereotype. The permission flags set which
        /// edit, create and delete controls the view may offer. The async calls are awaited with
        /// .Result, and exceptions here go to the framework rather than being logged as in the tag
        /// actions.
        /// </summary>
        public IActionResult Detail_Attribute(String guid = "" , Int32 view = 0){
            var user = _userManager.GetUserAsync(User).Result;
            var getUserPermission = GetpermissionByGuid(user, guid).Result;
            // Detail_Leaf is asked for the Attributes part of the element, and its Detail is cast
            // to RepoDetailElement<String> to reach the list.
            var test = _treeManager.Detail_Leaf<DetailProperty, String>(user.RepositoryId, DetailProperty.Attributes, guid, user, User);
            // The group key is "Attribute" when the stereotype has at most one character, with
            // null read as "". Longer stereotypes form their own groups; for example "" gives
            // "Attribute" and "enum" gives "enum".
            var grouping = ((RepoDetailElement<String>)test.Detail).Attributes.GroupBy(t => ((String)t["Stereotype"] ?? "").Count() <= 1 ? "Attribute" : ((String)t["Stereotype"] ?? ""), t => t);

            return View(new ElementPropertyOperationViewModel(){
                Guid = guid,
                View = view,
                Editable = getUserPermission.HasFlag(ModelAccessFlag.Edit),
                Creatable = getUserPermission.HasFlag(ModelAccessFlag.Create),
                Deletable =getUserPermission.HasFlag(ModelAccessFlag.Delete),
                Detail = grouping, 
                RepoDetailBundle = test.RepoDetailBundle,
                RepoPropertyBundle = test.RepoPropertyBundle
            });
        }

        /// <summary>
        /// Works like Detail_Attribute but lists the element's operations.
        /// </summary>
        public IActionResult Detail_Operation(String guid = "" , Int32 view = 0){
            var user = _userManager.GetUserAsync(User).Result;
            var getUserPermission = GetpermissionByGuid(user, guid).Result;

            var test = _treeManager.Detail_Leaf<DetailProperty, String>(user.RepositoryId, DetailProperty.Operations, guid, user, User);
            // Uses the same key rule as the attributes: a stereotype of at most one character
            // falls into "Operation", for example null gives "Operation" and "create" gives
            // "create".
            var grouping = ((RepoDetailElement<String>)test.Detail).Operations.GroupBy(t => ((String)t["Stereotype"] ?? "").Count() <= 1 ? "Operation" : ((String)t["Stereotype"] ?? ""), t => t);

            return View(new ElementPropertyOperationViewModel(){
                Guid = guid,
                View = view,
                Editable = getUserPermission.HasFlag(ModelAccessFlag.Edit),
                Creatable = getUserPermission.HasFlag(ModelAccessFlag.Create),
                Deletable =getUserPermission.HasFlag(ModelAccessFlag.Delete),
                Detail = grouping, 
                RepoDetailBundle = test.RepoDetailBundle,
                RepoPropertyBundle = test.RepoPropertyBundle
            });
        }
    }
}
