[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_Detail_Attribute), @"mvc.1.0.view", @"/Views/Repository/Detail_Attribute.cshtml")]
#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "/Views/Repository/Detail_Attribute.cshtml"
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;

    #line default
    #line hidden
    #line 1 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Models;

    #line default
    #line hidden
    #line 2 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Models.AccountViewModels;

    #line default
    #line hidden
    #line 3 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Models.ManageViewModels;

    #line default
    #line hidden
    #line 4 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 5 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 6 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 7 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 8 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Identity;

    #line default
    #line hidden
    #line 9 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

    #line default
    #line hidden
    #line 10 "/Views/_ViewImports.cshtml"
    using Microsoft.Extensions.Configuration;

    #line default
    #line hidden
    #line 11 "/Views/_ViewImports.cshtml"
    using System.Collections.Generic;

    #line default
    #line hidden
    #line 12 "/Views/_ViewImports.cshtml"
    using System.Linq;

    #line default
    #line hidden
    #line 13 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 14 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.Enumeration;

    #line default
    #line hidden
    #line 15 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.Model;

    #line default
    #line hidden
    #line 16 "/Views/_ViewImports.cshtml"
    using System;

    #line default
    #line hidden
    #line 17 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;

    #line default
    #line hidden
    #line 18 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Extensions;

    #line default
    #line hidden
    #line 19 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 20 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Localization;

    #line default
    #line hidden
    #line 21 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Controllers;

    #line default
    #line hidden
    #line 22 "/Views/_ViewImports.cshtml"
    using X.PagedList.Mvc.Core;

    #line default
    #line hidden
    #line 23 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 24 "/Views/_ViewImports.cshtml"
    using EaInfoportT3.Models.RepositoryViewModels;

    #line default
    #line hidden
    #line 25 "/Views/_ViewImports.cshtml"

    #line default
    #line hidden
    #line 27 "/Views/_ViewImports.cshtml"
    using EaInfoportT3;

    #line default
    #line hidden
    #line 1 "/Views/Repository/Detail_Attribute.cshtml"
    using EaInfoportT3.Models.RepositoryViewModels;

    #line default
    #line hidden
#line 2 "/Views/Repository/Detail_Attribute.cshtml"
    using EaInfoportT3.Resources;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"864813c067111168b19dfbde062082525c86228f", @"/Views/Repository/Detail_Attribute.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Repository_Detail_Attribute : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyOperationViewModel>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(83, 2, true);
            WriteLiteral("\r\n");
            EndContext();

    Layout = null;

            BeginContext(104, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 4 "/Views/Repository/Detail_Attribute.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Attribute";


#line default
#line hidden
            BeginContext(161, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(239, 26, true);
            WriteLiteral("\r\n<div id=\"tabs_detail\">\r\n");
            EndContext();
#line 12 "/Views/Repository/Detail_Attribute.cshtml"
     if (Model.Creatable)
    {

#line default
#line hidden
            BeginContext(299, 100, true);
            WriteLiteral("        <div style=\"text-align: right; margin-bottom: 5px;\">\r\n            <a class=\"btn btn-success\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 399, "\"", 611, 12);
#line 17 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 406, Url.Action("Add", "Model"), 406, 75, false);

#line default
#line hidden
            WriteAttributeValue("", 481, "?", 481, 1, true);
            WriteAttributeValue("", 482, "Guid", 482, 23, false);
            WriteAttributeValue("", 505, "=", 505, 1, true);
#line 17 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 506, Model.Guid, 506, 13, false);

#line default
#line hidden
            WriteAttributeValue("", 519, "&Type=", 519, 6, true);
            WriteAttributeValue("", 525, "Attribute", 525, 30, false);
            WriteAttributeValue("", 555, "&View=", 555, 6, true);
#line 17 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 561, Model.View, 561, 13, false);

#line default
#line hidden
            WriteAttributeValue("", 574, "&Keys.", 574, 6, true);
#line 17 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 580, ModelEntity.GUID, 580, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 608, "={}", 608, 3, true);
            EndWriteAttribute();
            BeginContext(612, 59, true);
            WriteLiteral(" style=\"color: white; margin-left: 5px;\">\r\n                ");
            EndContext();
            BeginContext(673, 25, false);
#line 18 "/Views/Repository/Detail_Attribute.cshtml"
           Write(SharedLocalizer["Create"]);

#line default
#line hidden
            EndContext();
            BeginContext(699, 36, true);
            WriteLiteral("\r\n            </a>\r\n        </div>\r\n");
            EndContext();
#line 21 "/Views/Repository/Detail_Attribute.cshtml"
    }

#line default
#line hidden
            BeginContext(742, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 23 "/Views/Repository/Detail_Attribute.cshtml"
     int i = 0; 

#line default
#line hidden
            BeginContext(762, 14, true);
            WriteLiteral("        <ul>\r\n");
            EndContext();
#line 25 "/Views/Repository/Detail_Attribute.cshtml"
             foreach (System.Linq.IGrouping<string, System.Collections.Generic.IDictionary<string, string>> item in Model.Detail)
            {

#line default
#line hidden
            BeginContext(841, 22, true);
            WriteLiteral("                <li><a");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 863, "\"", 880, 2);
            WriteAttributeValue("", 870, "#tabs-", 870, 6, true);
#line 27 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 876, i, 876, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(881, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(884, 20, false);
#line 27 "/Views/Repository/Detail_Attribute.cshtml"
                                 Write(Localizer[item.Key]);

#line default
#line hidden
            EndContext();
            BeginContext(905, 11, true);
            WriteLiteral("</a></li>\r\n");
            EndContext();
#line 28 "/Views/Repository/Detail_Attribute.cshtml"
                i++;
            }

#line default
#line hidden
            BeginContext(959, 15, true);
            WriteLiteral("        </ul>\r\n");
            EndContext();
#line 30 "/Views/Repository/Detail_Attribute.cshtml"
         i = 0; 

#line default
#line hidden
#line 31 "/Views/Repository/Detail_Attribute.cshtml"
             foreach (System.Linq.IGrouping<string, System.Collections.Generic.IDictionary<string, string>> table in Model.Detail)
        {

#line default
#line hidden
            BeginContext(1049, 16, true);
            WriteLiteral("            <div");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 1065, "\"", 1079, 2);
            WriteAttributeValue("", 1070, "tabs-", 1070, 5, true);
#line 32 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 1075, i, 1075, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1080, 58, true);
            WriteLiteral(">\r\n                <script>\r\n            var elementArray_");
            EndContext();
            BeginContext(1140, 1, false);
#line 34 "/Views/Repository/Detail_Attribute.cshtml"
                                  Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(1142, 6, true);
            WriteLiteral(" = [\r\n");
            EndContext();
#line 35 "/Views/Repository/Detail_Attribute.cshtml"
                 foreach (var obj in table)
                {

#line default
#line hidden
            BeginContext(1198, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(1220, 5, true);
            WriteLiteral("  {\r\n");
            EndContext();
#line 37 "/Views/Repository/Detail_Attribute.cshtml"
                         foreach (var property in obj)
                        {

#line default
#line hidden
#line 38 "/Views/Repository/Detail_Attribute.cshtml"
                             if(property.Key == "InitialValue")
                            {

#line default
#line hidden
            BeginContext(1363, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(1393, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(1398, 8, false);
#line 41 "/Views/Repository/Detail_Attribute.cshtml"
                             Write(property.Key);

#line default
#line hidden
            EndContext();
            BeginContext(1407, 4, true);
            WriteLiteral("\": '");
            EndContext();
            BeginContext(1413, 71, false);
#line 41 "/Views/Repository/Detail_Attribute.cshtml"
                                                      Write((property.Value ?? "").ToString().Replace("\\","\\\\").Replace("'", "\\'"));

#line default
#line hidden
            EndContext();
            BeginContext(1485, 3, true);
            WriteLiteral("'\r\n");
            EndContext();
#line 42 "/Views/Repository/Detail_Attribute.cshtml"
                            }
                            else
                            {
                            

#line default
#line hidden
            BeginContext(1522, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(1552, 3, true);
            WriteLiteral("  \"");
            EndContext();
            BeginContext(1557, 8, false);
#line 45 "/Views/Repository/Detail_Attribute.cshtml"
                             Write(property.Key);

#line default
#line hidden
            EndContext();
            BeginContext(1566, 4, true);
            WriteLiteral("\": '");
            EndContext();
            BeginContext(1572, 207, false);
#line 45 "/Views/Repository/Detail_Attribute.cshtml"
                                                      Write(Html.Raw(System.Web.HttpUtility.HtmlEncode(property.Value?? "").Replace("\\","\\\\").Replace("'", "\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
            EndContext();
            BeginContext(1780, 3, true);
            WriteLiteral("'\r\n");
            EndContext();
#line 46 "/Views/Repository/Detail_Attribute.cshtml"
                            }
                             if(!property.Equals(obj.Last()))
                            {

#line default
#line hidden
            BeginContext(1873, 28, true);
            WriteLiteral("                            ");
            EndContext();
            BeginContext(1903, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 49 "/Views/Repository/Detail_Attribute.cshtml"
                            }
                        }

#line default
#line hidden
            BeginContext(1958, 20, true);
            WriteLiteral("                    ");
            EndContext();
            BeginContext(1980, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 51 "/Views/Repository/Detail_Attribute.cshtml"
                     if(!obj.Equals(table.Last()))
                    {

#line default
#line hidden
            BeginContext(2045, 24, true);
            WriteLiteral("                        ");
            EndContext();
            BeginContext(2071, 5, true);
            WriteLiteral("  ,\r\n");
            EndContext();
#line 54 "/Views/Repository/Detail_Attribute.cshtml"
                    }
                }

#line default
#line hidden
            BeginContext(2118, 104, true);
            WriteLiteral("            ];\r\n                </script>\r\n\r\n                <div class=\"repository-dialog-container\">\r\n");
            EndContext();
#line 58 "/Views/Repository/Detail_Attribute.cshtml"
                         foreach (var item in Model.RepoPropertyBundle)
                        {
                            if (item.Key == "Attribute")
                            {

#line default
#line hidden
            BeginContext(2416, 34, true);
            WriteLiteral("                            <table");
            EndContext();
            BeginWriteAttribute("id", " id=\"", 2450, "\"", 2487, 2);
            WriteAttributeValue("", 2455, "repository-detail-attribute_", 2455, 28, true);
#line 62 "/Views/Repository/Detail_Attribute.cshtml"
WriteAttributeValue("", 2483, i, 2483, 4, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2488, 212, true);
            WriteLiteral(" class=\"repository-detail-extend\">\r\n                                <thead>\r\n                                    <tr>\r\n                                        <th>\r\n                                        </th>\r\n");
            EndContext();
#line 65 "/Views/Repository/Detail_Attribute.cshtml"
                                         foreach (var header in item.Value.Item1)
                                        {

#line default
#line hidden
            BeginContext(2836, 98, true);
            WriteLiteral("                                            <th>\r\n                                                ");
            EndContext();
            BeginContext(2936, 17, false);
#line 67 "/Views/Repository/Detail_Attribute.cshtml"
                                           Write(Localizer[header]);

#line default
#line hidden
            EndContext();
            BeginContext(2954, 53, true);
            WriteLiteral("\r\n                                            </th>\r\n");
            EndContext();
#line 69 "/Views/Repository/Detail_Attribute.cshtml"
                                        }

#line default
#line hidden
            BeginContext(3050, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 71 "/Views/Repository/Detail_Attribute.cshtml"
                                         if (Model.Editable || Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(3176, 101, true);
            WriteLiteral("                                            <th>\r\n                                            </th>\r\n");
            EndContext();
#line 74 "/Views/Repository/Detail_Attribute.cshtml"
                                        }

#line default
#line hidden
            BeginContext(3320, 255, true);
            WriteLiteral("                                    </tr>\r\n                                </thead>\r\n                                <tbody></tbody>\r\n                                <tfoot>\r\n                                </tfoot>\r\n                            </table>\r\n");
            EndContext();
#line 84 "/Views/Repository/Detail_Attribute.cshtml"
                            }
                        }

#line default
#line hidden
            BeginContext(3625, 152, true);
            WriteLiteral("                </div>\r\n\r\n                <script>\r\n                $(document).ready(function() {\r\n                    $(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(3779, 1, false);
#line 90 "/Views/Repository/Detail_Attribute.cshtml"
                                                                 Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(3781, 46, true);
            WriteLiteral(" tfoot\").html($(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(3829, 1, false);
#line 90 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                     Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(3831, 398, true);
            WriteLiteral(@" thead"").html());

                    $(""#tabs_detail"").tabs({
                        collapsible: true,
                        beforeLoad: function(event, ui) {
                            $(""#tabs_detail > div"").empty();
                            loadingOverlayRound(""#tabs_detail"");

                            ui.jqXHR.fail(function() {
                                $.notify(""");
            EndContext();
            BeginContext(4231, 31, false);
#line 97 "/Views/Repository/Detail_Attribute.cshtml"
                                    Write(SharedLocalizer["System error"]);

#line default
#line hidden
            EndContext();
            BeginContext(4263, 335, true);
            WriteLiteral(@""", { position:""top center"", className: ""error"" });
                            });
                        },
                        load: function(event, ui) {
                            loadingOverlayDetailStop(""#tabs_detail"");
                        }
                    });

                    function formatChildRow_");
            EndContext();
            BeginContext(4600, 1, false);
#line 106 "/Views/Repository/Detail_Attribute.cshtml"
                                               Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(4602, 52, true);
            WriteLiteral("(data) {\r\n                        var text = \"\";\r\n\r\n");
            EndContext();
#line 109 "/Views/Repository/Detail_Attribute.cshtml"
                         foreach (var item in Model.RepoPropertyBundle)
                        {
                            if (item.Key == "Attribute")
                            {

#line default
#line hidden
            BeginContext(4808, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(4842, 54, true);
            WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
            EndContext();
#line 112 "/Views/Repository/Detail_Attribute.cshtml"
                                     foreach (var index2 in item.Value.Item2)
                                    {

#line default
#line hidden
            BeginContext(4984, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(5022, 12, true);
            WriteLiteral("  \"<tr>\" +\r\n");
            EndContext();
#line 113 "/Views/Repository/Detail_Attribute.cshtml"
                                         foreach (var index3 in index2)
                                        {

#line default
#line hidden
            BeginContext(5106, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(5152, 17, true);
            WriteLiteral("  \"<td colspan=\\\"");
            EndContext();
            BeginContext(5171, 10, false);
#line 114 "/Views/Repository/Detail_Attribute.cshtml"
                                                                   Write(index3.Size);

#line default
#line hidden
            EndContext();
            BeginContext(5182, 56, true);
            WriteLiteral("\\\">\" +\r\n                                                ");
            EndContext();
            BeginContext(5240, 10, true);
            WriteLiteral("  \"<label>");
            EndContext();
            BeginContext(5252, 21, false);
#line 115 "/Views/Repository/Detail_Attribute.cshtml"
                                                      Write(Localizer[index3.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(5274, 13, true);
            WriteLiteral("</label>\" +\r\n");
            EndContext();
#line 116 "/Views/Repository/Detail_Attribute.cshtml"
                                                
                                            

#line default
#line hidden
            BeginContext(5289, 48, true);
            WriteLiteral("                                                ");
            EndContext();
            BeginContext(5339, 61, true);
            WriteLiteral("  \"<div>\" +\r\n                                                ");
            EndContext();
            BeginContext(5402, 11, true);
            WriteLiteral("      data.");
            EndContext();
            BeginContext(5415, 10, false);
#line 119 "/Views/Repository/Detail_Attribute.cshtml"
                                                      Write(index3.Name);

#line default
#line hidden
            EndContext();
            BeginContext(5426, 51, true);
            WriteLiteral("+\r\n                                                ");
            EndContext();
            BeginContext(5479, 58, true);
            WriteLiteral("  \"</div>\" +\r\n                                            ");
            EndContext();
            BeginContext(5539, 13, true);
            WriteLiteral("  \"</td>\" +\r\n");
            EndContext();
#line 121 "/Views/Repository/Detail_Attribute.cshtml"
                                        }

#line default
#line hidden
            BeginContext(5595, 36, true);
            WriteLiteral("                                    ");
            EndContext();
            BeginContext(5633, 13, true);
            WriteLiteral("  \"</tr>\" +\r\n");
            EndContext();
#line 122 "/Views/Repository/Detail_Attribute.cshtml"
                                    }

#line default
#line hidden
            BeginContext(5683, 32, true);
            WriteLiteral("                                ");
            EndContext();
            BeginContext(5717, 15, true);
            WriteLiteral("  \"</table>\";\r\n");
            EndContext();
#line 123 "/Views/Repository/Detail_Attribute.cshtml"
                            }
                        }

#line default
#line hidden
            BeginContext(5790, 93, true);
            WriteLiteral("                        return text;\r\n                    }\r\n\r\n                    var table_");
            EndContext();
            BeginContext(5885, 1, false);
#line 127 "/Views/Repository/Detail_Attribute.cshtml"
                     Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(5887, 35, true);
            WriteLiteral(" = $(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(5924, 1, false);
#line 127 "/Views/Repository/Detail_Attribute.cshtml"
                                                                   Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(5926, 444, true);
            WriteLiteral(@""").DataTable({
                        paging: true,
                        ordering: true,
                        info: true,
                        autoWidth: true,
                        lengthChange: false,
                        searching: true,

                        pageLength: 10,
                        width: ""100%"",
                        pagingType: ""full_numbers"",

                        data: elementArray_");
            EndContext();
            BeginContext(6372, 1, false);
#line 143 "/Views/Repository/Detail_Attribute.cshtml"
                                            Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(6374, 365, true);
            WriteLiteral(@",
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
#line 153 "/Views/Repository/Detail_Attribute.cshtml"
                             foreach (var item in Model.RepoPropertyBundle)
                            {
                                if(item.Key == "Attribute")
                                {
                                    foreach (var property in item.Value.Item1)
                                    {

#line default
#line hidden
            BeginContext(7003, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7049, 50, true);
            WriteLiteral("  ,{\r\n                                            ");
            EndContext();
            BeginContext(7101, 13, true);
            WriteLiteral("      data: \"");
            EndContext();
            BeginContext(7116, 6, false);
#line 158 "/Views/Repository/Detail_Attribute.cshtml"
                                                                    Write(property);

#line default
#line hidden
            EndContext();
            BeginContext(7123, 47, true);
            WriteLiteral("\"\r\n                                            ");
            EndContext();
            BeginContext(7172, 5, true);
            WriteLiteral("  }\r\n");
            EndContext();
#line 159 "/Views/Repository/Detail_Attribute.cshtml"
                                    }
                                }
                            }

#line default
#line hidden
            BeginContext(7294, 28, true);
            WriteLiteral("                            ");
            EndContext();
#line 163 "/Views/Repository/Detail_Attribute.cshtml"
                             if (Model.Editable || Model.Deletable)
                            {

#line default
#line hidden
            BeginContext(7398, 145, true);
            WriteLiteral(", {\r\n                                    \"render\": function(data, type, row) {\r\n                                        var returnValue = \"\";\r\n\r\n");
            EndContext();
#line 167 "/Views/Repository/Detail_Attribute.cshtml"
                                         if (Model.Editable)
                                        {

#line default
#line hidden
            BeginContext(7647, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(7693, 60, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-warning\\\" href=\\\"");
            EndContext();
            BeginContext(7755, 73, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                             Write(Url.Action("Edit", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(7829, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(7832, 20, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                             Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(7853, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(7856, 10, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                        Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(7867, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(7875, 10, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                              Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(7886, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(7894, 27, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                              Write("Attribute");

#line default
#line hidden
            EndContext();
            BeginContext(7922, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(7930, 25, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                          Write(ModelEntity.GUID);

#line default
#line hidden
            EndContext();
            BeginContext(7956, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(7968, 25, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                                                                  Write(ModelEntity.GUID);

#line default
#line hidden
            EndContext();
            BeginContext(7994, 51, true);
            WriteLiteral("\"] + \"\\\" style=\\\"color: white; margin-left: 0px;\\\">");
            EndContext();
            BeginContext(8047, 23, false);
#line 169 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                                                                                                                                               Write(SharedLocalizer["Edit"]);

#line default
#line hidden
            EndContext();
            BeginContext(8071, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 170 "/Views/Repository/Detail_Attribute.cshtml"
                                        }

#line default
#line hidden
            BeginContext(8122, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 172 "/Views/Repository/Detail_Attribute.cshtml"
                                         if (Model.Deletable)
                                        {

#line default
#line hidden
            BeginContext(8229, 44, true);
            WriteLiteral("                                            ");
            EndContext();
            BeginContext(8275, 59, true);
            WriteLiteral(" returnValue += \"<a class=\\\"btn btn-sm btn-danger\\\" href=\\\"");
            EndContext();
            BeginContext(8336, 75, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                              Write(Url.Action("Delete", "Model"));

#line default
#line hidden
            EndContext();
            BeginContext(8412, 1, true);
            WriteLiteral("?");
            EndContext();
            BeginContext(8415, 20, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                  Write("Guid");

#line default
#line hidden
            EndContext();
            BeginContext(8436, 1, true);
            WriteLiteral("=");
            EndContext();
            BeginContext(8439, 10, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                             Write(Model.Guid);

#line default
#line hidden
            EndContext();
            BeginContext(8450, 6, true);
            WriteLiteral("&View=");
            EndContext();
            BeginContext(8458, 10, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                   Write(Model.View);

#line default
#line hidden
            EndContext();
            BeginContext(8469, 6, true);
            WriteLiteral("&Type=");
            EndContext();
            BeginContext(8477, 27, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                   Write("Attribute");

#line default
#line hidden
            EndContext();
            BeginContext(8505, 6, true);
            WriteLiteral("&Keys.");
            EndContext();
            BeginContext(8513, 25, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                               Write(ModelEntity.GUID);

#line default
#line hidden
            EndContext();
            BeginContext(8539, 10, true);
            WriteLiteral("=\" + row[\"");
            EndContext();
            BeginContext(8551, 25, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                                                                       Write(ModelEntity.GUID);

#line default
#line hidden
            EndContext();
            BeginContext(8577, 51, true);
            WriteLiteral("\"] + \"\\\" style=\\\"color: white; margin-left: 5px;\\\">");
            EndContext();
            BeginContext(8630, 25, false);
#line 174 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                                                                                                                                                                                                                                                                                    Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(8656, 8, true);
            WriteLiteral("</a>\";\r\n");
            EndContext();
#line 175 "/Views/Repository/Detail_Attribute.cshtml"
                                        }

#line default
#line hidden
            BeginContext(8707, 220, true);
            WriteLiteral("\r\n                                        return returnValue;\r\n                                    },\r\n                                    \"targets\": 0\r\n                                }\r\n                                ");
            EndContext();
#line 180 "/Views/Repository/Detail_Attribute.cshtml"
                            }

#line default
#line hidden
            BeginContext(8937, 112, true);
            WriteLiteral("                            ],\r\n\r\n                        language: {\r\n                            emptyTable: \"");
            EndContext();
            BeginContext(9051, 45, false);
#line 183 "/Views/Repository/Detail_Attribute.cshtml"
                                    Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
            EndContext();
            BeginContext(9097, 39, true);
            WriteLiteral("\",\r\n                            info: \"");
            EndContext();
            BeginContext(9138, 62, false);
#line 184 "/Views/Repository/Detail_Attribute.cshtml"
                              Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(9201, 44, true);
            WriteLiteral("\",\r\n                            infoEmpty: \"");
            EndContext();
            BeginContext(9247, 46, false);
#line 185 "/Views/Repository/Detail_Attribute.cshtml"
                                  Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
            EndContext();
            BeginContext(9294, 47, true);
            WriteLiteral("\",\r\n                            infoFiltered: \"");
            EndContext();
            BeginContext(9343, 54, false);
#line 186 "/Views/Repository/Detail_Attribute.cshtml"
                                    Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
            EndContext();
            BeginContext(9398, 46, true);
            WriteLiteral("\",\r\n                            zeroRecords: \"");
            EndContext();
            BeginContext(9446, 44, false);
#line 187 "/Views/Repository/Detail_Attribute.cshtml"
                                     Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
            EndContext();
            BeginContext(9491, 41, true);
            WriteLiteral("\",\r\n                            search: \"");
            EndContext();
            BeginContext(9534, 26, false);
#line 188 "/Views/Repository/Detail_Attribute.cshtml"
                                Write(SharedLocalizer["Search:"]);

#line default
#line hidden
            EndContext();
            BeginContext(9561, 97, true);
            WriteLiteral("\",\r\n                            paginate: {\r\n                                            first: \"");
            EndContext();
            BeginContext(9660, 24, false);
#line 190 "/Views/Repository/Detail_Attribute.cshtml"
                                                Write(SharedLocalizer["First"]);

#line default
#line hidden
            EndContext();
            BeginContext(9685, 43, true);
            WriteLiteral("\",\r\n                                last: \"");
            EndContext();
            BeginContext(9730, 23, false);
#line 191 "/Views/Repository/Detail_Attribute.cshtml"
                                     Write(SharedLocalizer["Last"]);

#line default
#line hidden
            EndContext();
            BeginContext(9754, 43, true);
            WriteLiteral("\",\r\n                                next: \"");
            EndContext();
            BeginContext(9799, 23, false);
#line 192 "/Views/Repository/Detail_Attribute.cshtml"
                                     Write(SharedLocalizer["Next"]);

#line default
#line hidden
            EndContext();
            BeginContext(9823, 47, true);
            WriteLiteral("\",\r\n                                previous: \"");
            EndContext();
            BeginContext(9872, 27, false);
#line 193 "/Views/Repository/Detail_Attribute.cshtml"
                                         Write(SharedLocalizer["Previous"]);

#line default
#line hidden
            EndContext();
            BeginContext(9900, 115, true);
            WriteLiteral("\",\r\n                            }\r\n                        }\r\n                    });\r\n\r\n                    table_");
            EndContext();
            BeginContext(10017, 1, false);
#line 199 "/Views/Repository/Detail_Attribute.cshtml"
                     Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10019, 66, true);
            WriteLiteral(".buttons().container().insertBefore(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(10087, 1, false);
#line 199 "/Views/Repository/Detail_Attribute.cshtml"
                                                                                           Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10089, 64, true);
            WriteLiteral("_filter\");\r\n                    $(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(10155, 1, false);
#line 200 "/Views/Repository/Detail_Attribute.cshtml"
                                               Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10157, 89, true);
            WriteLiteral("_filter\").css(\"display\", \"none\");\r\n\r\n                    $(\"#repository-detail-attribute_");
            EndContext();
            BeginContext(10248, 1, false);
#line 202 "/Views/Repository/Detail_Attribute.cshtml"
                                               Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10250, 148, true);
            WriteLiteral(@" tfoot th"").each(function() {
                        $(this).html(""<input type=\""text\"">"");
                    });

                    table_");
            EndContext();
            BeginContext(10400, 1, false);
#line 206 "/Views/Repository/Detail_Attribute.cshtml"
                     Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10402, 426, true);
            WriteLiteral(@".columns().every(function() {
                        var that = this;

                        $(""input"", this.footer()).on(""keyup change"", function() {
                            if(that.search() !== this.value) {
                                that.search(this.value).draw();
                            }
                        });
                    });

                    $(""#repository-detail-attribute_");
            EndContext();
            BeginContext(10830, 1, false);
#line 215 "/Views/Repository/Detail_Attribute.cshtml"
                                                                         Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10832, 154, true);
            WriteLiteral(@" tbody"").on(""click"", ""td.details-control"", function() {
                        var tr = $(this).closest(""tr"");
                        var row = table_");
            EndContext();
            BeginContext(10988, 1, false);
#line 217 "/Views/Repository/Detail_Attribute.cshtml"
                                                         Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(10990, 250, true);
            WriteLiteral(@".row(tr);
                        if(row.child.isShown()) {
                            row.child.hide();
                            tr.removeClass(""shown"");
                        } else {
                            row.child(formatChildRow_");
            EndContext();
            BeginContext(11242, 1, false);
#line 221 "/Views/Repository/Detail_Attribute.cshtml"
                                                                 Write(i);

#line default
#line hidden
            EndContext();
            BeginContext(11244, 413, true);
            WriteLiteral(@"(row.data())).show();
                            tr.addClass(""shown"");
                            tr.next().addClass(""cssFinalTable"");
                        }
                    });

                    $("".repository-detail-extend"").each(function () {
                        $(this).css(""width"", ""100%"");
                    });
                });
                </script>
            </div>
");
            EndContext();
#line 233 "/Views/Repository/Detail_Attribute.cshtml"
                i++;
        }

#line default
#line hidden
            BeginContext(11699, 6, true);
            WriteLiteral("</div>");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.SignInManager<Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Identity.UserManager<Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyOperationViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
