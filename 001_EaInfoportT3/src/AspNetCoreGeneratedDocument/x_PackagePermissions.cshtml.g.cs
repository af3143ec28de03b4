#pragma warning disable 1591

namespace AspNetCoreGeneratedDocument
{
    #line default
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Calvovia.AspNetCore.Model;

    #nullable restore
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"b77d1e42a05460a94904758c96da8f5b4b055b3cd969718008b0dd4515287003", @"/Views/Repository/x_PackagePermissions.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Repository/x_PackagePermissions.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Repository_x_PackagePermissions : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<global::Calvovia.AspNetCore.ModelViewModels.RepositoryPackagePermissionViewModel>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            WriteLiteral("\r\n");
#nullable restore
#line (1,2)-(1,27) "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
  
    ViewData["Title"] = Localizer["PackagePermission"];

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
            Write(await Html.PartialAsync("./x_Shared/PackagePermission_HeadBtn", Model));
            WriteLiteral("\r\n\r\n    <h1>\r\n        ");
#nullable restore
#line 8 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
   Write(Localizer["PackagePermission"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 8 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                 Write(Model.InPermission.Equals(ModelClaimFlag.None)?"":("(" + SharedLocalizer["perm_model_"+Model.InPermission.ToString()].Value +")"));

#line default
#line hidden
#nullable disable
            WriteLiteral(" ");
#nullable restore
#line 9 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
   Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.PermissionSummary, new ViewDataDictionary(ViewData)
   {
       { "input_params", new Dictionary<string, object>
            {
                { "permission", Model.InPermission },
				{ "guid", Model.PackageViewModel.Package.Guid },
				{ "key", Model.PackageViewModel.Key },
            }
       }
   }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </h1>\r\n\r\n    ");
#nullable restore
#line 19 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("./x_Shared/Package_InfoHeadline", Model.PackageViewModel, new ViewDataDictionary(ViewData)
{
    {"package_link", true}
}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 23 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
Write(Html.ValidationSummary(true, "", new { @class = "text-danger" }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"

    <table class=""table table-hover table-sm table-bordered"">
        <thead>
            <tr>
                <th>
                    ");
#nullable restore
#line 29 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "HasAccess" },
				   {"input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().HasAccess) },
                   { "input_params", new Dictionary<string, object>
                        {
                            { "permission", Model.InPermission },
                            { "guid", Model.PackageViewModel.Package.Guid },
                            { "key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 43 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "HasAccess" },
                   { "input_type", "bool" },
                   { "input_params", new Dictionary<string, object>
                        {
                            { "permission", Model.InPermission },
                            { "guid", Model.PackageViewModel.Package.Guid },
                            { "key", Model.PackageViewModel.Key },
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   }  
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th></th>\r\n                <th>\r\n                    ");
#nullable restore
#line 58 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "Permission" },
				   {"input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().Permission) },
                   { "input_params", new Dictionary<string, object>
                        {
                            {"permission", Model.InPermission},
                            {"guid", Model.PackageViewModel.Package.Guid},
                            {"key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        }
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 71 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "Permission" },
                   { "input_type", "string" },
                   { "input_params", new Dictionary<string, object>
                        {
                            { "permission", Model.InPermission },
							{ "guid", Model.PackageViewModel.Package.Guid },
							{ "key", Model.PackageViewModel.Key },
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 84 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData)
               {
                               { "input_name", "User.UserName" },
				   {"input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.UserName) },
                               { "input_params", new Dictionary<string, object>
                                    {
				                        {"permission", Model.InPermission},
				                        {"guid", Model.PackageViewModel.Package.Guid},
				                        {"key", Model.PackageViewModel.Key},
                                        { "view", Model.PackageViewModel.ViewId },
                                    }
                               } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 97 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "User.UserName" },
                   { "input_type", "string" },
                   { "input_params", new Dictionary<string, object>
                        {
                            {"permission", Model.InPermission},
							{"guid", Model.PackageViewModel.Package.Guid},
							{"key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 110 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData)
               {
                               { "input_name", "User.FirstName" },
				   {"input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.FirstName) },
                               { "input_params", new Dictionary<string, object>
                                    {
				                        {"permission", Model.InPermission},
				                        {"guid", Model.PackageViewModel.Package.Guid},
				                        {"key", Model.PackageViewModel.Key},
                                        { "view", Model.PackageViewModel.ViewId },
                                    }
                               } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 123 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "User.FirstName" },
                   { "input_type", "string" },
                   { "input_params", new Dictionary<string, object>
                        {
                            {"permission", Model.InPermission},
							{"guid", Model.PackageViewModel.Package.Guid},
							{"key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 136 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData)
               {
                               { "input_name", "User.SurName" },
				 {"input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.SurName) },
                               { "input_params", new Dictionary<string, object>
                                    {
				                        {"permission", Model.InPermission},
				                        {"guid", Model.PackageViewModel.Package.Guid},
				                        {"key", Model.PackageViewModel.Key},
                                        { "view", Model.PackageViewModel.ViewId },
                                    }
                               } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 149 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
               Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData)
               {
                   { "input_name", "User.SurName" },
                   { "input_type", "string" },
                   { "input_params", new Dictionary<string, object>
                        {
                            {"permission", Model.InPermission},
							{"guid", Model.PackageViewModel.Package.Guid},
							{"key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        } 
                   } 
               }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n\r\n            </tr>\r\n        </thead>\r\n\r\n        <tbody>\r\n");
#nullable restore
#line 162 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
             using (Html.BeginForm(FormMethod.Post))
            {
                foreach (var summary in Model.PermissionSummary)
                {
                    using (Html.BeginForm("", "", FormMethod.Get))
                    {
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <tr>\r\n                        <td>\r\n                            <div>\r\n");
#nullable restore
#line 170 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                 using (Html.BeginForm(summary.HasAccess ? "x_PackagePermissions_UsersRemove" : "x_PackagePermissions_UsersAdd", "Repository", FormMethod.Post))
                                {
                                    Write(Html.Hidden("guid", Model.PackageViewModel.Package.Guid));
                                    Write(Html.Hidden("key", Model.PackageViewModel.Key));
                                    Write(Html.Hidden("view", Model.PackageViewModel.ViewId));
                                    Write(Html.Hidden("permissionTo", summary.Permission.ToString()));
                                    Write(Html.Hidden("permissionIn", Model.InPermission));
                                    Write(Html.Hidden("returnBack", Model.ReturnBackLink));
                                    Write(Html.Hidden("users[]", summary.User.Id));

#line default
#line hidden
#nullable disable
#nullable restore
#line 179 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                               Write(await Html.PartialAsync("../Shared/cshtml/input_checkbox",
                                                    new ViewDataDictionary(ViewData)
                                                    {
                                                        { "label_name", "HasAccess" },
                                                        { "input_checked", summary.HasAccess },
                                                        { "input_submit", true },
                                                        { "input_disabled", false }
                                                    }));

#line default
#line hidden
#nullable disable
#nullable restore
#line 188 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                            </div>\r\n                        </td>\r\n                        <td>\r\n                            <div class=\"btn-glasses\" data-bs-toggle=\"tooltip\" data-bs-placement=\"bottom\"");
            BeginWriteAttribute("title", " title=\"", 7768, "\"", 7800, 1);
#nullable restore
#line 195 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7776, Localizer["SeeDetails"], 7776, 24, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("onclick", " onclick=\"", 7801, "\"", 7926, 10);
            WriteAttributeValue("", 7811, "onClickGlasses(`", 7811, 16, true);
#nullable restore
#line 195 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7827, Model.PackageViewModel.Package.Guid, 7827, 36, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7863, "`,", 7863, 2, true);
            WriteAttributeValue(" ", 7865, "`", 7866, 2, true);
#nullable restore
#line 195 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7867, summary.User.Id, 7867, 16, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7883, "`,", 7883, 2, true);
            WriteAttributeValue(" ", 7885, "`", 7886, 2, true);
#nullable restore
#line 195 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7887, summary.Permission.ToString(), 7887, 30, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7917, "`,", 7917, 2, true);
            WriteAttributeValue(" ", 7919, "event)", 7920, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <i class=\"fas fa-glasses\"></i>\r\n                            </div>\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 198 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                       Write(SharedLocalizer["perm_model_" + summary.Permission.ToString()]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 201 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                       Write(Html.DisplayFor(modelItem => summary.User.UserName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 204 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                       Write(Html.DisplayFor(modelItem => summary.User.FirstName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 207 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                       Write(Html.DisplayFor(modelItem => summary.User.SurName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n\r\n                    </tr>\r\n");
#nullable restore
#line 211 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                }
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
#nullable restore
#line 215 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("./x_Shared/PackagePermission_DetailBtn", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 217 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/link_back", new ViewDataDictionary(ViewData)
{
    { "link_action", "Index" },
    { "back_params", new { Model.PackageViewModel.Package.Guid, Model.PackageViewModel.Key, Model.ViewId }}
}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 222 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.PermissionSummary, new ViewDataDictionary(ViewData)
{
    { "link_action", "x_PackagePermissions" },
    { "paging_params", new Dictionary<string, object>
                        {
                            {"permission", Model.InPermission},
				            {"guid", Model.PackageViewModel.Package.Guid},
				            {"key", Model.PackageViewModel.Key},
                            { "view", Model.PackageViewModel.ViewId },
                        } }
}));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n</div>\r\n<div id=\"popupWindow\" hidden>\r\n    <h3><b>");
#nullable restore
#line 229 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
     Write(Localizer["PackagePermissionExplanation"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</b></h3>\r\n    <div id=\"explanation\"></div>\r\n</div>\r\n<script>\r\n    function onClickGlasses(guid, id, type, event) {\r\n        let popupWindow = document.getElementById(\'popupWindow\');\r\n        if (!popupWindow.hidden) {\r\n            popupWindow.hidden = !popupWindow.hidden;\r\n            return;\r\n        }\r\n\r\n        let url = compositionUrlForGetUserPackagePermissionDetail(guid, id, type);\r\n        fetchDataAsync(url).then(data => {\r\n            showPopupWindow(data, event.target);\r\n        });\r\n\r\n    }\r\n\r\n    function showPopupWindow(data, target) {\r\n        let popupWindow = document.getElementById(\'popupWindow\');\r\n        popupWindow.hidden = !popupWindow.hidden;\r\n        createInnerWindow(data);\r\n\r\n        let coords = target.getBoundingClientRect();\r\n        let page = document.getElementById(\'detailPageContainer\');\r\n        let table = document.querySelector(\'.table\');\r\n\r\n        let left = Math.floor(coords.x + target.clientWidth + 5);\r\n        let top = 0;\r\n\r\n        if ((coords.y + page.scrollTop + po");
            WriteLiteral("pupWindow.clientHeight) > table.offsetHeight + table.offsetTop && (coords.y + page.scrollTop - popupWindow.clientHeight) > table.offsetTop) {\r\n            top = Math.floor(coords.y + page.scrollTop - page.offsetTop - popupWindow.clientHeight)\r\n        }\r\n        else {\r\n            top = Math.floor(coords.y + page.scrollTop - page.offsetTop)\r\n        }\r\n\r\n        popupWindow.style.left = left + \'px\';\r\n        popupWindow.style.top = top + \'px\';\r\n    }\r\n\r\n    function compositionUrlForGetUserPackagePermissionDetail(guid, userid, type) {\r\n\r\n        return `/Ajax/GetUserPackagePermissionDetail?guid=${guid}&userId=${userid}&typeClaim=${type}`;\r\n    }\r\n\r\n    function fetchDataAsync(url) {\r\n        return fetch(url)\r\n            .then(response => {\r\n                if (response.status == 200) {\r\n                    return response.json();\r\n                } else {\r\n                    throw new Error(response.status);\r\n                }\r\n            });\r\n    }\r\n\r\n    function createInnerWindow(data) {\r\n        if (");
            WriteLiteral(@"data.packageName == null && data.modelClaimFlag === 'Read') {
            document.getElementById('explanation').innerHTML = `
                                <package-card>
                                        <span slot=""expl"">");
#nullable restore
#line 258 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                    Write(Localizer["DefaultReadExplanation"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                </package-card>`;
        }
        else if (data.packageName == null && data.modelClaimFlag === 'All') {
            document.getElementById('explanation').innerHTML = `
                                    <package-card>
                                            <span slot=""expl"">");
#nullable restore
#line 263 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                          Write(Localizer["AdminExplanation"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                    </package-card>`;
        }
        else if (data.packageName == null) {
            document.getElementById('explanation').innerHTML = `
                                <package-card>
                                            <span slot=""expl"">");
#nullable restore
#line 269 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                          Write(Localizer["NullExplanation"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
                                </package-card>`;
        }
        else if (data.gotIt) {
            document.getElementById('explanation').innerHTML = `
                                    <package-card>
                                            <span slot=""expl"">");
#nullable restore
#line 274 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                          Write(Localizer["SimpleExplanationAdd"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                                <span slot=\"packageName\">");
#nullable restore
#line 275 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Name"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(": ${escapeHtml(data.packageName)}</span>\r\n                                                <span slot=\"packageGuid\">");
#nullable restore
#line 276 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Guid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@": ${escapeHtml(data.packageGuid)}</span>
                                    </package-card>`;
        }
        else if (!data.gotIt) {
            document.getElementById('explanation').innerHTML = `
                                    <package-card>
                                            <span slot=""expl"">");
#nullable restore
#line 281 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                          Write(Localizer["SimpleExplanationRemove"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                                <span slot=\"packageName\">");
#nullable restore
#line 282 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Name"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(": ${escapeHtml(data.packageName)}</span>\r\n                                                <span slot=\"packageGuid\">");
#nullable restore
#line 283 "/EAInfoportT3/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Guid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@": ${escapeHtml(data.packageGuid)}</span>
                                    </package-card>`;
        }

    }

    customElements.define('package-card', class extends HTMLElement {
        connectedCallback() {
            this.attachShadow({ mode: 'open' });
            this.shadowRoot.innerHTML = `
                                                        <div>
                                                            <slot name=""expl""></slot>
                                                            <div>
                                                            </br>
                                                        <div>
                                                            <slot name=""packageName""></slot>
                                                        </div>
                                                        <div>
                                                            <slot name=""packageGuid""></slot>
                                                        </div");
            WriteLiteral(">\r\n                                                        </div>\r\n\r\n                                                      </div>\r\n                                                    `;\r\n        }\r\n    });\r\n\r\n    function escapeHtml(value) {\r\n        return String(value).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/\"/g, '&quot;').replace(/'/g, '&#39;');\r\n    }\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.ModelViewModels.RepositoryPackagePermissionViewModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
