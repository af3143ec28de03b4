/*
 * Lists the files in the relative "audit" directory as view models and returns a requested file's
 * bytes. GetFileBytes first checks the path with GetAuditFilePath, which throws for anything
 * outside that directory. It then copies the file beside itself, reads the copy and deletes it. A
 * missing directory gives an empty list rather than an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace EaInfoportT3.Managers.Audit;

public class AuditManager
{
    public Task<IEnumerable<AuditMV>> GetAuditViewModels()
    {
        if (Directory.Exists(@"audit"))
        {
            var files = Directory.GetFiles(@"audit");
            // Task.Run returns the lazy Select, so each FileInfo is built when the caller
            // enumerates the result, not inside the task.
            return Task.Run(() => files.Select(i =>
            {
                var fileInfo = new FileInfo(i);                    

                return new AuditMV
                {
                    FilePath = i,
                    CreationTime = System.DateOnly.Parse(fileInfo.LastWriteTime.ToShortDateString()),
                    LastWriteTime = System.TimeOnly.Parse(fileInfo.LastWriteTime.ToShortTimeString()),
                    Name = fileInfo.Name
                };
            }));
        }

        return Task.Run(() => Enumerable.Empty<AuditMV>());
    }

    public Task<byte[]> GetFileBytes(string filePath)
    {
        return Task.Run(() =>
        {
            filePath = GetAuditFilePath(filePath);

            // Create copy of file, because file is open by server process we cannot get copy of file
            var directory = Path.GetDirectoryName(filePath);
            var fileName = Path.GetFileNameWithoutExtension(filePath);
            var fileExtension = Path.GetExtension(filePath);
            // For example, "audit/log.txt" is copied to "audit/log-active.txt". File.Copy without
            // overwrite throws if that copy already exists, for instance when two requests for one
            // file overlap.
            var copyFilePath = Path.Combine(directory, fileName + "-active" + fileExtension);
            File.Copy(filePath, copyFilePath);

            var bytes = File.ReadAllBytes(copyFilePath);

            File.Delete(copyFilePath);

            return bytes;
        });
    }

    private static string GetAuditFilePath(string filePath)
    {
        // The trailing separator stops a sibling such as "audit2/x" from passing the prefix test
        // against "audit".
        var auditDirectory = Path.GetFullPath(@"audit").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                             + Path.DirectorySeparatorChar;
        var fullPath = Path.GetFullPath(filePath);
        // The comparison is ordinal and ignores case, and GetFullPath has already resolved any
        // ".." segments.
        if (!fullPath.StartsWith(auditDirectory, StringComparison.OrdinalIgnoreCase))
        {
            throw new UnauthorizedAccessException("The requested file is not an audit file.");
        }

        return fullPath;
    }
}
