/*
 * Two authenticated GET endpoints build text overlays for one diagram, chosen by the guid query
 * value. Each resolves the signed-in user, opens that user's repository context and asks the tree
 * manager for the diagram's object positions, scaled by the configured zoom. Each position's
 * object is then looked up in the repository. The rectangles and names are gathered into lists
 * that DiagramDecoraterHelper turns into the text returned as text/plain. The ArchiMate endpoint
 * collects four groups of related element names for every element, while the pool/lane endpoint
 * keeps only Pool and Lane elements together with their orientation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Identity;
using Calvovia.EntArch.Repository.Extensions.Element;
using Calvovia.EntArch.Repository.Extensions;
using EaInfoportT3.Controllers;
using EA;
using EaInfoportT3.Data;
using EaInfoportT3.EntArch;
using EaInfoportT3.Helpers;
using EaInfoportT3.Services;
using EaInfoportT3.Services.EaDcom;
using EaInfoportT3.Services.Repository;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using System.Drawing;

namespace EaInfoportT3.Controllers
{

    [Route("api/[controller]")]
    [ApiController]
    [Authorize]
    public class EntArchSvgMaskController : ControllerBase
    {
        /// <summary>
        /// Resolves a repository context from a user's RepositoryId, so each request reads the
        /// repository tied to the caller.
        /// </summary>
        private readonly InfoportEntArchDbService _infoportEntArchDbService;
        private readonly UserManager<ApplicationUser> _userManager;
        private readonly TreeManager _treeManager;
        /// <summary>
        /// Supplies DiagramZoomX and DiagramZoomY, which both endpoints pass on as the scale for
        /// the diagram positions.
        /// </summary>
        private readonly IOptions<DcomRepositoryOptions> _options;

        public EntArchSvgMaskController(InfoportEntArchDbService infoportEntArchDbService, UserManager<ApplicationUser> userManager, TreeManager treeManager, IOptions<DcomRepositoryOptions> options)
        {
            _infoportEntArchDbService = infoportEntArchDbService;
            _userManager = userManager;
            _treeManager = treeManager;
            _options = options;
        }

        /// <summary>
        /// Returns, for each found diagram element, its rectangle plus the names of its supported,
        /// input, referenced and output elements.
        /// </summary>
        [HttpGet]
        [Route("get-svg-mask-archimate")]
        public async Task<IActionResult> GetSvgMask(string guid)
        {
            var user = await _userManager.GetUserAsync(User);
            // A principal that does not map to a stored user gets 401 before any repository work
            // is done.
            if (user is null)
            {
                return Unauthorized();
            }

            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(user.RepositoryId);

            // The zoom pair travels as a Size: DiagramZoomX as width, DiagramZoomY as height.
            var settings = new Size(_options.Value.DiagramZoomX, _options.Value.DiagramZoomY);
            var (diagramPositions, startPositionOffset) = _treeManager.GetDiagramPositions(user.RepositoryId, guid, settings);
            var toDecoratedElements = new List<(Rectangle Rectangle, IEnumerable<string> Supported, IEnumerable<string> Input, IEnumerable<string> Referenced, IEnumerable<string> Output)>();
            foreach (var diagramPosition in diagramPositions)
            {
                var element = await repo.GetElementAsync(diagramPosition.ObjectGUID);
                // Positions whose ObjectGUID has no element in the repository are skipped, so the
                // list can be shorter than diagramPositions.
                if (element is not null)
                {
                    var res = await element.GetDecoratedElementsAsync();
                    // The four Select calls are deferred, so each name is computed through .Result
                    // when DecorateElements enumerates the sequence, not at this line.
                    toDecoratedElements.Add((diagramPosition.Rectangle, res.Supported.Select(entArchElement => entArchElement.GetNameWithClassifier().Result), res.Input.Select(entArchElement => entArchElement.GetNameWithClassifier().Result), res.Referenced.Select(entArchElement => entArchElement.GetNameWithClassifier().Result), res.Output.Select(entArchElement => entArchElement.GetNameWithClassifier().Result)));
                }
            }

            // Entries reach the helper in the same order as diagramPositions.
            var xml = DiagramDecoraterHelper.DecorateElements(toDecoratedElements);
            return Content(xml, "text/plain");
        }

        /// <summary>
        /// Returns overlay text for the Pool and Lane elements on the diagram, split into two lists
        /// and each flagged as vertical or not.
        /// </summary>
        [HttpGet]
        [Route("get-svg-mask-pools-lanes")]
        public async Task<IActionResult> GetSvgMaskForPoolAndLanes(string guid)
        {
            var user = await _userManager.GetUserAsync(User);
            if (user is null)
            {
                return Unauthorized();
            }

            var repo = await _infoportEntArchDbService.GetEntArchRepositoryDbContext(user.RepositoryId);
           

            var settings = new System.Drawing.Size(_options.Value.DiagramZoomX, _options.Value.DiagramZoomY);
            var (diagramPositions, startPositionOffset) = _treeManager.GetDiagramPositions(user.RepositoryId, guid, settings);
            var toDecoratedPools = new List<(Rectangle Rectangle, string Name, bool IsVerticalPartition)>();
            var toDecoratedLanes = new List<(Rectangle Rectangle, string Name, bool IsVerticalPartition)>();
            foreach (var diagramPosition in diagramPositions)
            {
                var element = await repo.GetElementAsync(diagramPosition.ObjectGUID);
                if (element is not null)
                {
                    // Elements with any other stereotype add nothing to either list.
                    if (element.Stereotype == "Pool" || element.Stereotype == "Lane") {
                        // The diagram is loaded with the same guid used for the positions, and it
                        // is loaded again for every Pool or Lane found.
                        var diagram = await repo.GetDiagramAsync( guid);

                        var diagramObject = await repo.TryGetDiagramObjectOnDiagramAsync(element, diagram);

                        // If the element has no diagram object on this diagram, the
                        // null-conditional falls through to false, so the partition counts as
                        // horizontal.
                        var IsVertical = diagramObject?.DiagramObjectStyle.IsVerticalPartition ?? false;

                        switch (element.Stereotype)
                        {
                            case "Pool":
                                toDecoratedPools.Add((diagramPosition.Rectangle, await element.GetNameWithClassifier(), IsVertical));
                                break;
                            case "Lane":
                                toDecoratedLanes.Add((diagramPosition.Rectangle, await element.GetNameWithClassifier(), IsVertical));
                                break;
                        }
                    }
                    
                }
            }

            var xml = DiagramDecoraterHelper.DecoratePoolsAndLanes(toDecoratedPools, toDecoratedLanes);
            return Content(xml, "text/plain");
        }
    }
}
