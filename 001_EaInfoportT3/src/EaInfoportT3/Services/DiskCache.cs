using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services
{
    public class DiskCacheOptions
    {
        /// <summary>
        /// Folder of the cache under the web root, so its images are served as static files.
        /// </summary>
        public string RelativeCachePath { get; set; } = "cache";
    }

    /// <summary>
    /// Diagram images on disk, one folder per repository ("&lt;guid&gt;[-ticks].png"); replaced
    /// images go to "archive/&lt;repo&gt;" and images shared by key to "access/&lt;repo&gt;" of the web
    /// root, where the archive pages and the key links find them.
    /// </summary>
    public class DiskCache : IDiskCache
    {
        private readonly string _root;
        private readonly string _webRoot;

        public DiskCache(IOptions<DiskCacheOptions> options, IWebHostEnvironment environment)
        {
            _webRoot = environment.WebRootPath ?? environment.ContentRootPath;
            _root = Path.Combine(_webRoot, options.Value.RelativeCachePath);
        }

        private string RepoPath(int repo, string folder = "") =>
            folder == "" ? Path.Combine(_root, repo.ToString()) : Path.Combine(_webRoot, folder, repo.ToString());

        private static string FileKey(string key) => key.TrimStart('{').TrimEnd('}');

        private static IEnumerable<FileInfo> Files(string directory, string pattern) =>
            Directory.Exists(directory) ? new DirectoryInfo(directory).GetFiles(pattern) : Enumerable.Empty<FileInfo>();

        private static DateTime LastUse(FileInfo file) => file.LastAccessTime > file.LastWriteTime ? file.LastAccessTime : file.LastWriteTime;

        public string CreateEntry(int repo, string key)
        {
            Directory.CreateDirectory(RepoPath(repo));
            return Path.Combine(RepoPath(repo), key);
        }

        public void Remove(int repo, string key)
        {
            foreach (var file in Files(RepoPath(repo), key)) file.Delete();
        }

        /// <summary>
        /// The newest file matching the key (a pattern, e.g. "guid*.png") written at or after stamp.
        /// </summary>
        public bool TryGetValue(int repo, string key, DateTime stamp, out string value)
        {
            var file = Files(RepoPath(repo), key).OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            value = file != null && file.LastWriteTime >= stamp ? file.FullName : null;
            return value != null;
        }

        public bool TryGetValue(int repoId, string key, out FileInfo value)
        {
            value = Files(RepoPath(repoId), key).OrderByDescending(f => f.LastWriteTime).FirstOrDefault();
            return value != null;
        }

        /// <summary>
        /// Returns the cached image of the key when it is not older than stamp; otherwise the old
        /// image is archived (startArchive) or deleted and factory writes a new one. Unique gives
        /// the new file a name of its own.
        /// </summary>
        public (string filename, Size original, Size export, bool isNew) GetOrCreate(int repo, string key, DateTime stamp, bool unique, Action<string> factory, bool startArchive)
        {
            var pattern = FileKey(key) + "*.png";
            if (TryGetValue(repo, pattern, stamp, out string cached))
                return (cached, Size.Empty, Size.Empty, false);

            foreach (var old in Files(RepoPath(repo), pattern))
            {
                if (startArchive)
                {
                    Directory.CreateDirectory(RepoPath(repo, "archive"));
                    old.MoveTo(Path.Combine(RepoPath(repo, "archive"), $"{FileKey(key)}-{old.LastWriteTime.Ticks}.png"), true);
                }
                else
                {
                    old.Delete();
                }
            }

            var filename = CreateEntry(repo, FileKey(key) + (unique ? $"-{DateTime.Now.Ticks}" : "") + ".png");
            factory(filename);
            return (filename, Size.Empty, Size.Empty, true);
        }

        public void UpdateDiagramFileStamp(int repoId, string key)
        {
            foreach (var file in Files(RepoPath(repoId), FileKey(key) + "*.png")) file.LastWriteTime = DateTime.Now;
        }

        /// <summary>
        /// Deletes every cached file last used before stamp.
        /// </summary>
        public void CleanGarbage(DateTime stamp)
        {
            foreach (var file in AllFiles().Where(f => LastUse(f) < stamp)) file.Delete();
        }

        /// <summary>
        /// Deletes the least recently used files until the cache holds at most size bytes.
        /// </summary>
        public void ReduceSize(long size)
        {
            var files = AllFiles().OrderBy(LastUse).ToList();
            var total = files.Sum(f => f.Length);
            foreach (var file in files.TakeWhile(_ => total > size))
            {
                total -= file.Length;
                file.Delete();
            }
        }

        private IEnumerable<FileInfo> AllFiles() =>
            Directory.Exists(_root) ? new DirectoryInfo(_root).GetFiles("*", SearchOption.AllDirectories) : Enumerable.Empty<FileInfo>();

        /// <summary>
        /// Deletes archived images of the diagram that are the same as the one archived before them.
        /// </summary>
        public void CleanDuplicates(int repoId, string diagramGuid)
        {
            byte[] previous = null;
            foreach (var file in GetArchiveFiles(repoId, diagramGuid).Reverse())
            {
                var bytes = File.ReadAllBytes(file.FullName);
                if (previous != null && bytes.SequenceEqual(previous)) file.Delete();
                else previous = bytes;
            }
        }

        public void RemoveOld(int repoId, string diagramGuid, int count)
        {
            foreach (var file in GetArchiveFiles(repoId, diagramGuid).Skip(count)) file.Delete();
        }

        /// <summary>
        /// The archived images of the diagram, newest first.
        /// </summary>
        public IList<FileInfo> GetArchiveFiles(int repoId, string diagramGuid) =>
            Files(RepoPath(repoId, "archive"), FileKey(diagramGuid) + "*.png").OrderByDescending(f => f.LastWriteTime).ToList();

        private string AccessPath(int repoId, string guid, string originalFile) =>
            Path.Combine(RepoPath(repoId, "access"), FileKey(guid) + Path.GetExtension(originalFile));

        public string CreateDiagramAccess(int repoId, string guid, string originalFile)
        {
            Directory.CreateDirectory(RepoPath(repoId, "access"));
            var path = AccessPath(repoId, guid, originalFile);
            File.Copy(originalFile, path, true);
            return path;
        }

        /// <summary>
        /// Refreshes the access copy of a diagram shared by key, where there is one.
        /// </summary>
        public void UpdateDiagramAccess(int repoId, string guid, string originalFile)
        {
            if (File.Exists(AccessPath(repoId, guid, originalFile))) CreateDiagramAccess(repoId, guid, originalFile);
        }

        /// <summary>
        /// How many files the repository's cache holds and their size in bytes.
        /// </summary>
        public (int, long) GetCacheInfo(int repoId)
        {
            var root = RepoPath(repoId);
            var files = Directory.Exists(root) ? new DirectoryInfo(root).GetFiles("*", SearchOption.AllDirectories) : Array.Empty<FileInfo>();
            return (files.Length, files.Sum(f => f.Length));
        }

        public void RemoveDiagramAccess(int repoId, string key)
        {
            foreach (var file in Files(RepoPath(repoId, "access"), FileKey(key) + "*")) file.Delete();
        }
    }

    public static class DiskCacheServiceCollectionExtensions
    {
        public static IServiceCollection AddDiskCacheService(this IServiceCollection collection, Action<DiskCacheOptions> setupAction)
        {
            collection.Configure(setupAction);
            return collection.AddSingleton<IDiskCache, DiskCache>();
        }
    }
}
