/*
 * Receives the controller's collaborators through constructor injection and keeps them in
 * read-only fields for the class's methods to use. Because of the Authorize attribute, every
 * action on the controller requires an authenticated user. Only the logger is checked for null;
 * every other dependency is stored exactly as it is passed in.
 */
using System;
using System.Buffers.Binary;
using System.Dynamic;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Text.Json;
using EaInfoportT3.AuditLog;
using EaInfoportT3.Services;
using EaInfoportT3.Services.Repository;
using Calvovia.AspNetCore.DynamicDetail;
using Microsoft.AspNetCore.Authorization;
using Calvovia.AspNetCore.Identity;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Hosting;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using MailKit.Net.Smtp;
using MimeKit;
using MailKit.Security;

using System.Net.Http;
using System.Net.Http.Headers;
using Calvovia.AspNetCore.Model;
using Repository = Calvovia.AspNetCore.Identity.Repository;

namespace EaInfoportT3.Controllers
{
    [Authorize]
    [Authorize]
    public partial class ModelController : CalvoviaController
    {
        private readonly ModelManager _modelManager;
        private readonly TreeManager _treeManager;
        private readonly DynamicDetailManager _dynamicDetailManager;
        private readonly InfoportManager _infoportManager;
        private readonly UserManager<ApplicationUser> _userManager;
        /// <summary>
        /// Repository here is the alias declared above for the Calvovia identity type, not the
        /// EaInfoportT3.Services.Repository namespace that is also imported.
        /// </summary>
        private readonly RepositoryManager<Repository, ApplicationUser, ApplicationGroup> _repositoryManager;
        /// <summary>
        /// Filled from an ILogger&lt;ModelController&gt;, so log entries are written under the
        /// controller's type name as their category.
        /// </summary>
        private readonly ILogger Logger;
        private readonly IWebHostEnvironment _hostingEnvironment;
        private readonly Licence _licence;
        private readonly IAuditServicePackageAccess _auditServicePackageAccess;

        public ModelController(ModelManager modelManager, TreeManager treeManager, DynamicDetailManager dynamicDetailManager, InfoportManager infoportManager, UserManager<ApplicationUser> userManager, RepositoryManager<Repository, ApplicationUser, ApplicationGroup> repositoryManager, Licence licence, ILogger<ModelController> logger, IWebHostEnvironment hostingEnvironment, IAuditServicePackageAccess auditServicePackageAccess)
        {
            _modelManager = modelManager;
            _treeManager = treeManager;
            _dynamicDetailManager = dynamicDetailManager;
            _userManager = userManager;
            _repositoryManager = repositoryManager;
            _infoportManager = infoportManager;
            _licence = licence;
            _auditServicePackageAccess = auditServicePackageAccess;
            // A null logger throws ArgumentNullException. That stops construction, so no
            // controller instance exists without a logger, even though the fields above were
            // already assigned.
            Logger = logger ?? throw new ArgumentNullException(nameof(logger));
            _hostingEnvironment = hostingEnvironment;
        }
    }
}
