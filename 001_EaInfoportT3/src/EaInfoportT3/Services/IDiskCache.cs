/*
 * Contract for a file cache keyed by a repository id and a key string. It covers lookups checked
 * against a timestamp, garbage cleanup by date, reduction to a given total size, and per-diagram
 * archives that can be listed, deduplicated or trimmed to a count. It also creates and removes
 * diagram access entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace EaInfoportT3.Services
{
    public interface IDiskCache
    {
        string CreateEntry(int repo, string key);

        void Remove(int repo, string key);

        bool TryGetValue(int repo, string key, DateTime stamp, out string value);
        /// <summary>
        /// This overload takes no stamp and yields the entry as a FileInfo rather than a string.
        /// </summary>
        bool TryGetValue(int repoId, string key, out FileInfo value);

        (string filename, Size original, Size export, bool isNew) GetOrCreate(int repo, string key, DateTime stamp, bool unique, Action<string> factory, bool startArchive);

        void UpdateDiagramFileStamp(int repoId, string key);

        void CleanGarbage(DateTime stamp);

        void ReduceSize(long size);

        void CleanDuplicates(int repoId, string diagramGuid);

        void RemoveOld(int repoId, string diagramGuid, int count);

        IList<FileInfo> GetArchiveFiles(int repoId, string diagramGuid);

        string CreateDiagramAccess(int repoId, string guid, string originalFile);
        
        void RemoveDiagramAccess(int repoId, string key);
    }
}
