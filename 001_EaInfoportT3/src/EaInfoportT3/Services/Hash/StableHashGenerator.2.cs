/*
 * Produces two things for a repository diagram: a PNG thumbnail rendered through the EA DCOM
 * instance, and a SHA-256 fingerprint built from the diagram's database rows. The thumbnail path
 * first loads the diagram through the tracking store to confirm it exists, then exports and
 * shrinks the image via the Dcom indexer. The hash path uses the tracking-free store and writes
 * each related record into one memory stream before hashing it.
 */
using System.Security.Cryptography;
using Calvovia.EA.Models.RepositoryNode;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using EA;
using EaInfoportT3.Services.EaDcom;
using Image = System.Drawing.Image;

namespace EaInfoportT3.Services.Hash;

public class StableHashGenerator
{
    private readonly Dcom _dcom;
    private readonly EnterpriseArchitectStoreFactoryRepositories EnterpriseArchitectStoreFactory;

    public StableHashGenerator(Dcom dcom, EnterpriseArchitectStoreFactoryRepositories enterpriseArchitectStoreFactory)
    {
        _dcom = dcom;
        EnterpriseArchitectStoreFactory = enterpriseArchitectStoreFactory;
    }

    public void DeleteFile(string filePath)
    {
        File.Delete(filePath);
    }

    public string? CreateDiagramThumbnail(int repo, string guid)
    {
        IEnterpriseArchitectStore StoreEA = EnterpriseArchitectStoreFactory.Resolve(repo);
        RepoTreeBranchDiagram? repoTreeBranchDiagram = StoreEA.LoadDiagramItemAsync<string>(guid).Result;
        if (repoTreeBranchDiagram == null)
        {
            return null;
        }

        // Braces are stripped and a fresh Guid is appended so that repeated calls for the same
        // diagram write to distinct temp files.
        string fileGuid = guid.TrimStart('{').TrimEnd('}');
        string thumbFileId = Guid.NewGuid().ToString().TrimStart('{').TrimEnd('}');
        string fileName = Path.ChangeExtension(fileGuid + thumbFileId, ".png");
        string tempPath = Path.GetTempPath();
        string filePath = Path.Combine(tempPath, fileName);
        // The indexer may recreate and reopen the repository instance before returning it.
        EA.Repository EA = _dcom[repo];
        IDualProject project = EA.GetProjectInterface();
        bool success1 = project.PutDiagramImageToFile(guid, filePath, 1);
        Diagram diagram = (Diagram)EA.GetDiagramByGuid(guid);
        EA.CloseDiagram(diagram.DiagramID);
        Image image = Image.FromFile(filePath);
        Image thumb = image.GetThumbnailImage(240, 240, () => false, IntPtr.Zero);
        string thumbGuid = guid.TrimStart('{').TrimEnd('}');
        thumbFileId = Guid.NewGuid().ToString().TrimStart('{').TrimEnd('}');
        string thumbFileName = Path.ChangeExtension(thumbGuid + thumbFileId, ".png");
        string thumbPath = Path.Combine(tempPath, thumbFileName);
        thumb.Save(thumbPath);
        // Image.FromFile keeps the source file locked until the image is disposed, so disposal
        // must come before deleting the full-size export; the thumbnail file stays on disk for the
        // caller.
        image.Dispose();
        thumb.Dispose();
        DeleteFile(filePath);

        return thumbPath;
    }

    public async Task<string?> GetStableDiagramHashAccordingToTheDatabase(int repo, string guid)
    {
        using SHA256 mySHA256 = SHA256.Create();
        await using MemoryStream stream = new MemoryStream();
        IEnterpriseArchitectStoreWithoutTracking store = EnterpriseArchitectStoreFactory.ResolveWithoutTracking(repo);
        var diag = await store.GetDiagramByGuid(guid);
        // A diagram not found in the database yields null instead of a hash.
        if (diag == null)
        {
            return null;
        }

        // Records are written in a fixed order: the diagram, then for each diagram object its two
        // tuple items, properties, attributes and operations, then the connector links; if the
        // store returns rows in another order, the hash differs.
        diag.GetStableHash(stream);
        var diagramObjectsTuple = await store.GetDiagramObjectsTupleByDiagramId(diag.DiagramID);
        foreach (var doTuple in diagramObjectsTuple)
        {
            doTuple.Item1.GetStableHash(stream);
            doTuple.Item2.GetStableHash(stream);

            var objectProperties = await store.GetObjectPropertiesByObjectId(doTuple.Item2.ObjectID);
            foreach (var objectProperty in objectProperties)
            {
                objectProperty.GetStableHash(stream);
            }

            var attributes = await store.GetAttributesByObjectId(doTuple.Item2.ObjectID);
            foreach (var attribute in attributes)
            {
                attribute.GetStableHash(stream);
            }

            var operations = await store.GetOperationsByObjectId(doTuple.Item2.ObjectID);
            foreach (var operation in operations)
            {
                operation.GetStableHash(stream);
            }
        }

        var diagramObjectDiagramConnectors =
            await store.GetDiagramObjectsDiagramLinksByDiagramGuid(diag.DiagramGUID);
        foreach (var diobLink in diagramObjectDiagramConnectors)
        {
            // A link whose connector or diagram object side is null contributes only its other
            // side.
            if (diobLink.con != null)
            {
                diobLink.con.GetStableHash(stream);
            }

            if (diobLink.diob != null)
            {
                diobLink.diob.GetStableHash(stream);
            }
        }

        // ComputeHash reads from the current position, which sits at the end after writing;
        // without rewinding, it would hash no bytes.
        stream.Seek(0, SeekOrigin.Begin);
        byte[] hashValue = mySHA256.ComputeHash(stream);
        // The 32-byte SHA-256 digest becomes a 44-character Base64 string.
        return Convert.ToBase64String(hashValue);
    }
}
