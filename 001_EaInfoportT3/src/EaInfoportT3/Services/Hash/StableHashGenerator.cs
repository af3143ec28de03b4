/*
 * Produces two results for a diagram: a PNG thumbnail rendered through the repository's Enterprise
 * Architect automation instance from Dcom, and a SHA-256 fingerprint of its database rows read
 * through a store resolved per repository. The hash feeds each row's GetStableHash output into one
 * memory stream in a fixed order, so changing that order changes every hash. Both methods return
 * null when the diagram guid is not found.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Calvovia.EA.Models;
using EaInfoportT3.Models;
using EaInfoportT3.Models.Repository;
using EaInfoportT3.Services.EaDcom;
using Calvovia.Infoport.Forest;
using Calvovia.Infoport.Forest.EnterpriseArchitect;
using System.Drawing;
using System.Security.Cryptography;
using Calvovia.EA.Models.RepositoryNode;

namespace EaInfoportT3.Services.Hash
{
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

        public string CreateDiagramThumbnail(int repo , string guid)
        {
            var EnterpriseArchitectStore = EnterpriseArchitectStoreFactory.Resolve(repo);
            // Blocks on the async load, which serves here as an existence check that returns null
            // before any file is written.
            var tempDiagram = EnterpriseArchitectStore.LoadDiagramItemAsync<string>(guid).Result;
            if (tempDiagram == null) return null;
            // Braces are stripped and a fresh GUID appended so that calls for the same diagram get
            // distinct temp names, e.g. {AB-12} becomes AB-12 followed by the new GUID.
            var temp = guid.TrimStart('{').TrimEnd('}');
            var temp2 = Guid.NewGuid().ToString().TrimStart('{').TrimEnd('}');
            var tempName = Path.ChangeExtension(temp + temp2, ".png");
            var tempPath = Path.GetTempPath();
            var tempFullPath = Path.Combine(tempPath, tempName);

            var rep = _dcom[repo];
            var success = rep.GetProjectInterface().PutDiagramImageToFile(guid, tempFullPath, 1);
            var id = (EA.Diagram)rep.GetDiagramByGuid(guid);
            // Closes the diagram in the automation instance after rendering, looked up by its
            // numeric id.
            rep.CloseDiagram(id.DiagramID);

            var img = Image.FromFile(tempFullPath);
            var thumb =
                img.GetThumbnailImage(240, 240, () => false, IntPtr.Zero);

            var temp3 = guid.TrimStart('{').TrimEnd('}');
            temp2 = Guid.NewGuid().ToString().TrimStart('{').TrimEnd('}');
            var ImageThumbnailName = Path.ChangeExtension(temp3 + temp2, ".png");
            var ImageThumbnailPath = Path.Combine(tempPath, ImageThumbnailName);
            thumb.Save(ImageThumbnailPath);
            // Image.FromFile keeps the file locked until the image is disposed, so disposal must
            // come before DeleteFile.
            img.Dispose();
            thumb.Dispose();

            DeleteFile(tempFullPath);
            // Only the full-size render is deleted; the thumbnail stays in the temp folder and the
            // caller receives its path.
            return ImageThumbnailPath;
        }

        public async Task<string> GetStableDiagramHashAccordingToTheDatabase(int repo, string guid)
        {
            // StableHash algorithm
            using SHA256 mySHA256 = SHA256.Create();

            //getting database stream which is very memory efficient
            using var Stream = new MemoryStream(); //using word since MemoryStream implements idispose

            var EnterpriseArchitectStore = EnterpriseArchitectStoreFactory.ResolveWithoutTracking(repo);

            var diag = await EnterpriseArchitectStore.GetDiagramByGuid(guid);
            if (diag == null)
            {
                return null;
            }
            // Diagram row first, then for each diagram object: the object, its element, and the
            // element's properties, attributes and operations.
            diag.GetStableHash(Stream);

            var doListTuple = await EnterpriseArchitectStore.GetDiagramObjectsTupleByDiagramId(diag.DiagramID);
            foreach (var doTuple in doListTuple)
            {
                doTuple.Item1.GetStableHash(Stream);
                doTuple.Item2.GetStableHash(Stream);

                var TObjectProperties =
                    await EnterpriseArchitectStore.GetObjectPropertiesByObjectId(doTuple.Item2.ObjectID);
                foreach (var op in TObjectProperties) op.GetStableHash(Stream);
                var TAttributes = await EnterpriseArchitectStore.GetAttributesByObjectId(doTuple.Item2.ObjectID);
                foreach (var atr in TAttributes) atr.GetStableHash(Stream);
                var TOperations = await EnterpriseArchitectStore.GetOperationsByObjectId(doTuple.Item2.ObjectID);
                foreach (var op in TOperations) op.GetStableHash(Stream);
            }

            // Links are read by diagram GUID; either half may be null and is then skipped, adding
            // nothing to the hash.
            var diagLinkList = await EnterpriseArchitectStore.GetDiagramObjectsDiagramLinksByDiagramGuid(diag.DiagramGUID);
            foreach (var diagLink in diagLinkList)
            {
                if (diagLink.con is not null) diagLink.con.GetStableHash(Stream);
                if (diagLink.diob is not null) diagLink.diob.GetStableHash(Stream);
            }

            // Compute SHA-256 hash and convert to base64 format
            Stream.Seek(0, SeekOrigin.Begin);
            // The stream is rewound first because writing left its position at the end, and the
            // hash would otherwise cover no bytes.
            var hashBytes = mySHA256.ComputeHash(Stream);
            var newHash = Convert.ToBase64String(hashBytes);

            return newHash;
        }
    }
}
