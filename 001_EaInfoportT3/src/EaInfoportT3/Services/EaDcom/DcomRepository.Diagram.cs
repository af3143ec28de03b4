using System;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using EaInfoportT3.AuditLog;
using EaInfoportT3.EntArch;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace EaInfoportT3.Services.EaDcom;

/// <summary>
/// Diagram images, package export and import through the automation instance of each repository.
/// </summary>
public partial class DcomRepository
{
    private readonly IDiskCache _diskCache;
    private readonly IOptions<DcomRepositoryOptions> _options;
    private readonly IWebHostEnvironment _hostingEnvironment;

    public DcomRepository(ILogger<DcomRepository> logger, Dcom dcom, IAuditServiceEADbChange auditService,
        InfoportEntArchDbService infoportEntArchDbService, IDiskCache diskCache,
        IOptions<DcomRepositoryOptions> options, IWebHostEnvironment hostingEnvironment)
    {
        _logger = logger;
        _dcom = dcom;
        _auditService = auditService;
        _infoportEntArchDbService = infoportEntArchDbService;
        _diskCache = diskCache;
        _options = options;
        _hostingEnvironment = hostingEnvironment;
    }

    /// <summary>
    /// The cached image of the diagram, rendered again when the cache entry is older than
    /// timeStamp (always with force). Scale is the configured zoom in percent; update tells that
    /// the image was rendered now.
    /// </summary>
    public (string file, Size size, Size scale, bool update) GetDiagramImageWithInfo(int repo, string guid,
        DateTime timeStamp = default, bool force = false, bool unique = false, string format = "png", bool archive = false)
    {
        var fileName = $"{guid.TrimStart('{').TrimEnd('}')}.{format}";
        var (file, size, _, update) = _diskCache.GetOrCreate(repo, fileName, force ? DateTime.MaxValue : timeStamp, unique,
            entry => PutDiagramImage(repo, guid, entry, format), archive);
        return (file, size, new Size(_options.Value.DiagramZoomX, _options.Value.DiagramZoomY), update);
    }

    /// <summary>
    /// Renders the diagram in the background; stack names the diagrams already on the refresh
    /// chain of the caller.
    /// </summary>
    public Task GetDiagramImageWithInfoAsync(int repo, string guid, DateTime timeStamp, bool force, bool unique,
        string format, bool archive, List<string> stack)
    {
        return Task.Run(() => GetDiagramImageWithInfo(repo, guid, timeStamp, force, unique, format, archive));
    }

    /// <summary>
    /// A link to the diagram's image, made from its cached file: its path under the web root.
    /// </summary>
    public string GetDiagramAccess(int repo, string guid, bool force, string format)
    {
        var (file, _, _, _) = GetDiagramImageWithInfo(repo, guid, default, force, false, format);
        return _diskCache.CreateDiagramAccess(repo, guid, file).Replace(_hostingEnvironment.WebRootPath ?? _hostingEnvironment.ContentRootPath, "");
    }

    /// <summary>
    /// Makes the diagram the element's composite diagram; without a diagram guid a new diagram
    /// named after the element is made in the element's package.
    /// </summary>
    public async Task SetCompositeDiagram(int repo, string diagramGuid, string elementGuid)
    {
        var entArchContext = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo);
        var element = await entArchContext.GetElementAsync(elementGuid);
        var diagram = diagramGuid == null ? CreateCompositeDiagram(element) : await entArchContext.GetDiagramAsync(diagramGuid);
        element.DiagramID = diagram.Id;
        await element.UpdateAsync();
    }

    private void PutDiagramImage(int repo, string guid, string file, string format)
    {
        _logger.LogDebug("GetDiagramImage {file} starting", file);
        _dcom[repo].GetProjectInterface().PutDiagramImageToFile(guid, file, (int)Enum.Parse<DiagramImage>(format, true));
        var diagram = (EA.Diagram)_dcom[repo].GetDiagramByGuid(guid);
        _dcom[repo].CloseDiagram(diagram.DiagramID);
        _logger.LogDebug("GetDiagramImage {file} finished", file);
    }

    /// <summary>
    /// Exports the package as XMI into the temporary folder and returns the file's path.
    /// </summary>
    public string Export(int repo, string guid, bool diagrams)
    {
        var tmpPath = Path.Combine(_hostingEnvironment.WebRootPath, _options.Value.RelativeTemporatyPatch ?? "temp");
        Directory.CreateDirectory(tmpPath);
        var fileName = Path.Combine(tmpPath, guid.Trim('{', '}') + ".xmi");
        _dcom[repo].GetProjectInterface().ExportPackageXMI(guid, EA.EnumXMIType.xmiEADefault,
            diagrams ? (int)DiagramXml.Export_diagrams : 0, -1, 1, 0, fileName);
        return fileName;
    }

    /// <summary>
    /// The version of the next baseline of the package: one more than the baselines it has.
    /// </summary>
    public string GetNewBaselineVersion(int repo, string guid)
    {
        var entArchContext = _infoportEntArchDbService.GetEntArchRepositoryDbContext(repo).Result;
        return (entArchContext.GetBaselineVersionsAsync(guid).Result.Count + 1).ToString();
    }

    /// <summary>
    /// Turns the ids of an XMI 1.1 file written for other tools (MX_EAID_...) back into the
    /// repository's own (EAID_...), in place.
    /// </summary>
    public void UnconvertXMI11(int repo, string filePath)
    {
        File.WriteAllText(filePath, File.ReadAllText(filePath).Replace("MX_EAID_", "EAID_"));
    }

    /// <summary>
    /// Imports the uploaded XMI into the package; true when the import reports no error.
    /// </summary>
    public bool Import(int repo, string guid, IFormFile file, bool diagrams, bool unique)
    {
        var tmpPath = Path.Combine(_hostingEnvironment.WebRootPath, _options.Value.RelativeTemporatyPatch ?? "temp");
        Directory.CreateDirectory(tmpPath);
        var fileName = Path.Combine(tmpPath, Path.GetFileName(file.FileName));
        var tmpRoot = Path.GetFullPath(tmpPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        if (!Path.GetFullPath(fileName).StartsWith(tmpRoot, StringComparison.OrdinalIgnoreCase))
        {
            throw new ArgumentException("Invalid file name.", nameof(file));
        }
        using (var fileStream = new FileStream(fileName, FileMode.Create))
        {
            file.CopyTo(fileStream);
        }
        var error = _dcom[repo].GetProjectInterface().ImportPackageXMI(guid, fileName,
            diagrams ? (int)DiagramXml.Export_diagrams : 0, unique ? 1 : 0);
        return string.IsNullOrEmpty(error);
    }
}
