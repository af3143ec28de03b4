/*
 * Controller actions that render the detail tabs of a repository item: tagged values, connector
 * tags, connectors, scenarios, constraints, files, risks, efforts, resources, requirements,
 * issues, tests, metrics, structured scenarios and operation parameters. Each action first blocks
 * on the user manager to get the signed-in user, then asks for that user's permission flags on the
 * item (by GUID, or by connector id for connector tags). It loads the tab data through the tree
 * manager's Detail_Leaf, the Enterprise Architect store or GetOperationParams. It turns the Edit,
 * Create and Delete flags into booleans on the view model and returns the default view for the
 * action. The two tagged-value actions also group entries by the text before "::" in their Name.
 */
using Calvovia.EA.Models.RepositoryNode;
using System;
using System.Collections.Generic;
using System.Linq;
using Calvovia.AspNetCore.Model;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using Calvovia.Models.Infoport;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Calvovia.AspNetCore.Identity;
using EaInfoportT3.Services.Repository;
using EaInfoportT3.Models.DynamicDetailDynamicItems;
using EaInfoportT3.Models.RepositoryViewModels;
using Calvovia.Models.DynamicDetailDynamicItems;

namespace EaInfoportT3.Controllers
{
    public partial class RepositoryController : CalvoviaController
    {
        /// <summary>
        /// Builds the tagged-value tab for the element with this GUID. Tags are grouped by the
        /// prefix of their Name, and the view model carries the grouped dictionaries plus the
        /// bundles from Detail_Leaf.
        /// </summary>
        public IActionResult Detail_TaggedValue(string guid = "", int view = 0)
        {
            // The variable holds the signed-in user, not an id; its RepositoryId property selects
            // the repository for every call below. Because .Result is used, the request thread
            // waits for each async call to finish.
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            // The permission flags are resolved once and reused below for the Editable, Creatable
            // and Delete flags in the view model.
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            // Only the TaggedValues part of the element detail is requested; the Detail is cast to
            // RepoDetailElement<string> next, and the cast throws if Detail_Leaf returns another
            // type.
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.TaggedValues, guid, RepositoryId, User);
            // GroupBy with an element selector: the key is the Name prefix and each element is
            // rebuilt as a new dictionary. The result is a sequence of groups of dictionaries, not
            // the original tag objects.
            var detailSource = ((RepoDetailElement<string>)data.Detail).TaggedValues
                .GroupBy(t =>
                {
                    // A missing (null) Name becomes "", which splits into one part and so lands in
                    // "Default". For example, "Security::Level" is keyed "Security", while "Owner"
                    // is keyed "Default".
                    if ((((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None).Length > 1))
                        return ((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None)[0];
                    else
                        return "Default";
                }
             , t => t.Select(i =>
             {
                 // Only the Name entry is rewritten, to the text after the first "::"; every other
                 // key keeps its value. For example, "Security::Level" becomes Name "Level". For
                 // "a::b::c" the key is "a" and Name becomes "b", so "c" is dropped.
                 var tmp = new KeyValuePair<string, object>(i.Key, (((string)(t["Name"] ?? ""))
                     .Split("::", StringSplitOptions.None).Length > 1 && i.Key == "Name") ?
                     ((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None)[1] : t[i.Key]);
                 return tmp;
             }).ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
            // Editable, Creatable and Deletable each test one flag independently, so any
            // combination of the three is possible.
            return View(new ElementPropertyOperationViewModel
            {
                Guid = guid,
                View = view,
                Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit),
                Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create),
                Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete),
                Detail = detailSource,
                RepoDetailBundle = data.RepoDetailBundle,
                RepoPropertyBundle = data.RepoPropertyBundle
            });
        }
        /// <summary>
        /// Builds the tagged-value tab for a connector, which is addressed by its numeric id rather
        /// than a GUID. The grouping is the same as in Detail_TaggedValue, but the bundles come
        /// from the infoport manager instead of Detail_Leaf.
        /// </summary>
        public IActionResult Detail_ConnectorTag(int connectorId = 0,int view=0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            // Permissions are looked up by connector id, because this action receives no GUID.
            var modelPermissionFlag = GetpermissionByConnectorId(RepositoryId, connectorId).Result;
            // The store is resolved for the user's repository, so the tags are read from that
            // repository only.
            IEnterpriseArchitectStore eaStore = _eaStoreFactory.Resolve(RepositoryId.RepositoryId);
            // A connector object with only its ID set is all the load call receives here; no other
            // connector fields are filled in first.
            RepoConnector con = new RepoConnector(null);
            con.ID = connectorId;
            var data = eaStore.LoadConnectorTaggedValuesListAsync(connectorId, con).Result;
            // Detail and property bundles are requested for DetailKind.Element with the
            // "Attribute" category and an empty last argument. This is the layout the view uses to
            // lay out the connector tags.
            var detailBundles = _infoportManager.GetDetailBundlesWithItemsByUser(RepositoryId, DetailKind.Element, "Attribute", "");
            var onOffBundles = _infoportManager.GetPropertyBundlesWithItemsByUser(RepositoryId, User, DetailKind.Element, "Attribute", "");
            // Each tag's Properties are flattened to strings before grouping, and null values
            // become "". The Name cast to string inside the grouping therefore always sees text.
            var detailSource = data.Select(t => t.Properties
                .ToDictionary(kvp => kvp.Key, kvp => kvp.Value?.ToString() ?? string.Empty))
                .GroupBy(t =>
                {
                    // The same Name split as in Detail_TaggedValue: a prefix before "::" chooses
                    // the group, and anything else goes to "Default".
                    if ((((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None).Length > 1))
                        return ((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None)[0];
                    else
                        return "Default";
                }, t => t.Select(i =>
                {
                    // Name is replaced by the segment after the first "::", and the other
                    // properties are copied unchanged into the new dictionary.
                    var tmp = new KeyValuePair<string, object>(i.Key, (((string)(t["Name"] ?? ""))
                        .Split("::", StringSplitOptions.None).Length > 1 && i.Key == "Name") ?
                        ((string)(t["Name"] ?? "")).Split("::", StringSplitOptions.None)[1] : t[i.Key]);
                    return tmp;
                }).ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
            // The connector id is written into Guid as text, so the view gets an identifier in the
            // same field as the GUID-based tabs.
            return View(new ElementPropertyOperationViewModel
            {
                Guid = connectorId.ToString(),
                View = view,
                Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit),
                Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create),
                Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete),
                Detail = detailSource,
                RepoDetailBundle = detailBundles,
                RepoPropertyBundle = onOffBundles
            });
        }
        /// <summary>
        /// Connectors tab: the Detail_Leaf result itself is the view model, and only Guid, the
        /// permission booleans and View are set on it.
        /// </summary>
        public IActionResult Detail_Connector(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Connectors, guid, RepositoryId, User);
            // Guid and View are copied onto the returned model, so the view can address the item
            // and keep the chosen display mode.
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Scenarios tab. It follows the same pattern as Detail_Connector but requests
        /// DetailProperty.Scenarios.
        /// </summary>
        public IActionResult Detail_Scenario(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Scenarios, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Constraints tab. Permissions are applied only when the loaded detail is not an attribute
        /// detail.
        /// </summary>
        public IActionResult Detail_Constraint(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Constraints, guid, RepositoryId, User);
            data.Guid = guid;

            // When the detail is a RepoDetailAttribute<string>, all three flags are forced to
            // false whatever the user's permissions are. Constraints on that kind of detail are
            // therefore shown read-only.
            if (data.Detail is RepoDetailAttribute<string>)
            {
                data.Editable = false;
                data.Creatable = false;
                data.Deletable = false;
            }
            else
            {
                data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
                data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
                data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            }
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Files tab: Detail_Leaf with DetailProperty.Files, plus the usual GUID, permission and
        /// view settings.
        /// </summary>
        public IActionResult Detail_File(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Files, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Risks tab: the same flow with DetailProperty.Risks.
        /// </summary>
        public IActionResult Detail_Risk(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Risks, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Efforts tab: the same flow with DetailProperty.Efforts.
        /// </summary>
        public IActionResult Detail_Effort(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Efforts, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Resources tab: the same flow with DetailProperty.Resources.
        /// </summary>
        public IActionResult Detail_Resource(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Resources, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Requirements tab: the same flow with DetailProperty.Requirements.
        /// </summary>
        public IActionResult Detail_Requirement(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Requirements, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Issues tab: the same flow with DetailProperty.Issues.
        /// </summary>
        public IActionResult Detail_Issue(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Issues, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Tests tab: the same flow with DetailProperty.Tests.
        /// </summary>
        public IActionResult Detail_Test(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Tests, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }
        /// <summary>
        /// Metrics tab: the same flow with DetailProperty.Metrics.
        /// </summary>
        public IActionResult Detail_Metric(string guid = "", int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Metrics, guid, RepositoryId, User);
            data.Guid = guid;
            data.Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit);
            data.Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create);
            data.Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete);
            data.View = view;
            return View(data);
        }

        /// <summary>
        /// Shows the structured steps of one scenario of the element. Permissions and scenario data
        /// come from the element GUID, and scenarioGuid picks which scenario to show.
        /// </summary>
        public IActionResult Detail_StructuredScenario(string scenarioGuid, string guid, int view = 0)
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, guid).Result;
            var data = _treeManager.Detail_Leaf<DetailProperty, string>(RepositoryId.RepositoryId, DetailProperty.Scenarios, guid, RepositoryId, User);
            // The property bundles for this tab come from DetailKind.StructuredScenario, not from
            // Detail_Leaf. Only the detail bundles are taken from the loaded data.
            var detailBundles = _infoportManager.GetPropertyBundlesWithItemsByUser(RepositoryId, User, DetailKind.StructuredScenario);
            // Scenarios are scanned in order and the first one whose ScenarioGUID matches as a
            // string is used. Any later duplicates are ignored because the method returns inside
            // the loop.
            foreach (var item in ((RepoDetailElement<string>)data.Detail).Scenarios)
            {
                if (item["ScenarioGUID"].ToString() == scenarioGuid)
                {
                    // The scenario's XMLContent is converted into a list of step dictionaries. A
                    // null result is replaced by an empty list, so the view always gets a list.
                    var structuredScenario = TranslateXmlContent(((string)item["XMLContent"]));
                    if (structuredScenario == null)
                    {
                        structuredScenario = new List<IDictionary<string, object>>();
                    }
                    // A fresh RepoDetailScenario holding only the translated steps is sent to the
                    // view, instead of the full element detail.
                    var detail = new RepoDetailScenario(guid)
                    {
                        StructuredScenario = structuredScenario
                    };
                    return View(new ElementPropertyViewModel
                    {
                        Guid = guid,
                        Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit),
                        Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create),
                        Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete),
                        Detail = detail,
                        RepoDetailBundle = data.RepoDetailBundle,
                        RepoPropertyBundle = detailBundles,
                        View = view
                    });
                }
            }
            // When no scenario matches scenarioGuid, including when the element has no scenarios,
            // the view gets an empty step list with the same bundles and permissions.
            return View(new ElementPropertyViewModel
            {
                Guid = guid,
                Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit),
                Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create),
                Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete),
                Detail = new RepoDetailScenario(guid) { StructuredScenario = new List<IDictionary<string, object>>{} },
                RepoDetailBundle = data.RepoDetailBundle,
                RepoPropertyBundle = detailBundles,
                View = view
            });
        }

        /// <summary>
        /// Parameters tab of an operation. The parameters come from the tree manager, and the
        /// column layout is fixed here instead of being loaded from bundles.
        /// </summary>
        public IActionResult Detail_OperationParameters(string operationGuid, int view = 0) 
        {
            var RepositoryId = _userManager.GetUserAsync(User).Result;
            var modelPermissionFlag = GetpermissionByGuid(RepositoryId, operationGuid).Result;
            // ToList materializes the parameters once, before they are stored on the detail model.
            var operationGuidParams = _treeManager.GetOperationParams(RepositoryId.RepositoryId, operationGuid).ToList();
            // One bundle named "OperationParameters" with header names "Parameter" and "Type", and
            // two rows of items: Parameter/Type, then Default/Kind. Every item has Size 3 and
            // DetailDynamicKind.None.
            var detailBundle1 = new List<KeyValuePair<string, Tuple<List<string>, List<List<DynamicItem>>>>> {
                new KeyValuePair<string, Tuple<List<string>, List<List<DynamicItem>>>>("OperationParameters",
                    new Tuple<List<string>, List<List<DynamicItem>>>
                        (
                            new List<string>{"Parameter","Type" },
                            new List<List<DynamicItem>>{
                                new List<DynamicItem>{
                                    new DynamicItem {Name = "Parameter", Size = 3, DynamicKind = DetailDynamicKind.None },
                                    new DynamicItem {Name = "Type", Size = 3, DynamicKind = DetailDynamicKind.None }
                                },
                                new List<DynamicItem>{
                                    new DynamicItem {Name = "Default", Size = 3, DynamicKind = DetailDynamicKind.None },
                                    new DynamicItem {Name = "Kind", Size = 3, DynamicKind = DetailDynamicKind.None }
                                }
                            }
                        ))
            };
            // RepoDetailBundle is null here. Only the hand-built property bundle describes the
            // tab, and the permissions are those of the operation GUID.
            return View(new ElementPropertyViewModel
            {
                Guid = operationGuid,
                Editable = modelPermissionFlag.HasFlag(ModelAccessFlag.Edit),
                Creatable = modelPermissionFlag.HasFlag(ModelAccessFlag.Create),
                Deletable = modelPermissionFlag.HasFlag(ModelAccessFlag.Delete),
                Detail = new RepoDetailOperation(operationGuid) {OperationParams = operationGuidParams},
                RepoDetailBundle = null,
                RepoPropertyBundle = detailBundle1,
                View = view
            });
        }
    }
}
