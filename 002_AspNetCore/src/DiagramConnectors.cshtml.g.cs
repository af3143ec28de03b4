[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_Repository_DiagramConnectors), @"mvc.1.0.view", @"/Views/Repository/DiagramConnectors.cshtml")]
#pragma checksum "/Views/Repository/DiagramConnectors.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "2f589c508d39e6cfc425888761628afd6dfa03a8"
namespace AspNetCore
{
	#line hidden
	using Microsoft.AspNetCore.Mvc;
	using Microsoft.AspNetCore.Mvc.Rendering;
	using Microsoft.AspNetCore.Mvc.ViewFeatures;
	using System;
	using System.Threading.Tasks;
	using Microsoft.AspNetCore.Mvc.Localization;
	using EaInfoportT3;
	using EaInfoportT3.Controllers;
	using EaInfoportT3.Models;
	using EaInfoportT3.Models.AccountViewModels;
	using EaInfoportT3.Models.ManageViewModels;
	using EaInfoportT3.Models.RepositoryViewModels;
	using EaInfoportT3.Services;
	using System.Collections.Generic;
    using System.Linq;
    using Calvovia.AspNetCore.Identity;
    using System.Web;
	public class Views_Repository_DiagramConnectors : Microsoft.AspNetCore.Mvc.Razor.RazorPage<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>>
	{
		#pragma warning disable 1998
		public override async Task ExecuteAsync()
		{
			BeginContext(82, 2, true);
			WriteLiteral("\r\n");
			EndContext();
#line 6 "/Views/Repository/DiagramConnectors.cshtml"
  
    Layout = null;

#line default
#line hidden
			BeginContext(103, 2, true);
			WriteLiteral("\r\n");
			EndContext();
#line 9 "/Views/Repository/DiagramConnectors.cshtml"
  
    ViewData["Title"] = "Artefact Detail - Connectors";

#line default
#line hidden
			BeginContext(161, 2, true);
			WriteLiteral("\r\n");
			EndContext();
			BeginContext(239, 38, true);
			WriteLiteral("\r\n<script>\r\n    var elementArray = [\r\n");
			EndContext();
#line 41 "/Views/Repository/DiagramConnectors.cshtml"
         foreach (IDictionary<string, string> connector in Model.Detail.Connectors)
        {
#line default
#line hidden
			BeginContext(407, 12, true);
			WriteLiteral("            ");
			EndContext();
			BeginContext(421, 5, true);
			WriteLiteral("  {\r\n");
			EndContext();
#line 44 "/Views/Repository/DiagramConnectors.cshtml"
             foreach (KeyValuePair<string, string> item in connector)
            {
#line default
#line hidden
				BeginContext(471, 16, true);
				WriteLiteral("                ");
				EndContext();
				BeginContext(489, 3, true);
				WriteLiteral("  \"");
				EndContext();
				BeginContext(494, 8, false);
#line 46 "/Views/Repository/DiagramConnectors.cshtml"
                             Write(item.Key);

#line default
#line hidden
				EndContext();
				BeginContext(503, 4, true);
				WriteLiteral("\": '");
				EndContext();
				BeginContext(509, 207, false);
#line 46 "/Views/Repository/DiagramConnectors.cshtml"
                                           Write(Html.Raw(HttpUtility.HtmlEncode(item.Value ?? "").Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r\n", "<br/>").Replace("\r", "<br/>").Replace("\n", "<br/>").Replace("&lt;br&gt;", "<br/>")));

#line default
#line hidden
				EndContext();
				BeginContext(717, 3, true);
				WriteLiteral("'\r\n");
				EndContext();
#line 49 "/Views/Repository/DiagramConnectors.cshtml"
                 if (!item.Equals(connector.Last()))
                {
#line default
#line hidden
					BeginContext(775, 20, true);
					WriteLiteral("                    ");
					EndContext();
					BeginContext(797, 5, true);
					WriteLiteral("  ,\r\n");
					EndContext();
#line 51 "/Views/Repository/DiagramConnectors.cshtml"
                }
            }

#line default
#line hidden
				BeginContext(836, 12, true);
				WriteLiteral("            ");
				EndContext();
				BeginContext(850, 5, true);
				WriteLiteral("  }\r\n");
				EndContext();
#line 55 "/Views/Repository/DiagramConnectors.cshtml"
             if (!connector.Equals(((System.Collections.Generic.IEnumerable<System.Collections.Generic.IDictionary<string, string>>)Model.Detail.Connectors).Last()))
            {
#line default
#line hidden
				BeginContext(995, 16, true);
				WriteLiteral("                ");
				EndContext();
				BeginContext(1013, 5, true);
				WriteLiteral("  ,\r\n");
				EndContext();
#line 57 "/Views/Repository/DiagramConnectors.cshtml"
            }
        }

#line default
#line hidden
			BeginContext(1044, 64, true);
			WriteLiteral("    ];\r\n</script>\r\n\r\n<div class=\"repository-dialog-container\">\r\n");
			EndContext();
#line 63 "/Views/Repository/DiagramConnectors.cshtml"
      
        var diagramable = Model.Creatable;
    

#line default
#line hidden
			BeginContext(1538, 2, true);
			WriteLiteral("\r\n");
			EndContext();
#line 67 "/Views/Repository/DiagramConnectors.cshtml"
     foreach (var kvp in Model.RepoPropertyBundle)
    {
        if (kvp.Key == "Connector")
        {
#line default
#line hidden
			BeginContext(1670, 389, true);
			WriteLiteral("            <table id=\"repository-detail-connector\" class=\"repository-detail-extend\">\r\n                <thead>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                            Start\r\n                        </th>\r\n                        <th>\r\n                            End\r\n                        </th>\r\n");
			EndContext();
#line 83 "/Views/Repository/DiagramConnectors.cshtml"
                     foreach (string str in kvp.Value.Item1)
                    {
#line default
#line hidden
				BeginContext(2163, 66, true);
				WriteLiteral("                            <th>\r\n                                ");
				EndContext();
				BeginContext(2231, 17, false);
#line 85 "/Views/Repository/DiagramConnectors.cshtml"
                           Write(Localizer[str]);

#line default
#line hidden
				EndContext();
				BeginContext(2249, 37, true);
				WriteLiteral("\r\n                            </th>\r\n");
				EndContext();
#line 87 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
				BeginContext(2313, 2, true);
				WriteLiteral("\r\n");
				EndContext();
#line 89 "/Views/Repository/DiagramConnectors.cshtml"
                     if (Model.Diagramable && Model.Editable)
                    {
#line default
#line hidden
					BeginContext(2409, 66, true);
					WriteLiteral("                            <th>\r\n                                ");
					EndContext();
					BeginContext(2477, 19, false);
#line 91 "/Views/Repository/DiagramConnectors.cshtml"
                           Write(Localizer["Hidden"]);

#line default
#line hidden
					EndContext();
					BeginContext(2497, 37, true);
					WriteLiteral("\r\n                            </th>\r\n");
					EndContext();
#line 93 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(2561, 2, true);
					WriteLiteral("\r\n");
					EndContext();
#line 95 "/Views/Repository/DiagramConnectors.cshtml"
                     if (Model.Diagramable && Model.Deletable)
                    {
#line default
#line hidden
					BeginContext(2658, 69, true);
					WriteLiteral("                            <th>\r\n                            </th>\r\n");
					EndContext();
#line 98 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(2754, 2, true);
					WriteLiteral("\r\n");
					EndContext();
#line 100 "/Views/Repository/DiagramConnectors.cshtml"
                     if (!Model.Editable && Model.Deletable) { }

#line default
#line hidden
					BeginContext(2955, 78, true);
					WriteLiteral("                    </tr>\r\n                </thead>\r\n                <tbody>\r\n");
					EndContext();
#line 104 "/Views/Repository/DiagramConnectors.cshtml"
                     foreach (IDictionary<string, string> connector in Model.Detail.Connectors)
                    {
#line default
#line hidden
					BeginContext(3194, 147, true);
					WriteLiteral("                        <tr>\r\n                            <td></td>\r\n                            <td></td>\r\n                            <td></td>\r\n");
					EndContext();
#line 109 "/Views/Repository/DiagramConnectors.cshtml"
                             foreach (string str in kvp.Value.Item1)
                            {
#line default
#line hidden
						BeginContext(3453, 36, true);
						WriteLiteral("                                <td>");
						EndContext();
						BeginContext(3491, 12, false);
#line 111 "/Views/Repository/DiagramConnectors.cshtml"
                               Write(connector[str]);

#line default
#line hidden
						EndContext();
						BeginContext(3504, 7, true);
						WriteLiteral("</td>\r\n");
						EndContext();
#line 112 "/Views/Repository/DiagramConnectors.cshtml"
                            }

#line default
#line hidden
						BeginContext(3542, 2, true);
						WriteLiteral("\r\n");
						EndContext();
#line 114 "/Views/Repository/DiagramConnectors.cshtml"
                             if (Model.Diagramable && Model.Editable)
                            {
#line default
#line hidden
						BeginContext(3646, 77, true);
						WriteLiteral("                                <td>\r\n                                </td>\r\n");
						EndContext();
#line 117 "/Views/Repository/DiagramConnectors.cshtml"
                            }

#line default
#line hidden
						BeginContext(3754, 2, true);
						WriteLiteral("\r\n");
						EndContext();
#line 119 "/Views/Repository/DiagramConnectors.cshtml"
                             if (Model.Diagramable && Model.Deletable)
                            {
#line default
#line hidden
						BeginContext(3859, 77, true);
						WriteLiteral("                                <th>\r\n                                </th>\r\n");
						EndContext();
#line 122 "/Views/Repository/DiagramConnectors.cshtml"
                            }

#line default
#line hidden
						BeginContext(3967, 2, true);
						WriteLiteral("\r\n");
						EndContext();
#line 124 "/Views/Repository/DiagramConnectors.cshtml"
                             if (!Model.Editable && Model.Deletable) { }

#line default
#line hidden
						BeginContext(4188, 31, true);
						WriteLiteral("                        </tr>\r\n");
						EndContext();
#line 126 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(4242, 260, true);
					WriteLiteral("                </tbody>\r\n                <tfoot>\r\n                    <tr>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                        </th>\r\n                        <th>\r\n                        </th>\r\n");
					EndContext();
#line 134 "/Views/Repository/DiagramConnectors.cshtml"
                     foreach (string str in kvp.Value.Item1)
                    {
#line default
#line hidden
					BeginContext(4606, 66, true);
					WriteLiteral("                            <th>\r\n                                ");
					EndContext();
					BeginContext(4674, 17, false);
#line 136 "/Views/Repository/DiagramConnectors.cshtml"
                           Write(Localizer[str]);

#line default
#line hidden
					EndContext();
					BeginContext(4692, 37, true);
					WriteLiteral("\r\n                            </th>\r\n");
					EndContext();
#line 138 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(4756, 2, true);
					WriteLiteral("\r\n");
					EndContext();
#line 140 "/Views/Repository/DiagramConnectors.cshtml"
                     if (Model.Diagramable && Model.Editable)
                    {
#line default
#line hidden
					BeginContext(4852, 66, true);
					WriteLiteral("                            <th>\r\n                                ");
					EndContext();
					BeginContext(4920, 19, false);
#line 142 "/Views/Repository/DiagramConnectors.cshtml"
                           Write(Localizer["Hidden"]);

#line default
#line hidden
					EndContext();
					BeginContext(4940, 37, true);
					WriteLiteral("\r\n                            </th>\r\n");
					EndContext();
#line 144 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(5004, 2, true);
					WriteLiteral("\r\n");
					EndContext();
#line 146 "/Views/Repository/DiagramConnectors.cshtml"
                     if (Model.Diagramable && Model.Deletable)
                    {
#line default
#line hidden
					BeginContext(5101, 69, true);
					WriteLiteral("                            <th>\r\n                            </th>\r\n");
					EndContext();
#line 149 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(5197, 2, true);
					WriteLiteral("\r\n");
					EndContext();
#line 151 "/Views/Repository/DiagramConnectors.cshtml"
                     if (!Model.Editable && Model.Deletable) { }

#line default
#line hidden
					BeginContext(5398, 75, true);
					WriteLiteral("                    </tr>\r\n                </tfoot>\r\n            </table>\r\n");
					EndContext();
#line 155 "/Views/Repository/DiagramConnectors.cshtml"
        }
    }

#line default
#line hidden
			BeginContext(5491, 111, true);
			WriteLiteral("</div>\r\n\r\n<script>\r\n    $(function() {\r\n        function formatChildRow(data) {\r\n            var text = \"\";\r\n\r\n");
			EndContext();
#line 167 "/Views/Repository/DiagramConnectors.cshtml"
             foreach (var kvp in Model.RepoPropertyBundle)
            {
                if (kvp.Key == "Connector")
                {
#line default
#line hidden
					BeginContext(5732, 20, true);
					WriteLiteral("                    ");
					EndContext();
					BeginContext(5754, 54, true);
					WriteLiteral("  text = \"<table class=\\\"artefact-detail-table\\\">\" +\r\n");
					EndContext();
#line 170 "/Views/Repository/DiagramConnectors.cshtml"
                     foreach (var row in kvp.Value.Item2)
                    {
#line default
#line hidden
					BeginContext(5882, 24, true);
					WriteLiteral("                        ");
					EndContext();
					BeginContext(5908, 12, true);
					WriteLiteral("  \"<tr>\" +\r\n");
					EndContext();
#line 172 "/Views/Repository/DiagramConnectors.cshtml"
                         foreach (var cell in row)
                        {
#line default
#line hidden
						BeginContext(5980, 32, true);
						WriteLiteral("                                ");
						EndContext();
						BeginContext(6014, 17, true);
						WriteLiteral("  \"<td colspan=\\\"");
						EndContext();
						BeginContext(6033, 10, false);
#line 174 "/Views/Repository/DiagramConnectors.cshtml"
                                                Write(cell.Size);

#line default
#line hidden
						EndContext();
						BeginContext(6044, 44, true);
						WriteLiteral("\\\">\" +\r\n                                    ");
						EndContext();
						BeginContext(6090, 10, true);
						WriteLiteral("  \"<label>");
						EndContext();
						BeginContext(6102, 21, false);
#line 175 "/Views/Repository/DiagramConnectors.cshtml"
                                                Write(Localizer[cell.Name]);

#line default
#line hidden
						EndContext();
						BeginContext(6124, 13, true);
						WriteLiteral("</label>\" +\r\n");
						EndContext();
						BeginContext(6139, 36, true);
						WriteLiteral("                                    ");
						EndContext();
						BeginContext(6177, 49, true);
						WriteLiteral("  \"<div>\" +\r\n                                    ");
						EndContext();
						BeginContext(6228, 11, true);
						WriteLiteral("      data.");
						EndContext();
						BeginContext(6241, 10, false);
#line 178 "/Views/Repository/DiagramConnectors.cshtml"
                                                Write(cell.Name);

#line default
#line hidden
						EndContext();
						BeginContext(6252, 39, true);
						WriteLiteral("+\r\n                                    ");
						EndContext();
						BeginContext(6293, 46, true);
						WriteLiteral("  \"</div>\" +\r\n                                ");
						EndContext();
						BeginContext(6341, 13, true);
						WriteLiteral("  \"</td>\" +\r\n");
						EndContext();
#line 181 "/Views/Repository/DiagramConnectors.cshtml"
                        }

#line default
#line hidden
						BeginContext(6385, 24, true);
						WriteLiteral("                        ");
						EndContext();
						BeginContext(6411, 13, true);
						WriteLiteral("  \"</tr>\" +\r\n");
						EndContext();
#line 183 "/Views/Repository/DiagramConnectors.cshtml"
                    }

#line default
#line hidden
					BeginContext(6447, 21, true);
					WriteLiteral("                     ");
					EndContext();
					BeginContext(6470, 62, true);
					WriteLiteral("  \"<td colspan=\\\"2\\\">\" +\r\n                                    ");
					EndContext();
					BeginContext(6534, 69, true);
					WriteLiteral("  \"<label>ClientName</label>\" +\r\n                                    ");
					EndContext();
					BeginContext(6605, 49, true);
					WriteLiteral("  \"<div>\" +\r\n                                    ");
					EndContext();
					BeginContext(6656, 84, true);
					WriteLiteral(" \"<span class=\\\"colored-href\\\" data-guid=\\\"\" +\r\n                                    ");
					EndContext();
					BeginContext(6742, 55, true);
					WriteLiteral("data.ClientGuid +\r\n                                    ");
					EndContext();
					BeginContext(6799, 45, true);
					WriteLiteral("\"\\\">\" +\r\n                                    ");
					EndContext();
					BeginContext(6846, 56, true);
					WriteLiteral(" data.ClientName +\r\n                                    ");
					EndContext();
					BeginContext(6904, 52, true);
					WriteLiteral(" \"</span > \" +\r\n                                    ");
					EndContext();
					BeginContext(6958, 46, true);
					WriteLiteral("  \"</div>\" +\r\n                                ");
					EndContext();
					BeginContext(7006, 33, true);
					WriteLiteral("  \"</td>\" +\r\n                    ");
					EndContext();
					BeginContext(7041, 62, true);
					WriteLiteral("  \"<td colspan=\\\"2\\\">\" +\r\n                                    ");
					EndContext();
					BeginContext(7105, 71, true);
					WriteLiteral("  \"<label>SupplierName</label>\" +\r\n                                    ");
					EndContext();
					BeginContext(7178, 49, true);
					WriteLiteral("  \"<div>\" +\r\n                                    ");
					EndContext();
					BeginContext(7229, 84, true);
					WriteLiteral(" \"<span class=\\\"colored-href\\\" data-guid=\\\"\" +\r\n                                    ");
					EndContext();
					BeginContext(7315, 57, true);
					WriteLiteral("data.SupplierGuid +\r\n                                    ");
					EndContext();
					BeginContext(7374, 45, true);
					WriteLiteral("\"\\\">\" +\r\n                                    ");
					EndContext();
					BeginContext(7421, 58, true);
					WriteLiteral(" data.SupplierName +\r\n                                    ");
					EndContext();
					BeginContext(7481, 52, true);
					WriteLiteral(" \"</span > \" +\r\n                                    ");
					EndContext();
					BeginContext(7535, 46, true);
					WriteLiteral("  \"</div>\" +\r\n                                ");
					EndContext();
					BeginContext(7583, 33, true);
					WriteLiteral("  \"</td>\" +\r\n                    ");
					EndContext();
					BeginContext(7618, 15, true);
					WriteLiteral("  \"</table>\";\r\n");
					EndContext();
#line 215 "/Views/Repository/DiagramConnectors.cshtml"
                }
            }

#line default
#line hidden
			BeginContext(7669, 1319, true);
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
                    },
                    {
                        ""render"": function (data, type, row) {
                            return ""<span class=\""colored-href\"" data-guid=\"""" + row[""ClientGuid""] + ""\"">"" + row[""ClientName""] + ""</span>"";
                        },
                        ""targets"": 0
                    },
                    {
   ");
			WriteLiteral(@"                     ""render"": function (data, type, row) {
                            return ""<span class=\""colored-href\"" data-guid=\"""" + row[""SupplierGuid""] + ""\"">"" + row[""SupplierName""] + ""</span>"";
                        },
                        ""targets"": 0
                    }
");
			EndContext();
#line 273 "/Views/Repository/DiagramConnectors.cshtml"
             foreach (var kvp in Model.RepoPropertyBundle)
            {
                if (kvp.Key == "Connector")
                {
#line default
#line hidden
#line 276 "/Views/Repository/DiagramConnectors.cshtml"
                     foreach (string header in kvp.Value.Item1)
                    {
#line default
#line hidden
					BeginContext(9216, 32, true);
					WriteLiteral("                                ");
					EndContext();
					BeginContext(9250, 38, true);
					WriteLiteral("  ,{\r\n                                ");
					EndContext();
					BeginContext(9290, 13, true);
					WriteLiteral("      data: \"");
					EndContext();
					BeginContext(9305, 6, false);
#line 278 "/Views/Repository/DiagramConnectors.cshtml"
                                          Write(header);

#line default
#line hidden
					EndContext();
					BeginContext(9312, 35, true);
					WriteLiteral("\"\r\n                                ");
					EndContext();
					BeginContext(9349, 5, true);
					WriteLiteral("  }\r\n");
					EndContext();
#line 280 "/Views/Repository/DiagramConnectors.cshtml"
                    }
                }
            }

#line default
#line hidden
			BeginContext(9435, 24, true);
			WriteLiteral("                        ");
			EndContext();
#line 283 "/Views/Repository/DiagramConnectors.cshtml"
             if (Model.Diagramable && Model.Editable)
            {
#line default
#line hidden
				BeginContext(9533, 699, true);
				WriteLiteral(@", {
                                    ""render"": function(data, type, row) {
                                        var returnValue = """";

                                        returnValue += ""<input style=\""cursor: pointer;\"" class=\""hiddenCheckbox\"" name=\""checkbox-"" + row[""DiagLinkId""] + ""\"" data-ObjID=\"""" + row[""DiagLinkId""] + ""\"" type=\""checkbox\"" value=\""true\"" "" + (row[""Hidden""] === ""0"" ? """" : ""checked"") + "" \><label for=\""checkbox-"" + row[""DiagLinkId""] + ""\""></label>"";

                                        return returnValue;
                                    },
                                    ""targets"": 0
                    }
                                ");
				EndContext();
#line 293 "/Views/Repository/DiagramConnectors.cshtml"
            }

#line default
#line hidden
				BeginContext(10242, 2, true);
				WriteLiteral("\r\n");
				EndContext();
#line 295 "/Views/Repository/DiagramConnectors.cshtml"
             if (Model.Diagramable && Model.Deletable)
            {
#line default
#line hidden
				BeginContext(10343, 300, true);
				WriteLiteral(@", {
                                    ""render"": function(data, type, row) {
                                        var returnValue = """";

                                        returnValue += ""<button class=\""deleteConnectorForAllTime btn btn-sm btn-danger\"" data-ObjID=\"""" + row[""ID""] + ""\"">");
				EndContext();
				BeginContext(10645, 25, false);
#line 302 "/Views/Repository/DiagramConnectors.cshtml"
                                                                                                                    Write(SharedLocalizer["Delete"]);

#line default
#line hidden
				EndContext();
				BeginContext(10671, 221, true);
				WriteLiteral(@"</button>"";

                                        return returnValue;
                                    },
                                    ""targets"": 0
                    }
                                ");
				EndContext();
#line 309 "/Views/Repository/DiagramConnectors.cshtml"
            }

#line default
#line hidden
				BeginContext(10902, 24, true);
				WriteLiteral("                        ");
				EndContext();
#line 311 "/Views/Repository/DiagramConnectors.cshtml"
             if (!Model.Editable && Model.Deletable) { }

#line default
#line hidden
				BeginContext(12460, 76, true);
				WriteLiteral("                ],\r\n\r\n            language: {\r\n                emptyTable: \"");
				EndContext();
				BeginContext(12538, 45, false);
#line 314 "/Views/Repository/DiagramConnectors.cshtml"
                        Write(SharedLocalizer["No data available in table"]);

#line default
#line hidden
				EndContext();
				BeginContext(12584, 27, true);
				WriteLiteral("\",\r\n                info: \"");
				EndContext();
				BeginContext(12613, 62, false);
#line 315 "/Views/Repository/DiagramConnectors.cshtml"
                 Write(SharedLocalizer["Showing _START_ to _END_ of _TOTAL_ entries"]);

#line default
#line hidden
				EndContext();
				BeginContext(12676, 32, true);
				WriteLiteral("\",\r\n                infoEmpty: \"");
				EndContext();
				BeginContext(12710, 46, false);
#line 316 "/Views/Repository/DiagramConnectors.cshtml"
                      Write(SharedLocalizer["Showing 0 to 0 of 0 entries"]);

#line default
#line hidden
				EndContext();
				BeginContext(12757, 35, true);
				WriteLiteral("\",\r\n                infoFiltered: \"");
				EndContext();
				BeginContext(12794, 54, false);
#line 317 "/Views/Repository/DiagramConnectors.cshtml"
                        Write(SharedLocalizer["(filtered from _MAX_ total entries)"]);

#line default
#line hidden
				EndContext();
				BeginContext(12849, 34, true);
				WriteLiteral("\",\r\n                zeroRecords: \"");
				EndContext();
				BeginContext(12885, 44, false);
#line 318 "/Views/Repository/DiagramConnectors.cshtml"
                         Write(SharedLocalizer["No matching records found"]);

#line default
#line hidden
				EndContext();
				BeginContext(12930, 29, true);
				WriteLiteral("\",\r\n                search: \"");
				EndContext();
				BeginContext(12961, 26, false);
#line 319 "/Views/Repository/DiagramConnectors.cshtml"
                     Write(SharedLocalizer["Search:"]);

#line default
#line hidden
				EndContext();
				BeginContext(12988, 73, true);
				WriteLiteral("\",\r\n                paginate: {\r\n                                first: \"");
				EndContext();
				BeginContext(13063, 24, false);
#line 321 "/Views/Repository/DiagramConnectors.cshtml"
                                    Write(SharedLocalizer["First"]);

#line default
#line hidden
				EndContext();
				BeginContext(13088, 31, true);
				WriteLiteral("\",\r\n                    last: \"");
				EndContext();
				BeginContext(13121, 23, false);
#line 322 "/Views/Repository/DiagramConnectors.cshtml"
                                    Write(SharedLocalizer["Last"]);

#line default
#line hidden
				EndContext();
				BeginContext(13145, 31, true);
				WriteLiteral("\",\r\n                    next: \"");
				EndContext();
				BeginContext(13178, 23, false);
#line 323 "/Views/Repository/DiagramConnectors.cshtml"
                                    Write(SharedLocalizer["Next"]);

#line default
#line hidden
				EndContext();
				BeginContext(13202, 35, true);
				WriteLiteral("\",\r\n                    previous: \"");
				EndContext();
				BeginContext(13239, 27, false);
#line 324 "/Views/Repository/DiagramConnectors.cshtml"
                                Write(SharedLocalizer["Previous"]);

#line default
#line hidden
				EndContext();
				BeginContext(13267, 2232, true);
				WriteLiteral(@""",
                }
            }
        });

        table.buttons().container().insertBefore(""#repository-detail-connector_filter"");
        $(""#repository-detail-connector_filter"").css(""display"", ""none"");

        $(""#repository-detail-connector tfoot th"").each(function() {
            $(this).html(""<input type=\""text\"">"");
        });

        table.columns().every(function() {
            var that = this;

            $(""input"", this.footer()).on(""keyup change"", function() {
                if(that.search() !== this.value) {
                    that.search(this.value).draw();
                }
            });
        });

        $(""#repository-detail-connector tbody"").on(""click"", ""td.details-control"", function() {
            var tr = $(this).closest(""tr"");
            var row = table.row(tr);

            if(row.child.isShown()) {
                row.child.hide();
                tr.removeClass(""shown"");
            } else {
                row.child(formatChildRow(row.d");
				WriteLiteral(@"ata())).show();
                tr.addClass(""shown"");
                tr.next().addClass(""cssFinalTable"");
            }
        });

        $(document).on(""dblclick doubletap"", ""span.colored-href"", function () {
            History.pushState(
                {
                    guid: $(this).attr(""data-guid"")
                },
                """",
                ""/Repository?guid="" + $(this).attr(""data-guid"")
            );

            $(this).closest("".ui-dialog-content"").dialog(""close"");
        });
    });

        $(document).ready(function () {
            $(document).on('change', 'input.hiddenCheckbox', function () {
                var _this = $(""#repository-detail-connector"");

                _this.attr(""data-controller"", ""Repository"");
                _this.attr(""data-action"", ""HideConnectorOnDiagram"");

                var information = {
                    _this: $(_this),
                    selector: $(_this),
                    loading: $(_this)
           ");
				WriteLiteral(@"     };

                var data = {
                    id: $(this).attr(""data-ObjID""),
                    isChecked: $(this).is(':checked'),
                    elementGuid: '");
				EndContext();
				BeginContext(15501, 10, false);
#line 418 "/Views/Repository/DiagramConnectors.cshtml"
                            Write(Model.Guid);

#line default
#line hidden
				EndContext();
				BeginContext(15512, 1668, true);
				WriteLiteral(@"'
                };

                var callBack = {
                    before: function () { },
                    after: function () {
                        $.notify(lbl_successfullySaved, { position: ""top center"", className: ""success"" });
                    },
                    stopLoading: true
                };

                Ajax.Loading(information, data, callBack);
            });

            $(document).on('click', 'button.deleteConnectorForAllTime', function () {
                var _this = $(""#repository-detail-connector"");

                _this.attr(""data-controller"", ""Model"");
                _this.attr(""data-action"", ""DeleteConnector"");

                var information = {
                    _this: $(_this),
                    selector: $(_this),
                    loading: $(_this)
                };

                var data = {
                    Guid: $(this).attr(""data-ObjID"")
                };

                _thuse = $(this);

          ");
				WriteLiteral(@"      var callBack = {
                    before: function () { },
                    after: function () {
                        $.notify(lbl_successfullySaved, { position: ""top center"", className: ""success"" });

                        if (_thuse.closest(""tr"").next().hasClass(""cssFinalTable"")) {
                            _thuse.closest(""tr"").next().remove();
                        }

                        _thuse.closest(""tr"").remove();
                    },
                    stopLoading: true
                };

                Ajax.Loading(information, data, callBack);
            });
        });
</script>");
				EndContext();
		}
		#pragma warning restore 1998
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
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
		public IModelExpressionProvider ModelExpressionProvider { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
		[global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<EaInfoportT3.Models.RepositoryViewModels.ElementPropertyViewModel<string>> Html { get; private set; }
	}
}
