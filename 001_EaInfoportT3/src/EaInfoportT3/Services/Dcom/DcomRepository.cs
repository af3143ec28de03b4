/*
 * Renders repository diagrams to PNG files kept in a disk cache, and exports or imports packages
 * as XMI files in a temp folder under the web root. GetDiagramImageWithInfo asks the cache for a
 * PNG named after the diagram guid. When the cache builds a new entry, it calls GetDiagramByGuid,
 * which has the repository write an EMF metafile and redraws that metafile into a zoomed PNG.
 * Every repository call goes through the DCOM instance, indexed by the repo number.
 */
using EA;
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

using static EaInfoportT3.Extensions;

namespace EaInfoportT3.Services.Dcom
{
    public class DCOMRepository
    {
        private readonly IDiskCache _diskCache;
        private readonly ILogger _logger;
        private readonly DCOM _dcom;
        private readonly IHostingEnvironment _hostingEnvironment;
        private readonly IConfiguration _configuration;
        /// <summary>
        /// Values are passed as ints, so NONE is -1 and the rest count up from 0, starting with
        /// EMF.
        /// </summary>
        private enum DiagramImage
        {
            NONE = -1,
            EMF,
            BMP,
            GIF,
            PNG,
            JPG
        }
        /// <summary>
        /// Only Export_diagrams (1) is used below; passing 0 in its place means no diagrams are
        /// exported.
        /// </summary>
        private enum DiagramXml
        {
            /// <summary>
            /// Do not export diagrams
            /// </summary>
            Do_not_export_diagrams,
            /// <summary>
            /// Export diagrams
            /// </summary>
            Export_diagrams,
            /// <summary>
            /// Export diagrams along with alternate images
            /// </summary>
            Export_diagrams_along_with_alternate_images
        }
        
        public DCOMRepository(IDiskCache diskCache, ILogger<DCOMRepository> logger, DCOM dcom, IHostingEnvironment hostingEnvironment, IConfiguration configuration) 
        {
            _diskCache = diskCache;
            _logger = logger;
            _dcom = dcom;
            _hostingEnvironment = hostingEnvironment;
            _configuration = configuration;
        }

        /// <summary>
        /// Get diagram image
        /// </summary>
        /// <param name="guid">The guid.</param>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="force"></param>
        /// <param name="unique"></param>
        /// <returns></returns>
        public (string diagramPath, Size originalSize, Size zoomedSize, bool fresh) GetDiagramImageWithInfo(int repo, string guid, DateTime timeStamp = default(DateTime), bool force = false, bool unique = false)
        {
            // fresh becomes true only when the cache runs the factory below, that is, when a new
            // PNG was rendered.
            var fresh = false;
            // Braces are stripped, so "{AB-12}" gives "AB-12.png".
            var fileName = $"{guid.TrimStart('{').TrimEnd('}')}.png";
            string tempName = "";
            // With force set, the largest possible time stamp is passed in place of the caller's.
            // The factory removes any old file at the entry path, then fills it from a new render.
            // It copies the render when unique is set, so the temp file stays for the caller;
            // otherwise it moves it.
            var diagramPath = CacheExtensions.GetOrCreate(_diskCache, repo, fileName, force ? System.DateTime.MaxValue : timeStamp, entry =>
            {
                tempName = GetDiagramByGuid(repo, guid);
                System.IO.File.Delete(entry);
                if (unique)
                    System.IO.File.Copy(tempName, entry);
                else
                    System.IO.File.Move(tempName, entry);
                fresh = true;
                return entry;
            });
            // An empty tempName with unique set means the cached file was reused, so a private
            // temp copy is made from it, overwriting any earlier copy.
            if (unique && tempName == "")
            {
                tempName = _diskCache.CreateTemp(repo, guid);
                System.IO.File.Copy(diagramPath, tempName, true);
            }
            // With unique set, the caller always gets a temp path rather than the shared cache
            // entry.
            if (unique) diagramPath = tempName;
            var size = new Size();
            using (var image = Image.FromFile(diagramPath))
            {
                size = new Size(image.Width, image.Height);
            }
            // Every occurrence of the web root path is removed, so the path becomes relative to
            // the web root.
            diagramPath = diagramPath.Replace(_hostingEnvironment.WebRootPath, "");
            // These are the raw percent settings, not the factors used when rendering.
            var zoomSize = new Size(_configuration.GetSection("Preferences").GetValue<int>("DiagramZoomX"), _configuration.GetSection("Preferences").GetValue<int>("DiagramZoomY"));
            return (diagramPath, size, zoomSize, fresh);
        }
        public string GetDiagramByGuid(int repo, string guid)
        {
            var diagramPath = _diskCache.CreateTemp(repo, guid);
            // The metafile is written beside the temp PNG, with only its extension text swapped.
            var metaPath = diagramPath.Replace(".png", ".emf");
            _logger.LogDebug($"GetDiagramImage {diagramPath} starting");
            var ret = _dcom[repo].GetProjectInterface().PutDiagramImageToFile(guid, metaPath, (int)DiagramImage.NONE);
            {
                // After the export, the diagram is looked up by guid and closed in the repository.
                var diagram = (Diagram)_dcom[repo].GetDiagramByGuid(guid);
                _dcom[repo].CloseDiagram(diagram.DiagramID);
            }
            // The percent setting is turned into a fractional factor: 250 gives 2.5, and 50 gives
            // 0.5. A missing setting means 100 percent.
            var zoomSize = new SizeF(_configuration.GetSection("Preferences").GetValue<int>("DiagramZoomX", 100)/100f, _configuration.GetSection("Preferences").GetValue<int>("DiagramZoomY", 100)/100f);

            using (var meta = new Metafile(metaPath))
            {
                Color? backColor = null;
                ImageFormat fileFormt = null;

                // Both inputs are null, so the format falls back to Png, which is in the list, and
                // the background is Transparent.
                var backcolor = backColor ??
                    (new ImageFormat[] { ImageFormat.Gif, ImageFormat.Png, ImageFormat.Wmf, ImageFormat.Emf }
                        .Contains(fileFormt ?? ImageFormat.Png) 
                        ? Color.Transparent 
                        : Color.White);

                //Drawing a .wmf/.emf file to Bitmap and saving it as .png/.gif
                var header = meta.GetMetafileHeader();
                // The bitmap size is the zoom factor times the metafile size, rounded. For example,
                // DiagramZoomX 200 and a width of 800 give 1600.
                using (Bitmap bmp = new Bitmap((int)Math.Round(zoomSize.Width * meta.Width), (int)Math.Round(zoomSize.Height * meta.Height)))
                {
                    using (Graphics gr = Graphics.FromImage(bmp))
                    {
                        gr.Clear(backcolor);
                        // The metafile draws at its own DPI, so scaling by zoom × metafile DPI ÷
                        // bitmap DPI fills the bitmap. For example, zoom 2 with 96 DPI on both
                        // sides gives a scale of 2.
                        gr.ScaleTransform(zoomSize.Width * header.DpiX / bmp.HorizontalResolution, zoomSize.Height * header.DpiY / bmp.VerticalResolution);
                        gr.DrawImage(meta, 0, 0);
                    }
                    // This overwrites the temp PNG path returned by CreateTemp, which is the path
                    // this method returns.
                    bmp.Save(diagramPath, ImageFormat.Png);
                }
            }
            _logger.LogDebug($"GetDiagramImage {diagramPath} finished");
            return diagramPath;
        }

        public string Export(int repo, string guid, bool diagrams)
        {
            // The temp folder sits under the web root and defaults to "temp" when the setting is
            // missing. CreateDirectory does nothing if the folder exists.
            var tmpPath = Path.Combine(_hostingEnvironment.WebRootPath, _configuration.GetSection("Environment").GetValue<string>("RelativeTempPath") ?? "temp");
            Directory.CreateDirectory(tmpPath);
            // The XMI file is named after the guid without braces and is overwritten on each
            // export of the same package.
            var fileName = Path.Combine(tmpPath, guid.Trim(new char[] { '{', '}' }) + ".xmi");
            var ret = _dcom[repo].GetProjectInterface().ExportPackageXMI(guid,EnumXMIType.xmiEADefault,diagrams ? (int)DiagramXml.Export_diagrams : 0, -1, 1, 0, fileName);
            return fileName;
        }
        public string Import(int repo, string guid, IFormFile file, bool diagrams, bool unique)
        {
            var tmpPath = Path.Combine(_hostingEnvironment.WebRootPath, _configuration.GetSection("Environment").GetValue<string>("RelativeTempPath") ?? "temp");
            Directory.CreateDirectory(tmpPath);
            // GetFileName drops any directory parts from the uploaded name.
            var fileName = Path.Combine(tmpPath, Path.GetFileName(file.FileName));
            // The trailing separator stops a sibling folder such as "temp2" from passing the
            // prefix test for "temp".
            var tmpRoot = Path.GetFullPath(tmpPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(fileName).StartsWith(tmpRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid file name.", nameof(file));
            }
            // FileMode.Create replaces an earlier upload that has the same name.
            using (var fileStream = new FileStream(fileName, FileMode.Create))
            {
                file.CopyTo(fileStream);
            }
            // diagrams maps to 1 or 0 and unique maps to 1 or 0. The string the repository returns
            // is passed straight back.
            var ret = _dcom[repo].GetProjectInterface().ImportPackageXMI(guid, fileName, diagrams? (int)DiagramXml.Export_diagrams : 0, unique? 1:0);
            return ret;
        }
    }
}
