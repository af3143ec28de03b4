using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Models.Model;
using EaInfoportT3.Models.Glossary;
using EaInfoportT3.Models.Repository;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding.Validation;

namespace Calvovia.Infoport.Forest.EnterpriseArchitect
{
    /// <summary>
    /// Reads and writes the EA repository tables of one repository.
    /// </summary>
    public interface IEnterpriseArchitectStore : IDisposable
    {
        Task ReorderAttributeListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<Tuple<string, DateTime?>>> LoadAllDiagramsGuidAndModifiedDateAsync(CancellationToken cancellationToken = default);
        Task<int> CountAllDiagramsAsync(CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchDiagram>> LoadDiagramListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        IList<RepoTreeBranchDiagram> LoadDiagramList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task ReorderDiagramListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<int> CountAllElementsAsync(CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchElement>> LoadElementListAsync<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        IList<RepoTreeBranchElement> LoadElementList<ParKey, PckKey>(ParKey parKey, PckKey pckKey, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task ReorderElementListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchAttribute>> LoadAttributeListAsync<ParKey>(ParKey parKey, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<RepoTreeBranchAttribute> LoadAttributeItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadAttributePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IDictionary<string, object>> LoadAttributePropAsync<Key>(Key key, CancellationToken cancellationToken = default);
        Task SaveAttributePropAsync<Key>(Key key, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task MoveAttributeAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<RepoTreeBranchDiagram> LoadDiagramItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IDictionary<string, object>> LoadDiagramPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task SaveDiagramPropAsync<Key>(Key key, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task MoveDiagramAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<RepoTreeBranchElement> LoadElementItemAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IDictionary<string, object>> LoadElementPropAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task SaveElementPropAsync<Key>(Key key, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task SaveElementStyleAsync<Key>(Key key, string style, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task MoveElementAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator , ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchOperation>> LoadOperationListAsync<ParKey>(ParKey parKey, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task ReorderOperationListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task<RepoTreeBranchOperation?> LoadOperationItemAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>?> LoadOperationPropListAsync<Key>(Key key, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task<IDictionary<string, object?>?> LoadOperationPropAsync<Key>(Key key , CancellationToken cancellationToken = default);
        Task SaveOperationPropAsync<Key>(Key key, IDictionary<string, object?> properties, IObjectModelValidator objectValidator , ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task MoveOperationAsync<Key, ParKey>(Key key, ParKey parKey, ParKey pckKey, IObjectModelValidator objectValidator , ControllerContext controllerContext, CancellationToken cancellationToken = default);
        IQueryable<IDictionary<string, object?>> LoadOperationParametersProp(string guid);
        Task<int> CountAllPackagesAsync(CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchPackage>?> LoadPackageListAsync<ParKey>(ParKey parKey, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task ReorderPackageListAsync(List<string> ordered, ControllerContext controllerContext, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task<RepoTreeBranchPackage?> LoadPackageItemAsync<Key>(Key key, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task<IDictionary<string, object?>?> LoadPackagePropAsync<Key>(Key key, RepoTreeBranch? parent = null , CancellationToken cancellationToken = default);
        Task SavePackagePropAsync<Key>(Key key, IDictionary<string, object?> properties, IObjectModelValidator objectValidator , ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task MovePackageAsync<Key, PckKey>(Key key, PckKey pckKey, IObjectModelValidator objectValidator , ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeBranchPackage>?> LoadPackageRootsAsync(CancellationToken cancellationToken = default);
        Task<bool> HideElementOnDiagram(String elementGuid, String diagramGuid, CancellationToken cancellationToken, bool hideIcon, ControllerContext controllerContext);
        Task<bool> EnableDisableIcons(string elementGuid, string diagramGuid, bool hideIcon, ControllerContext controllerContext, CancellationToken cancellationToken);
        Task<bool> DiagramExistsAsync(string diagramGuid, CancellationToken cancellationToken = default);
        Task<IList<IDictionary<string, object>>> FindRecentProblemsAsync(int age, CancellationToken cancellationToken = default);
        Task<IList<IDictionary<string, object>>> GetProblemsAsync(int age, CancellationToken cancellationToken);
        Task<IList<IDictionary<string, object>>> GetRecentlyUpdatedElements(CancellationToken cancellationToken = default, int age = 7);
        Task<IList<IDictionary<string, object>>> GetDecisionsAfterDateAsync( int age, CancellationToken cancellationToken);
        Task<IList<RepoTreeBranchDiagram>> LoadElementDiagramList(string guid, CancellationToken cancellationToken);
        Task<IList<RepoTreeLeaf>> LoadConnectorPropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadDiagramConnectorPropListAsync<Key>(Key key , RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectConstraintPropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task SaveObjectConstraintPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string constraintKey,string constraintTypeKey, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectEffortPropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task SaveObjectEffortPropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string effortKey, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectFilePropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task SaveObjectFilePropAsync<ObjKey>(ObjKey objectKey, int objectIDKey, string fileNameKey, IDictionary<string, object> properties, IObjectModelValidator objectValidator, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectIssuePropListAsync<Key>(Key key, RepoTreeBranch? parent = null, CancellationToken cancellationToken = default);
        Task<IList<TGlossary>> LoadGlossariesListAsync(CancellationToken cancellationToken = default);
        Task<TGlossary> LoadGlossaryAsync(int glossaryID, CancellationToken cancellationToken = default);
        Task<IdentityResult> CreateGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IdentityResult> UpdateGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IdentityResult> DeleteGlossaryAsync(ManageGlossaryMV model, ControllerContext controllerContext, CancellationToken cancellationToken = default);
        Task<IList<TSecUser>> LoadSecUserListAsync(CancellationToken cancellationToken = default);
        Task<IList<TSecUserGroup>> LoadSecUserGroupListAsync(CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadAttributeConstraintPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectRequirementPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectScenarioPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectTestPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectMetricPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectRiskPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectResourcePropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadObjectTaggedValuesPropListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadAttributeTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadOperationTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<RepoTreeLeaf>> LoadConnectorTaggedValuesListAsync<Key>(Key key, RepoTreeBranch parent = null, CancellationToken cancellationToken = default);
        Task<IList<string>> LoadStatusTypeListAsync(CancellationToken cancellationToken = default);
        Task<IList<TPropertyTypes>> LoadAllPropertyTypesListAsync(CancellationToken cancellationToken = default);
        Task<string> GetElementStatusAsync(string guid);
        Task<string> UpdateElementStatusAsync(string guid, string status, ControllerContext controllerContext);
        Task<bool> UpdateConnectorHiddenStatusAsync(string diagramGuid, int diagLinkId, int connectorId, bool hidden, ControllerContext controllerContext);
        IEnumerable<string> GetDiagramFrameGuidsWhereIsMyDiagramGuid(string diagramGuid);
        Task<bool> CreateBaselineAsync(string filePath, string name, string guid, string version, ControllerContext controllerContext);
        Task<RepoTreeBranchDiagram> GetDefaultDiagram();
        void SearchAllKeyTables(IList<EaInfoportT3.Models.Infoport.DetailAuthorizeKey> keys);
        Task<(byte[] Content, string FileName)> DownloadDocument(string guid);
    }
}
