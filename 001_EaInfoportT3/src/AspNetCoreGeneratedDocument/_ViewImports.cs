#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Models;
    using EaInfoportT3.Services;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Identity;
    using Microsoft.AspNetCore.Antiforgery;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Logging;
}
#pragma warning restore 1591
