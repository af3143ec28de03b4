/*
 * Renders the glossary page as an HTML table of TGlossary rows, with each value taken from the
 * ViewMV model. ExecuteAsync writes the markup in document order and hands the repeated pieces to
 * two helpers: WriteHeaderItemAsync builds a sortable, searchable column header, and
 * WriteHrefAttribute writes link targets. Model.IsRepositoryAdmin is checked in three places: the
 * create button, an extra header cell and each row's edit/delete cell. These checks must stay in
 * step so that header and body cells line up. Paging, messages and the table form come from shared
 * partial views, all tied to Model.TableSetupData.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Calvovia.AspNetCore.Enumeration;
using Calvovia.AspNetCore.Identity;
using Calvovia.AspNetCore.Model;
using Calvovia.Models.Model;
using EaInfoportT3.Controllers;
using EaInfoportT3.Services;
using Microsoft.AspNetCore.Identity;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Razor.Internal;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Razor.Hosting;
using Microsoft.Extensions.Configuration;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_View_Glossary), @"mvc.1.0.view", @"/Views/View/Glossary.cshtml")]

namespace AspNetCoreGeneratedDocument {
  /// <summary>
  /// Registers the page under its .cshtml path so MVC can find the compiled view for
  /// /Views/View/Glossary.cshtml.
  /// </summary>
  [RazorCompiledItemMetadata("Identifier", "/Views/View/Glossary.cshtml")]
  internal sealed class Views_View_Glossary : RazorPage<ViewMV> {
    /// <summary>
    /// Builds the page top to bottom in one pass. Every Write and WriteLiteral appends to the
    /// output in call order, so moving a call moves its markup.
    /// </summary>
    public override async Task ExecuteAsync() {
      WriteLiteral("\r\n");
      // The title comes from the shared CalvoviaLocalizer, while the visible heading uses
      // ViewLocalizer, so the two can differ.
      ViewData["Title"] = CalvoviaLocalizer["Title"];
      WriteLiteral("\r\n<div>\r\n    <div class=\"row\">\r\n        <div class=\"col-xl-12 text-center h1\">\r\n            ");
      Write(ViewLocalizer["Glossary"]);
      WriteLiteral("\r\n        </div>\r\n    </div>\r\n");

      if (Model.IsRepositoryAdmin) {
        WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-xl-6 text-start\">\r\n            </div>\r\n\r\n            <div class=\"col-xl-6 text-end\">\r\n                <a");
        WriteHrefAttribute(Url.Action("GlossaryCreate"));
        WriteLiteral(" class=\"btn btn-success\" data-btn=\"Create\">\r\n                    <i class=\"fad fa-plus-square\"></i> ");
        Write(CalvoviaLocalizer["btn_Create"]);
        WriteLiteral("\r\n                </a>\r\n            </div>\r\n        </div>\r\n");
      }

      WriteLiteral("    <hr />\r\n\r\n    ");
      // Model.Message goes to the shared messages partial, which renders any status text above the
      // table.
      Write(await Html.PartialAsync(GlobalCshtmlPages.Messages, (object)Model.Message));
      WriteLiteral("\r\n\r\n    <div class=\"table-responsive text-nowrap\">\r\n        <table class=\"table table-hover table-sm table-bordered\">\r\n            <thead>\r\n                <tr>\r\n                    <th scope=\"col\" class=\"ip-col-medium\">\r\n                        ");
      // DisplayNameFor reads only the expression's metadata and never runs First(), so an empty
      // DataGlossaries does not throw here. The second argument is the column key that the header
      // partial uses for sorting and searching.
      await WriteHeaderItemAsync(model => model.DataGlossaries.First().term, "term");
      WriteLiteral("\r\n                    </th>\r\n\r\n                    <th scope=\"col\" class=\"ip-col-medium\">\r\n                        ");
      await WriteHeaderItemAsync(model => model.DataGlossaries.First().type, "type");
      WriteLiteral("\r\n                    </th>\r\n\r\n                    <th scope=\"col\" class=\"ip-col-medium\">\r\n                        ");
      await WriteHeaderItemAsync(model => model.DataGlossaries.First().meaning, "meaning");
      WriteLiteral("\r\n                    </th>\r\n");

      // Adds an empty header cell for the action column, so admin rows that add a fifth cell still
      // line up with the header.
      if (Model.IsRepositoryAdmin) {
        WriteLiteral("                        <th scope=\"col\">\r\n                        </th>\r\n");
      }

      WriteLiteral("                </tr>\r\n            </thead>\r\n\r\n            <tbody>\r\n");

      // One row per entry on the current page. If DataGlossaries is empty, the tbody is left empty
      // while the headers and pagination still render.
      foreach (TGlossary item in Model.DataGlossaries) {
        WriteLiteral("                    <tr>\r\n                        <td>\r\n                            ");
        // Write HTML-encodes term and type, so they appear as plain text.
        Write(item.term);
        WriteLiteral("\r\n                        </td>\r\n\r\n                        <td>\r\n                            ");
        Write(item.type);
        WriteLiteral("\r\n                        </td>\r\n\r\n                        <td>\r\n                            ");
        // Html.Raw writes meaning without encoding, so any markup stored in it is rendered as
        // HTML.
        Write(Html.Raw(item.meaning));
        WriteLiteral("\r\n                        </td>\r\n");

        if (Model.IsRepositoryAdmin) {
          WriteLiteral("                            <td>\r\n                                <a");
          // The edit and delete links pass the row's GlossaryID as the glossaryID route value, so
          // each button targets only its own entry.
          WriteHrefAttribute(Url.Action("GlossaryEdit", new { glossaryID = item.GlossaryID }));
          WriteLiteral(" class=\"btn btn-sm btn-warning\" data-btn=\"Edit\">\r\n                                    <i class=\"fad fa-edit\"></i> ");
          Write(CalvoviaLocalizer["btn_Edit"]);
          WriteLiteral("\r\n                                </a>\r\n                                <a");
          WriteHrefAttribute(Url.Action("GlossaryDelete", new { glossaryID = item.GlossaryID }));
          WriteLiteral(" class=\"btn btn-sm btn-danger\" data-btn=\"Delete\">\r\n                                    <i class=\"fad fa-trash-alt\"></i> ");
          Write(CalvoviaLocalizer["btn_Delete"]);
          WriteLiteral("\r\n                                </a>\r\n                            </td>\r\n");
        }

        WriteLiteral("                    </tr>\r\n");
      }

      WriteLiteral("            </tbody>\r\n        </table>\r\n    </div>\r\n\r\n    ");
      // DataGlossaries is passed both as the row source above and as the Pagination object, so the
      // pager and the rows describe the same page.
      Write(await Html.PartialAsync(GlobalCshtmlPages.TablePagination, new CshtmlPaginationData() { CshtmlTableSetup = Model.TableSetupData, Pagination = Model.DataGlossaries }));
      WriteLiteral("\r\n    ");
      // The table form posts back to the Glossary action under the same TableName as the headers
      // and pager, which keeps sort, search and paging state together.
      Write(await Html.PartialAsync(GlobalCshtmlPages.TableForm, new CshtmlForm() { TableName = Model.TableSetupData.TableName, Url = Url.Action("Glossary") }));
      WriteLiteral("\r\n\r\n    <div class=\"row\">\r\n        <div class=\"col-xl-6 text-start\">\r\n        </div>\r\n\r\n        <div class=\"col-xl-6 text-end\">\r\n        </div>\r\n    </div>\r\n</div>");
    }

    /// <summary>
    /// Builds the data for one header cell and renders it through the TableHeaderItem partial.
    /// VisualName comes from the column's display metadata, and Searching and Sorting are enabled
    /// for every column this page uses.
    /// </summary>
    private async Task WriteHeaderItemAsync(Expression<Func<ViewMV, string>> expression, string uniqueName) {
      var headerItem = new CshtmlHeaderItemData() {
        CshtmlTableSetup = Model.TableSetupData,
        VisualName = Html.DisplayNameFor(expression),
        UniqueName = uniqueName,
        Searching = true,
        Sorting = true
      };
      // The partial's result is awaited and written in place, so the header cell appears exactly
      // where the call sits inside its th.
      Write(await Html.PartialAsync(GlobalCshtmlPages.TableHeaderItem, headerItem));
    }

    /// <summary>
    /// Writes ' href="url"' through the Razor attribute writer instead of as a literal string, so
    /// the URL is HTML-encoded.
    /// </summary>
    private void WriteHrefAttribute(string url) {
      // Declares a single attribute value. Under Razor's conditional-attribute rule, a null URL
      // from Url.Action leaves out the whole href.
      BeginWriteAttribute("href", " href=\"", 0, "\"", 0, 1);
      // isLiteral false marks the URL as a runtime value, so it is encoded on write. The zero
      // offsets carry no source position.
      WriteAttributeValue("", 0, url, 0, 0, false);
      EndWriteAttribute();
    }

    [RazorInject]
    public IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }

    /// <summary>
    /// Supplies the page heading text; the button labels come from CalvoviaLocalizer instead.
    /// </summary>
    [RazorInject]
    public IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }

    [RazorInject]
    public IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }

    [RazorInject]
    public SignInManager<ApplicationUser> SignInManager { get; private set; }

    [RazorInject]
    public UserManager<ApplicationUser> UserManager { get; private set; }

    [RazorInject]
    public ApplicationUserManager ApplicationUserManager { get; private set; }

    [RazorInject]
    public IConfiguration Configuration { get; private set; }

    [RazorInject]
    public IViewLocalizer Localizer { get; private set; }

    [RazorInject]
    public Licence PortalLicence { get; private set; }

    [RazorInject]
    public IModelExpressionProvider ModelExpressionProvider { get; private set; }

    [RazorInject]
    public IUrlHelper Url { get; private set; }

    [RazorInject]
    public IViewComponentHelper Component { get; private set; }

    [RazorInject]
    public IJsonHelper Json { get; private set; }

    /// <summary>
    /// The typed helper makes the DisplayNameFor lambdas and PartialAsync calls work against
    /// ViewMV.
    /// </summary>
    [RazorInject]
    public IHtmlHelper<ViewMV> Html { get; private set; }
  }
}
