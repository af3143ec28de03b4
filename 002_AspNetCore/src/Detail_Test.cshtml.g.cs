#pragma checksum "/Views/Repository/Detail_Test.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "3620213cecfb7787ee5690b07107a5dcb44be58b"
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Test), @"mvc.1.0.view", @"/Views/Repository/Detail_Test.cshtml")]
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 2 "/Views/_ViewImports.cshtml"
using Microsoft.Extensions.Configuration;

#line default
#line hidden
#line 3 "/Views/_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#line 4 "/Views/_ViewImports.cshtml"
using Microsoft.CSharp;

#line default
#line hidden
#line 5 "/Views/_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 6 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
#line 7 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 8 "/Views/_ViewImports.cshtml"
using EaInfoportT3;

#line default
#line hidden
#line 9 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Services;

#line default
#line hidden
#line 10 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Controllers;

#line default
#line hidden
#line 11 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Models;

#line default
#line hidden
#line 12 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 13 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 14 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 15 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Models.ManageViewModels;

#line default
#line hidden
#line 16 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 17 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 18 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 19 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 20 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Models.RepositoryViewModels;

#line default
#line hidden
#line 21 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Models.AccountViewModels;

#line default
#line hidden
#line 22 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 23 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Identity;

#line default
#line hidden
#line 24 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 25 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Authentication.OpenIdConnect;

#line default
#line hidden
#line 26 "/Views/_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Localization;

#line default
#line hidden
#line 27 "/Views/_ViewImports.cshtml"
using EaInfoportT3;

#line default
#line hidden
#line 28 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 29 "/Views/_ViewImports.cshtml"
using Calvovia.AspNetCore.Model;

#line default
#line hidden
#line 30 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 31 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 32 "/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 33 "/Views/_ViewImports.cshtml"
using Calvovia.AspNetCore.Identity;

#line default
#line hidden
#line 34 "/Views/_ViewImports.cshtml"
using EaInfoportT3.Services;

#line default
#line hidden
#line 35 "/Views/_ViewImports.cshtml"
using X.PagedList;

#line default
#line hidden
#line 37 "/Views/_LayoutGuestMenu.cshtml"
using Microsoft.AspNetCore.Authorization;

#line default
#line hidden
#line 1 "/Views/Repository/Detail_Test.cshtml"
using Microsoft.AspNetCore.Http.Extensions;

#line default
#line hidden
#line 2 "/Views/Repository/Detail_Test.cshtml"

#line default
#line hidden
#line 3 "/Views/Repository/Detail_Test.cshtml"

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3620213cecfb7787ee5690b07107a5dcb44be58b", @"/Views/Repository/Detail_Test.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Test : Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(19, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(103, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 5 "/Views/Repository/Detail_Test.cshtml"
  
    Layout = null;

#line default
#line hidden
            BeginContext(124, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 8 "/Views/Repository/Detail_Test.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Tests";

#line default
#line hidden
            BeginContext(177, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(255, 38, true);
            WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
            EndContext();
#line 15 "/Views/Repository/Detail_Test.cshtml"
     foreach (IDictionary<string, object> property in Model.Detail.Tests)
    {

#line default
#line hidden
            BeginContext(418, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(432, 5, true);
            WriteLiteral("  {\r\n");
            EndContext();
#line 18 "/Views/Repository/Detail_Test.cshtml"
         foreach (KeyValuePair<string, object> columnValue in property)
        {

#line default
#line hidden
            BeginContext(482, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(500, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(505, 8, false);
#line 20 "/Views/Repository/Detail_Test.cshtml"
                 Write(columnValue.Key);

#line default
#line hidden
            EndContext();
            BeginContext(514, 4, true);
            WriteLiteral("\": '");
            EndContext();
            BeginContext(520, 207, false);
#line 20 "/Views/Repository/Detail_Test.cshtml"
                                     Write(Html.Raw(System.Web.HttpUtility.HtmlEncode(columnValue.Value ?? "")
                      .Replace(@"\", @"\\")
                      .Replace("'", @"\'")
                      .Replace("\r\n", "<br/>")
                      .Replace("\n", "<br/>")
                      .Replace("\r", "<br/>")
                      .Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
            EndContext();
            BeginContext(728, 3, true);
            WriteLiteral("'\r\n");
            EndContext();
#line 25 "/Views/Repository/Detail_Test.cshtml"
             if (!columnValue.Equals(property.Last()))
            {

#line default
#line hidden
            BeginContext(786, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(808, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 28 "/Views/Repository/Detail_Test.cshtml"
            }
        }

#line default
#line hidden
            BeginContext(847, 12, true);
            WriteLiteral("            ");
            EndContext();
            BeginContext(861, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 31 "/Views/Repository/Detail_Test.cshtml"
         if (!property.Equals(((IEnumerable<IDictionary<string, object>>)Model.Detail.Tests).Last()))
        {

#line default
#line hidden
            BeginContext(1001, 16, true);
            WriteLiteral("                ");
            EndContext();
            BeginContext(1019, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 34 "/Views/Repository/Detail_Test.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(1050, 64, true);
            WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 40 "/Views/Repository/Detail_Test.cshtml"
     if (Model.Creatable)
    {

#line default
#line hidden
            BeginContext(1148, 100, true);
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 1248, "\"", 1418, 9);
#line 43 "/Views/Repository/Detail_Test.cshtml"
WriteAttributeValue("", 1255, Url.Action("Add", "Model"), 1255, 75, false);

#line default
#line hidden
WriteAttributeValue("", 1330, "?", 1330, 1, true);
#line 44 "/Views/Repository/Detail_Test.cshtml"
WriteAttributeValue("", 1331, "Guid", 1331, 23, false);

#line default
#line hidden
WriteAttributeValue("", 1354, "=", 1354, 1, true);
#line 44 "/Views/Repository/Detail_Test.cshtml"
WriteAttributeValue("", 1355, Model.Guid, 1355, 13, false);

#line default
#line hidden
WriteAttributeValue("", 1368, "&Type=", 1368, 6, true);
#line 44 "/Views/Repository/Detail_Test.cshtml"
WriteAttributeValue("", 1374, "Test", 1374, 25, false);

#line default
#line hidden
WriteAttributeValue("", 1399, "&View=", 1399, 6, true);
#line 44 "/Views/Repository/Detail_Test.cshtml"
WriteAttributeValue("", 1405, Model.View, 1405, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1419, 59, true);
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
            EndContext();
            BeginContext(1480, 25, false);
#line 45 "/Views/Repository/Detail_Test.cshtml"
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
            EndContext();
            BeginContext(1506, 36, true);
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
            EndContext();
#line 48 "/Views/Repository/Detail_Test.cshtml"
    }

#line default
#line hidden
            BeginContext(1549, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 50 "/Views/Repository/Detail_Test.cshtml"
     foreach (var elementProperty in Model.RepoPropertyBundle)
    {
        if (elementProperty.Key == "Test")
        {

#line default
#line hidden
            BeginContext(1676, 194, true);
            WriteLiteral("            <table id=\"repository-detail-test\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n");
            EndContext();
#line 59 "/Views/Repository/Detail_Test.cshtml"
                     foreach (var propertyName in elementProperty.Value.Item1)
                    {

#line default
#line hidden
            BeginContext(1974, 66, true);
            WriteLiteral("                            <th>\r\n                                ");
            EndContext();
            BeginContext(2042, 17, false);
#line 62 "/Views/Repository/Detail_Test.cshtml"
                           Write(Localizer[propertyName]);

#line default
#line hidden
            EndContext();
            BeginContext(2060, 37, true);
            WriteLiteral("\r\n                            </th>\r\n");
            EndContext();
#line 64 "/Views/Repository/Detail_Test.cshtml"
                    }

#line default
#line hidden
            BeginContext(2124, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 66 "/Views/Repository/Detail_Test.cshtml"
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(2218, 69, true);
            WriteLiteral("                            <th>\r\n                            </th>\r\n");
            EndContext();
#line 70 "/Views/Repository/Detail_Test.cshtml"
                    }

#line default
#line hidden
            BeginContext(2314, 177, true);
            WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n                </tbody>\r\n                <tfoot>\r\n                </tfoot>\r\n            </table>\r\n");
            EndContext();
#line 78 "/Views/Repository/Detail_Test.cshtml"
        }
    }

#line default
#line hidden
            BeginContext(2509, 206, true);
            WriteLiteral(@"</div>

<script>
    $(function() {
        $(""#repository-detail-test tfoot"").html($(""#repository-detail-test thead"").html());

        function formatChildRow(data) {
            var text = """";

");
            EndContext();
#line 89 "/Views/Repository/Detail_Test.cshtml"
             foreach (var elementProperty in Model.RepoPropertyBundle)
            {
                if (elementProperty.Key == "Test")
                {

#line default
#line hidden
            BeginContext(2840, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(2862, 54, true);
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 94 "/Views/Repository/Detail_Test.cshtml"
                     foreach (var row in elementProperty.Value.Item2)
                    {

#line default
#line hidden
            BeginContext(2992, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(3018, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 97 "/Views/Repository/Detail_Test.cshtml"
                         foreach (var data in row)
                        {

#line default
#line hidden
            BeginContext(3090, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(3124, 17, true);
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(3143, 10, false);
#line 99 "/Views/Repository/Detail_Test.cshtml"
                                             Write(data.Size);

#line default
#line hidden
            EndContext();
            BeginContext(3154, 44, true);
            WriteLiteral("\\\">\" +\r\n                                    ");
            EndContext();
            BeginContext(3200, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(3212, 21, false);
#line 100 "/Views/Repository/Detail_Test.cshtml"
                                                 Write(Localizer[data.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(3234, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
            BeginContext(3249, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(3287, 49, true);
            WriteLiteral("  \"<div>\" +\r\n                                    ");
            EndContext();
            BeginContext(3338, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(3351, 10, false);
#line 102 "/Views/Repository/Detail_Test.cshtml"
                                                Write(data.Name);

#line default
#line hidden
            EndContext();
            BeginContext(3362, 39, true);
            WriteLiteral("+\r\n                                    ");
            EndContext();
            BeginContext(3403, 46, true);
            WriteLiteral("  \"</div>\" +\r\n                                ");
            EndContext();
            BeginContext(3451, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 105 "/Views/Repository/Detail_Test.cshtml"
                        }

#line default
#line hidden
            BeginContext(3495, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(3521, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 107 "/Views/Repository/Detail_Test.cshtml"
                    }

#line default
#line hidden
            BeginContext(3559, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(3581, 15, true);
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 109 "/Views/Repository/Detail_Test.cshtml"
                }
            }

#line default
#line hidden
            BeginContext(3630, 679, true);
            WriteLiteral(@"            return text;
        }

        var table = $("".repository-detail-extend"").DataTable({
            paging: true,
            ordering: true,
            info: true,
            autoWidth: true,
            lengthChange: false,
            searching: true,

            pageLength: 10,
            width: ""100%"",
            pagingType: ""full_numbers"",

            data: elementArray,
            columns:
                [
                    {
                        className: ""details-control"",
                        orderable: false,
                        data: null,
                        defaultContent: """"
                    }
");
            EndContext();
#line 135 "/Views/Repository/Detail_Test.cshtml"
                     foreach (var elementProperty in Model.RepoPropertyBundle)
                    {
                        if (elementProperty.Key == "Test")
                        {
                            foreach (var propertyName in elementProperty.Value.Item1)
                            {

#line default
#line hidden
            BeginContext(4532, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4566, 38, true);
            WriteLiteral("  ,{\r\n                                ");
            EndContext();
            BeginContext(4606, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(4621, 6, false);
#line 142 "/Views/Repository/Detail_Test.cshtml"
                                        Write(propertyName);

#line default
#line hidden
            EndContext();
            BeginContext(4628, 35, true);
            WriteLiteral("\"\r\n                                ");
            EndContext();
            BeginContext(4665, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 144 "/Views/Repository/Detail_Test.cshtml"
                            }
                        }
                    }

#line default
#line hidden
            BeginContext(4751, 28, true);
            WriteLiteral("                            ");
            EndContext();
#line 147 "/Views/Repository/Detail_Test.cshtml"
                     if (Model.Editable || Model.Deletable)
                    {

#line default
#line hidden
            BeginContext(4855, 145, true);
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 152 "/Views/Repository/Detail_Test.cshtml"
                         if (Model.Editable)
                        {

#line default
#line hidden
            BeginContext(5104, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(5150, 60, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(5212, 73, false);
#line 154 "/Views/Repository/Detail_Test.cshtml"
                                                                                 Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(5286, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(5289, 20, false);
            Write("Guid");
            EndContext();
            BeginContext(5310, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(5313, 10, false);
#line 154 "/Views/Repository/Detail_Test.cshtml"
                                                                                                                        Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(5324, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(5332, 10, false);
#line 154 "/Views/Repository/Detail_Test.cshtml"
                                                                                                                                          Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(5343, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(5351, 22, false);
            Write("Test");
            EndContext();
            BeginContext(5374, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(5382, 25, false);
#line 155 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(5408, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(5420, 25, false);
#line 155 "/Views/Repository/Detail_Test.cshtml"
                                                                              Write(ModelEntityTest.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(5446, 12, true);
            WriteLiteral("\"]).text()) + \"&Keys.");
            EndContext();
            BeginContext(5460, 20, false);
#line 156 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.Test);

#line default
#line hidden
            EndContext();
            BeginContext(5481, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(5493, 20, false);
#line 156 "/Views/Repository/Detail_Test.cshtml"
                                                                         Write(ModelEntityTest.Test);

#line default
#line hidden
            EndContext();
            BeginContext(5514, 11, true);
            WriteLiteral("\"]).text())+ \"&Keys.");
            EndContext();
            BeginContext(5527, 25, false);
#line 157 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.TestClass);

#line default
#line hidden
            EndContext();
            BeginContext(5553, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(5565, 25, false);
#line 157 "/Views/Repository/Detail_Test.cshtml"
                                                                              Write(ModelEntityTest.TestClass);

#line default
#line hidden
            EndContext();
            BeginContext(5591, 51, true);
            WriteLiteral("\"]).text()) + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(5644, 23, false);
#line 158 "/Views/Repository/Detail_Test.cshtml"
                                                     Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(5668, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 159 "/Views/Repository/Detail_Test.cshtml"
                        }

#line default
#line hidden
            BeginContext(5719, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 161 "/Views/Repository/Detail_Test.cshtml"
                         if (Model.Deletable)
                        {

#line default
#line hidden
            BeginContext(5826, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(5872, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(5933, 75, false);
#line 163 "/Views/Repository/Detail_Test.cshtml"
                                                                                Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(6009, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(6012, 20, false);
            Write("Guid");
            EndContext();
            BeginContext(6033, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(6036, 10, false);
#line 163 "/Views/Repository/Detail_Test.cshtml"
                                                                                                                         Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(6047, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(6055, 10, false);
#line 163 "/Views/Repository/Detail_Test.cshtml"
                                                                                                                                           Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(6066, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(6074, 22, false);
            Write("Test");
            EndContext();
            BeginContext(6097, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(6105, 25, false);
#line 164 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6131, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6143, 25, false);
#line 164 "/Views/Repository/Detail_Test.cshtml"
                                                                              Write(ModelEntityTest.Object_ID);

#line default
#line hidden
            EndContext();
            BeginContext(6169, 12, true);
            WriteLiteral("\"]).text()) + \"&Keys.");
            EndContext();
            BeginContext(6183, 20, false);
#line 165 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.Test);

#line default
#line hidden
            EndContext();
            BeginContext(6204, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6216, 20, false);
#line 165 "/Views/Repository/Detail_Test.cshtml"
                                                                         Write(ModelEntityTest.Test);

#line default
#line hidden
            EndContext();
            BeginContext(6237, 11, true);
            WriteLiteral("\"]).text())+ \"&Keys.");
            EndContext();
            BeginContext(6250, 25, false);
#line 166 "/Views/Repository/Detail_Test.cshtml"
                                        Write(ModelEntityTest.TestClass);

#line default
#line hidden
            EndContext();
            BeginContext(6276, 10, true);
            WriteLiteral("=\" + encodeURIComponent($(\"<textarea/>\").html(row[\"");
            EndContext();
            BeginContext(6288, 25, false);
#line 166 "/Views/Repository/Detail_Test.cshtml"
                                                                              Write(ModelEntityTest.TestClass);

#line default
#line hidden
            EndContext();
            BeginContext(6314, 51, true);
            WriteLiteral("\"]).text()) + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(6367, 25, false);
#line 167 "/Views/Repository/Detail_Test.cshtml"
                                                   Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(6393, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 168 "/Views/Repository/Detail_Test.cshtml"
                        }

#line default
#line hidden
            BeginContext(6444, 220, true);
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
            EndContext();
#line 174 "/Views/Repository/Detail_Test.cshtml"
                    }

#line default
#line hidden
            BeginContext(6674, 76, true);
            WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
            EndContext();
            BeginContext(6752, 45, false);
#line 178 "/Views/Repository/Detail_Test.cshtml"
                        Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(6798, 27, true);
            WriteLiteral("\",\r\n                info: \"");
            EndContext();
            BeginContext(6827, 62, false);
#line 179 "/Views/Repository/Detail_Test.cshtml"
                  Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(6890, 32, true);
            WriteLiteral("\",\r\n                infoEmpty: \"");
            EndContext();
            BeginContext(6924, 46, false);
#line 180 "/Views/Repository/Detail_Test.cshtml"
                       Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(6971, 35, true);
            WriteLiteral("\",\r\n                infoFiltered: \"");
            EndContext();
            BeginContext(7008, 54, false);
#line 181 "/Views/Repository/Detail_Test.cshtml"
                         Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(7063, 34, true);
            WriteLiteral("\",\r\n                zeroRecords: \"");
            EndContext();
            BeginContext(7099, 44, false);
#line 182 "/Views/Repository/Detail_Test.cshtml"
                         Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(7144, 29, true);
            WriteLiteral("\",\r\n                search: \"");
            EndContext();
            BeginContext(7175, 26, false);
#line 183 "/Views/Repository/Detail_Test.cshtml"
                        Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(7202, 73, true);
            WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
            EndContext();
            BeginContext(7277, 24, false);
#line 185 "/Views/Repository/Detail_Test.cshtml"
                                    Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(7302, 31, true);
            WriteLiteral("\",\r\n                    last: \"");
            EndContext();
            BeginContext(7335, 23, false);
#line 186 "/Views/Repository/Detail_Test.cshtml"
                                     Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(7359, 31, true);
            WriteLiteral("\",\r\n                    next: \"");
            EndContext();
            BeginContext(7392, 23, false);
#line 187 "/Views/Repository/Detail_Test.cshtml"
                                     Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(7416, 35, true);
            WriteLiteral("\",\r\n                    previous: \"");
            EndContext();
            BeginContext(7453, 27, false);
#line 188 "/Views/Repository/Detail_Test.cshtml"
                                         Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(7481, 1160, true);
            WriteLiteral("\",\r\n                }\r\n            }\r\n        });\r\n\r\n        table.buttons().container().insertBefore(\"#repository-detail-test_filter\");\r\n        $(\"#repository-detail-test_filter\").css(\"display\", \"none\");\r\n\r\n        $(\"#repository-detail-test tfoot th\").each(function() {\r\n            $(this).html(\"<input type=\\\"text\\\">\");\r\n        });\r\n\r\n        table.columns().every(function() {\r\n            var that = this;\r\n\r\n            $(\"input\", this.footer()).on(\"keyup change\", function() {\r\n                if(that.search() !== this.value) {\r\n                    that.search(this.value).draw();\r\n                }\r\n            });\r\n        });\r\n\r\n        $(\"#repository-detail-test tbody\").on(\"click\", \"td.details-control\", function() {\r\n            var tr = $(this).closest(\"tr\");\r\n            var row = table.row(tr);\r\n\r\n            if(row.child.isShown()) {\r\n                row.child.hide();\r\n                tr.removeClass(\"shown\");\r\n            } else {\r\n                row.child(formatChildRow(row.data())).show();\r\n   ");
            WriteLiteral("             tr.addClass(\"shown\");\r\n                tr.next().addClass(\"cssFinalTable\");\r\n            }\r\n        });\r\n    });\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; }
    }
}
#pragma warning restore 1591
