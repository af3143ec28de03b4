/*
 * Renders the change log of one publication section as an HTML page: a localized heading, a GET
 * form with a recursive checkbox, a sortable and searchable table of log entries, and a paging
 * bar. Every sorting, searching and paging partial gets the current recursive flag in its own
 * parameter dictionary, so changing sort order, filter or page keeps that choice. Each row looks
 * up its section and envelope in two model dictionaries keyed by ID, and wraps them in a link only
 * when the stored permission flag allows it. Old and new values are formatted by change type:
 * status values are localized, From and To values are parsed as invariant dates and reformatted,
 * and other values go through the display template.
 */
#pragma warning disable 1591

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Publication_SectionLog), @"mvc.1.0.view", @"/Views/Publication/SectionLog.cshtml")]
namespace AspNetCoreGeneratedDocument
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Http.Features;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable restore
#line 1 "/Views/Publication/SectionLog.cshtml"
using System.Globalization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "/Views/Publication/SectionLog.cshtml"
using Calvovia.AspNetCore.Enumeration;

#line default
#line hidden
#nullable disable
    // Razor page typed to PublicationEnvelopeLogViewModel, so Model, Html and the DisplayNameFor
    // and DisplayFor lambdas all use that type; the checksum attributes record SHA-256 hashes of
    // this view file and of the shared imports file.
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"1c408e7b9da909cf85d2d4378a29af613532385785f8abb74c212bf795e77e72", @"/Views/Publication/SectionLog.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Publication/SectionLog.cshtml")]
    #nullable restore
    internal sealed class Views_Publication_SectionLog : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.PublicationViewModels.PublicationEnvelopeLogViewModel>
    #nullable disable
    {
        /// <summary>
        /// Properties marked RazorInject are filled from dependency injection by the page activator
        /// before ExecuteAsync runs; the default! initializers only stand in for a non-null value
        /// until then, so none of them may be read from a constructor.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; } = default!;
        /// <summary>
        /// Shared resource localizer that supplies the DateTimeFormat and DateFormat patterns and
        /// the texts under the stat_pub_ and perm_pub_ keys used in the table rows.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; } = default!;
        /// <summary>
        /// View-specific localizer over this view's own resources; it gives the LogSection title
        /// and the Recursive checkbox label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Builds the Section and Envelope action links in the table rows.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Helper bound to the page model type; DisplayNameFor and DisplayFor below read model
        /// metadata through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute] public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.PublicationViewModels.PublicationEnvelopeLogViewModel> Html { get; private set; } = default!;
        #nullable restore
        /// <summary>
        /// Writes the whole page top to bottom in one pass; each awaited partial finishes before
        /// the next literal is written, so the HTML order follows the order of these calls. An
        /// exception from a lookup or a date parse stops rendering partway through.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // Line breaks that come before the first markup of the view.
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#line 5 "/Views/Publication/SectionLog.cshtml"
  
    // Sets the page title in ViewData before any partial runs, so the copied ViewDataDictionary
    // instances passed to the partials below also carry it.
    ViewData["Title"] = Localizer["LogSection"];

#line default
#line hidden
#nullable disable
            // Opens the outer container div; it stays open until the final closing tag at the end
            // of the method.
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
#nullable restore
#line 10 "/Views/Publication/SectionLog.cshtml"
// Header buttons come from a partial fed with the section view model, not with the log list.
Write(await Html.PartialAsync("./Shared/Section_HeadBtn", Model.SectionViewModel));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    <h1>\r\n        ");
#nullable restore
#line 13 "/Views/Publication/SectionLog.cshtml"
   // Localized title text; as IHtmlContent it is written without further encoding, unlike plain
   // strings passed to Write.
   Write(Localizer["LogSection"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 13 "/Views/Publication/SectionLog.cshtml"
                              // A filtering-name partial receives the log collection itself and is
                              // placed inside the h1 next to the title.
                              Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.Logs));

#line default
#line hidden
#nullable disable
            // Closes the heading and opens the right-floated block that holds the form.
            WriteLiteral("\r\n    </h1>\r\n\r\n    <div class=\"float-end\">\r\n");
#nullable restore
#line 16 "/Views/Publication/SectionLog.cshtml"
         // GET form aimed at the current action; the using block makes the helper emit the closing
         // form tag on dispose, after the checkbox partial, so both fields sit inside the form.
         using (Html.BeginForm(FormMethod.Get))
        {

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "/Views/Publication/SectionLog.cshtml"
       // Hidden id field carries the current section ID, so a submit of this form reloads the log
       // of the same section; without it the request would lose which section to show.
       Write(Html.Hidden("id", Model.SectionViewModel.Section.ID));

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "/Views/Publication/SectionLog.cshtml"
  
            
#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "/Views/Publication/SectionLog.cshtml"
       // Checkbox partial configured through a copy of ViewData: field name recursive, label from
       // the Recursive resource, checked state from Model.IsResursive, enabled, and input_submit
       // set to true. The added keys live only in the copy, so they do not leak into later
       // partials that copy ViewData again.
       Write(await Html.PartialAsync("../Shared/cshtml/input_checkbox", new ViewDataDictionary(ViewData)
                {
                    { "div_class", "mb-3 ip-field" },
                    { "label_visible", true },
                    { "input_submit", true },
                    { "label_name", "recursive" },
                    { "label_value", Localizer["Recursive"].Value },
                    { "input_checked", Model.IsResursive },
                    { "input_disabled", false }
                }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 30 "/Views/Publication/SectionLog.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Closes the right-floated form block.
            WriteLiteral("    </div>\r\n\r\n    ");
#nullable restore
#line 33 "/Views/Publication/SectionLog.cshtml"
// Info headline for the current section, with section_link passed as true in a copied ViewData.
Write(await Html.PartialAsync("./Shared/Section_InfoHeadline", Model.SectionViewModel, new ViewDataDictionary(ViewData) { { "section_link", true} }));

#line default
#line hidden
#nullable disable
            // Starts the bordered log table and its header row.
            WriteLiteral(@"

    <table class=""table table-hover table-sm table-bordered"">
        <thead>
            <tr>
                <th>
                    ");
#nullable restore
#line 39 "/Views/Publication/SectionLog.cshtml"
               // Each column header pairs a sorting partial and a searching partial with the same
               // input_name, the field path that sort and search apply to. The label comes from
               // DisplayNameFor on Logs.First(): that lambda is read as an expression for metadata
               // and not run, so an empty Logs list does not throw here. input_params repeats the
               // recursive flag so the sort link keeps it.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "ChangeTimestamp" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().ChangeTimestamp) }
                    }));

#line default
#line hidden
#nullable disable
            // Whitespace between the sort control and the search control of the same header cell.
            WriteLiteral("\r\n                    ");
#nullable restore
#line 48 "/Views/Publication/SectionLog.cshtml"
               // Search box for the timestamp column; input_type is string here and in every other
               // column of this table, so even the timestamp is searched as text.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "ChangeTimestamp" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            // Closes the timestamp header cell and opens the user name cell.
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 51 "/Views/Publication/SectionLog.cshtml"
               // User name column; the path ChangeUser.UserName reaches through the entry to the
               // user who made the change.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "ChangeUser.UserName" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().ChangeUser.UserName) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 60 "/Views/Publication/SectionLog.cshtml"
               // Search box bound to the same ChangeUser.UserName path as the sort control above
               // it.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "ChangeUser.UserName" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 63 "/Views/Publication/SectionLog.cshtml"
               // First name column of the changing user, sorted under ChangeUser.FirstName.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "ChangeUser.FirstName" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().ChangeUser.FirstName) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 72 "/Views/Publication/SectionLog.cshtml"
               // Search box for the first name, same path as its sort control.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "ChangeUser.FirstName" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 75 "/Views/Publication/SectionLog.cshtml"
               // Surname column of the changing user, sorted under ChangeUser.SurName.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "ChangeUser.SurName" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().ChangeUser.SurName) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 84 "/Views/Publication/SectionLog.cshtml"
               // Search box for the surname, same path as its sort control.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "ChangeUser.SurName" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 87 "/Views/Publication/SectionLog.cshtml"
               // Section column: sort and search use the path Section.Name while the label comes
               // from Envelope.Section, so the sort key and the heading text follow different
               // paths.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "Section.Name" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().Envelope.Section) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 96 "/Views/Publication/SectionLog.cshtml"
               // Search box for the section column, also keyed as Section.Name.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "Section.Name" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 99 "/Views/Publication/SectionLog.cshtml"
               // Envelope column: sort and search key is Envelope.Name, label from the Envelope
               // property.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "Envelope.Name" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().Envelope) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 108 "/Views/Publication/SectionLog.cshtml"
               // Search box for the envelope column, keyed as Envelope.Name.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "Envelope.Name" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 111 "/Views/Publication/SectionLog.cshtml"
               // Change type column: sort and search key is Status.Type while the label comes from
               // ChangeType.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "Status.Type" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().ChangeType) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 120 "/Views/Publication/SectionLog.cshtml"
               // Search box for the change type, keyed as Status.Type.
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "Status.Type" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 123 "/Views/Publication/SectionLog.cshtml"
               // Old value column, sorted as the raw OldValue text, so dates stored in it sort as
               // strings and not by time.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "OldValue" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().OldValue) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 132 "/Views/Publication/SectionLog.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "OldValue" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th>
                    ");
#nullable restore
#line 135 "/Views/Publication/SectionLog.cshtml"
               // New value column, sorted as the raw NewValue text in the same way.
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model,
                    new ViewDataDictionary(ViewData)
                    {
                        { "input_disabled", false },
                        { "input_name", "NewValue" },
                        { "input_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } },
                        { "input_value", Html.DisplayNameFor(model => model.Logs.First().NewValue) }
                    }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 144 "/Views/Publication/SectionLog.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_disabled", false }, { "input_name", "NewValue" }, { "input_params", new Dictionary<string, object> { { "recursive", Model.IsResursive } } }, { "input_type", "string" }}));

#line default
#line hidden
#nullable disable
            // Ends the header with an empty cell and opens the body.
            WriteLiteral(@"
                </th>
                <th>
                </th>
            </tr>
        </thead>

        <tbody>
");
#nullable restore
#line 154 "/Views/Publication/SectionLog.cshtml"
             // One table row per entry in Model.Logs, in the order the collection yields them; the
             // view neither reorders nor filters. With an empty list the body stays empty and the
             // paging partial below still runs.
             foreach (var item in Model.Logs)
            {

#line default
#line hidden
#nullable disable
            // Opens the row and its timestamp cell.
            WriteLiteral("                <tr>\r\n                    <td>\r\n                        ");
#nullable restore
#line 157 "/Views/Publication/SectionLog.cshtml"
                   // Timestamp formatted with the pattern stored under DateTimeFormat in the
                   // shared resources; ToString without a provider applies the current culture, so
                   // names and separators follow the request language.
                   Write(item.ChangeTimestamp.ToString(SharedLocalizer["DateTimeFormat"].Value));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                        ");
#nullable restore
#line 160 "/Views/Publication/SectionLog.cshtml"
                   // User name shown through the display template for its type, which HTML-encodes
                   // the text.
                   Write(Html.DisplayFor(modelItem => item.ChangeUser.UserName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                        ");
#nullable restore
#line 163 "/Views/Publication/SectionLog.cshtml"
                   // First name of the changing user, shown the same way.
                   Write(Html.DisplayFor(modelItem => item.ChangeUser.FirstName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                        ");
#nullable restore
#line 166 "/Views/Publication/SectionLog.cshtml"
                   // Surname of the changing user, shown the same way.
                   Write(Html.DisplayFor(modelItem => item.ChangeUser.SurName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n                        <span>\r\n");
#nullable restore
#line 169 "/Views/Publication/SectionLog.cshtml"
                             // Section cell: the section of this entry's envelope is looked up by
                             // ID in SectionInChangeLog, so the model must hold an entry for every
                             // section ID that Logs refers to. Only when that entry's permission
                             // includes the Structure flag is the section head wrapped in a link;
                             // HasFlag checks that bit, whatever other bits are set.
                             if (Model.SectionInChangeLog[item.Envelope.Section.ID].Permission.HasFlag(Calvovia.AspNetCore.Publication.PublicationSectionPermissionFlag.Structure))
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <a");
            // Writes the href attribute around one value, the link URL built on the next line.
            BeginWriteAttribute("href", " href=\"", 8870, "\"", 9020, 1);
#nullable restore
#line 171 "/Views/Publication/SectionLog.cshtml"
// The Section action id is taken from the dictionary entry's own Section.ID, not read again from
// the log item.
WriteAttributeValue("", 8877, Url.Action("Section", "Publication", new { id = Model.SectionInChangeLog[item.Envelope.Section.ID].Section.ID }), 8877, 143, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    ");
#nullable restore
#line 172 "/Views/Publication/SectionLog.cshtml"
                               // Section head partial with description set to false; the unlinked
                               // branch below passes the same model and flag, so both look alike
                               // apart from the anchor.
                               Write(await Html.PartialAsync("./Shared/Section_InfoHead", Model.SectionInChangeLog[item.Envelope.Section.ID], new ViewDataDictionary(ViewData) {{ "description", false}}));

#line default
#line hidden
#nullable disable
            // Closes the anchor of the linked branch.
            WriteLiteral("\r\n                                </a>\r\n");
#nullable restore
#line 174 "/Views/Publication/SectionLog.cshtml"
                            }
                            else
                            {
                                

#line default
#line hidden
#nullable disable
#nullable restore
#line 176 "/Views/Publication/SectionLog.cshtml"
                           // Without the Structure permission the same section head is written as
                           // plain content with no link.
                           Write(await Html.PartialAsync("./Shared/Section_InfoHead", Model.SectionInChangeLog[item.Envelope.Section.ID], new ViewDataDictionary(ViewData) {{ "description", false}}));

#line default
#line hidden
#nullable disable
#nullable restore
#line 176 "/Views/Publication/SectionLog.cshtml"
                                                                                                                                                                                                   
                            }

#line default
#line hidden
#nullable disable
            // Closes the section cell and opens the envelope cell.
            WriteLiteral("                        </span>\r\n                    </td>\r\n                    <td>\r\n                        <span>\r\n");
#nullable restore
#line 180 "/Views/Publication/SectionLog.cshtml"
                             // Envelope cell follows the same pattern with EnvelopeInChangeLog
                             // keyed by envelope ID and the Read flag; the model must hold an
                             // entry for every envelope ID in Logs.
                             if (Model.EnvelopeInChangeLog[item.Envelope.ID].Permission.HasFlag(Calvovia.AspNetCore.Publication.PublicationEnvelopePermissionFlag.Read))
                            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                                <a");
            BeginWriteAttribute("href", " href=\"", 9922, "\"", 10028, 1);
#nullable restore
#line 182 "/Views/Publication/SectionLog.cshtml"
// The Envelope action id comes straight from the log item's envelope ID.
WriteAttributeValue("", 9929, Url.Action("Envelope", "Publication", new { id = item.Envelope.ID }), 9929, 99, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">\r\n                                    ");
#nullable restore
#line 183 "/Views/Publication/SectionLog.cshtml"
                               // Envelope head partial with status passed as false, so the same
                               // data appears in both branches.
                               Write(await Html.PartialAsync("./Shared/Envelope_InfoHead", Model.EnvelopeInChangeLog[item.Envelope.ID], new ViewDataDictionary(ViewData) { { "status", false } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                                </a>\r\n");
#nullable restore
#line 185 "/Views/Publication/SectionLog.cshtml"
                            }
                            else
                            {
                                

#line default
#line hidden
#nullable disable
#nullable restore
#line 187 "/Views/Publication/SectionLog.cshtml"
                           // Without Read permission the envelope head is written with no link.
                           Write(await Html.PartialAsync("./Shared/Envelope_InfoHead", Model.EnvelopeInChangeLog[item.Envelope.ID], new ViewDataDictionary(ViewData) { { "status", false} }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 187 "/Views/Publication/SectionLog.cshtml"
                                                                                                                                                                               
                            }

#line default
#line hidden
#nullable disable
            // Closes the envelope cell and opens the change type cell.
            WriteLiteral("                        </span>\r\n                    </td>\r\n                    <td>\r\n                        ");
#nullable restore
#line 191 "/Views/Publication/SectionLog.cshtml"
                   // Change type label: the resource key is stat_pub_ joined to the raw type, so
                   // type Status looks up stat_pub_Status. A key missing from the resources makes
                   // the localizer return the key name itself as the text.
                   Write(SharedLocalizer["stat_pub_" + item.ChangeType.Type]);

#line default
#line hidden
#nullable disable
            // Closes the change type cell and opens the old value cell.
            WriteLiteral("\r\n                    </td>\r\n                    <td>\r\n");
#nullable restore
#line 194 "/Views/Publication/SectionLog.cshtml"
                         // A null old value leaves the cell empty. Otherwise Status entries are
                         // localized, From and To entries are shown as dates, and all other types
                         // go through DisplayFor.
                         if (item.OldValue is not null)
                        {
                            // The string pattern match is exact and case-sensitive, so a type
                            // spelled differently falls through to the other branches.
                            if (item.ChangeType.Type is "Status")
                            {

#line default
#line hidden
#nullable disable
#nullable restore
#line 197 "/Views/Publication/SectionLog.cshtml"
                           // The stored value is used as a key suffix: a value X is looked up as
                           // perm_pub_X in the shared resources.
                           Write(SharedLocalizer["perm_pub_" + item.OldValue]);

#line default
#line hidden
#nullable disable
#nullable restore
#line 198 "/Views/Publication/SectionLog.cshtml"
                            }
                            else
                            {
                                // Matches a type exactly equal to From or to To.
                                if (item.ChangeType.Type is "From" or "To")
                                {
                                    // The stored text must follow the invariant general G pattern,
                                    // month/day/year with a 24-hour time; ParseExact throws
                                    // FormatException otherwise, which stops the page. A date on
                                    // the day of DateTime.MinValue prints nothing, leaving the
                                    // cell empty.
                                    if (DateTime.ParseExact(item.OldValue, "G", DateTimeFormatInfo.InvariantInfo).Date !=
                                        DateTime.MinValue.Date)
                                    {
                                        // Likewise a date on the day of DateTime.MaxValue prints
                                        // nothing, so both open-ended bounds show as blank. Only
                                        // the Date part is compared, so any time of day on those
                                        // two days is also hidden.
                                        if (DateTime.ParseExact(item.OldValue, "G", DateTimeFormatInfo.InvariantInfo).Date !=
                                            DateTime.MaxValue.Date)
                                        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 206 "/Views/Publication/SectionLog.cshtml"
                                       // Parsed once more and printed with the DateFormat pattern
                                       // from the shared resources in the current culture, which
                                       // drops the time part.
                                       Write(DateTime.ParseExact(item.OldValue, "G", DateTimeFormatInfo.InvariantInfo)
                                            .ToString(SharedLocalizer["DateFormat"].Value));

#line default
#line hidden
#nullable disable
#nullable restore
#line 207 "/Views/Publication/SectionLog.cshtml"
                                        }
                                    }
                                }
                                else
                                {
#line default
#line hidden
#nullable disable
#nullable restore
#line 211 "/Views/Publication/SectionLog.cshtml"
                               // Any other change type shows the raw old value through the display
                               // template, which HTML-encodes it.
                               Write(Html.DisplayFor(modelItem => item.OldValue));

#line default
#line hidden
#nullable disable
#nullable restore
#line 212 "/Views/Publication/SectionLog.cshtml"
                                }
                            }
                        }

#line default
#line hidden
#nullable disable
            // Closes the old value cell and opens the new value cell.
            WriteLiteral("                    </td>\r\n                    <td>\r\n");
#nullable restore
#line 217 "/Views/Publication/SectionLog.cshtml"
                         // New value cell repeats the old value logic with NewValue; a change to
                         // either branch has to be mirrored in the other to keep both columns
                         // consistent.
                         if (item.NewValue is not null)
                        {
                            // Same exact, case-sensitive match on Status as in the old value cell.
                            if (item.ChangeType.Type is "Status")
                            {

#line default
#line hidden
#nullable disable
#nullable restore
#line 220 "/Views/Publication/SectionLog.cshtml"
                           // Status value X is looked up as perm_pub_X, as for the old value.
                           Write(SharedLocalizer["perm_pub_" + item.NewValue]);

#line default
#line hidden
#nullable disable
#nullable restore
#line 221 "/Views/Publication/SectionLog.cshtml"
                            }
                            else
                            {
                                // Exact match on From or To selects the date branch for the new
                                // value.
                                if (item.ChangeType.Type is "From" or "To")
                                {
                                    // Same invariant G parse as the old value; a value in another
                                    // pattern throws and stops rendering, and a date on the
                                    // MinValue day prints nothing.
                                    if (DateTime.ParseExact(item.NewValue, "G", DateTimeFormatInfo.InvariantInfo).Date !=
                                        DateTime.MinValue.Date)
                                    {
                                        // A date on the MaxValue day also prints nothing,
                                        // comparing only the Date part.
                                        if (DateTime.ParseExact(item.NewValue, "G", DateTimeFormatInfo.InvariantInfo).Date !=
                                            DateTime.MaxValue.Date)
                                        {
#line default
#line hidden
#nullable disable
#nullable restore
#line 229 "/Views/Publication/SectionLog.cshtml"
                                       // Printed with the DateFormat pattern in the current
                                       // culture, without the time.
                                       Write(DateTime.ParseExact(item.NewValue, "G", DateTimeFormatInfo.InvariantInfo)
                                            .ToString(SharedLocalizer["DateFormat"].Value));

#line default
#line hidden
#nullable disable
#nullable restore
#line 230 "/Views/Publication/SectionLog.cshtml"
                                        }
                                    }
                                }
                                else
                                {
#line default
#line hidden
#nullable disable
#nullable restore
#line 234 "/Views/Publication/SectionLog.cshtml"
                               // Other change types show the raw new value through the display
                               // template.
                               Write(Html.DisplayFor(modelItem => item.NewValue));

#line default
#line hidden
#nullable disable
#nullable restore
#line 235 "/Views/Publication/SectionLog.cshtml"
                                }
                            }
                        }

#line default
#line hidden
#nullable disable
            // Closes the new value cell and the row.
            WriteLiteral("                    </td>\r\n                </tr>\r\n");
#nullable restore
#line 240 "/Views/Publication/SectionLog.cshtml"
            }

#line default
#line hidden
#nullable disable
            // Closes the table body and the table before the paging bar.
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
#nullable restore
#line 243 "/Views/Publication/SectionLog.cshtml"
// Paging partial receives the log collection and builds its links to the SectionLog action;
// paging_params adds recursive so that moving between pages keeps the current recursive choice.
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.Logs,
        new ViewDataDictionary(ViewData)
        {
            { "link_action", "SectionLog" },
            { "paging_params", new Dictionary<string,object>{ { "recursive", Model.IsResursive } } }
        })
    );

#line default
#line hidden
#nullable disable
            // Closes the outer container div opened at the start of the page.
            WriteLiteral("\r\n</div>");
        }
    }
}
#pragma warning restore 1591
