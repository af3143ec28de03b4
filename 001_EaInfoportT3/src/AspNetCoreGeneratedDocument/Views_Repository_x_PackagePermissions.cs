/*
 * Renders the page where a package's per-user permissions are viewed and toggled, using a
 * RepositoryPackagePermissionViewModel. ExecuteAsync writes the markup strictly in document order:
 * the title, the header partials, a table whose header cells hold sorting and searching partials,
 * one row per PermissionSummary entry, then the detail, back-link and paging partials. The page's
 * InPermission, package Guid, Key and ViewId go into the parameter dictionary of nearly every
 * partial and into each row's hidden fields, so sorting, searching, paging and the add/remove
 * posts all carry the same context. A script at the end defines the functions that each row's
 * onclick attribute calls. Those functions fetch a per-user explanation as JSON and show it in a
 * popup placed next to the clicked icon.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Repository_x_PackagePermissions), @"mvc.1.0.view", @"/Views/Repository/x_PackagePermissions.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    #line default
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line default
    #line hidden
    // The two SHA-256 attributes pair this class with the contents of the view and the imports
    // file it was built from, so the runtime can tell which source this class matches.
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"b77d1e42a05460a94904758c96da8f5b4b055b3cd969718008b0dd4515287003", @"/Views/Repository/x_PackagePermissions.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Repository/x_PackagePermissions.cshtml")]
    #nullable restore
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Repository_x_PackagePermissions : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.ModelViewModels.RepositoryPackagePermissionViewModel>
    #nullable disable
    {
        #pragma warning disable 1998
        /// <summary>
        /// Every Write and WriteLiteral appends to the response in call order, so moving a call
        /// moves its output in the HTML; the awaited partials finish before the next piece is
        /// written.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("\r\n");
WriteLiteral("\r\n");
#nullable restore
#line 2 "/Views/Repository/x_PackagePermissions.cshtml"
 // The title goes into ViewData before any output that depends on it, so anything reading
 // ViewData["Title"] later in the request sees the localized value.
 ViewData["Title"] = Localizer["PackagePermission"];

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n    ");
#nullable restore
#line 6 "/Views/Repository/x_PackagePermissions.cshtml"
// The head-button partial gets the whole model, so it can read the same permission and package
// context as the rest of the page.
Write(await Html.PartialAsync("./x_Shared/PackagePermission_HeadBtn", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    <h1>\r\n        ");
#nullable restore
#line 9 "/Views/Repository/x_PackagePermissions.cshtml"
   Write(Localizer["PackagePermission"]);

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Views/Repository/x_PackagePermissions.cshtml"
                                    Write(" ");

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Views/Repository/x_PackagePermissions.cshtml"
                                      // With InPermission equal to ModelClaimFlag.None the heading
                                      // gets no suffix. Any other value is turned into the key
                                      // "perm_model_" plus its ToString() name and looked up in
                                      // SharedLocalizer. For a flag named X the heading ends in
                                      // "(localized text for perm_model_X)". .Value takes the
                                      // plain string so it can be concatenated, and Write then
                                      // HTML-encodes the result.
                                      Write(Model.InPermission.Equals(global::Calvovia.AspNetCore.Model.ModelClaimFlag.None) ? "" : "(" + SharedLocalizer["perm_model_" + Model.InPermission.ToString()].Value + ")");

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Views/Repository/x_PackagePermissions.cshtml"
                                                                                                                                     Write(" ");

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "/Views/Repository/x_PackagePermissions.cshtml"
                                                                                                                                       // The filter partial gets the summary list as its
                                                                                                                                       // model. new ViewDataDictionary(ViewData) copies the
                                                                                                                                       // page's view data, so the added input_params entry
                                                                                                                                       // reaches only that partial. Unlike the sorting and
                                                                                                                                       // searching dictionaries below, this one holds no
                                                                                                                                       // view entry.
                                                                                                                                       Write(await Html.PartialAsync("../Shared/cshtml/table_filtering_name", Model.PermissionSummary, new ViewDataDictionary(ViewData) { { "input_params", new Dictionary<string, object>(){ { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    </h1>\r\n\r\n    ");
#nullable restore
#line 13 "/Views/Repository/x_PackagePermissions.cshtml"
// package_link set to true is passed only to this headline partial through its own copy of
// ViewData.
Write(await Html.PartialAsync("./x_Shared/Package_InfoHeadline", Model.PackageViewModel, new ViewDataDictionary(ViewData) { { "package_link", true } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 15 "/Views/Repository/x_PackagePermissions.cshtml"
// Passing true for the first argument limits the summary to model-level errors, leaving property
// errors out. The empty string means no header message is added.
Write(Html.ValidationSummary(true, "", new {@class = "text-danger"}));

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
#line 20 "/Views/Repository/x_PackagePermissions.cshtml"
// Each header cell pairs a sorting partial with a searching partial. input_name holds the property
// path to sort on, and input_value holds the column caption. DisplayNameFor reads only the
// lambda's metadata and never evaluates First(), so an empty PermissionSummary does not throw
// here.
Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData) { { "input_name", "HasAccess" }, { "input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().HasAccess) }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 21 "/Views/Repository/x_PackagePermissions.cshtml"
// input_type tells the search partial what kind of value the column holds: "bool" for HasAccess
// and "string" for the text columns that follow.
Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_name", "HasAccess" }, { "input_type", "bool" }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
                </th>
                <th></th>
                <th>
                    ");
#nullable restore
#line 24 "/Views/Repository/x_PackagePermissions.cshtml"
// This second header cell is empty; it sits above the column of detail (glasses) icons in the
// body.
Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData) { { "input_name", "Permission" }, { "input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().Permission) }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 25 "/Views/Repository/x_PackagePermissions.cshtml"
// The dictionary here is written without constructor parentheses, which builds the same four
// entries as the other header cells.
Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_name", "Permission" }, { "input_type", "string" }, {"input_params",new Dictionary<string, object> { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 27 "/Views/Repository/x_PackagePermissions.cshtml"
// Dotted names such as User.UserName point at a property of the nested User object, both for
// sorting and for the displayed caption.
Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.UserName" }, { "input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.UserName) }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 28 "/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.UserName" }, { "input_type", "string" }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 30 "/Views/Repository/x_PackagePermissions.cshtml"
// The FirstName and SurName columns repeat the same pattern, so every sortable column passes
// identical permission, guid, key and view parameters.
Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.FirstName" }, { "input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.FirstName) }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 31 "/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.FirstName" }, { "input_type", "string" }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n                <th>\r\n                    ");
#nullable restore
#line 33 "/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_sorting", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.SurName" }, { "input_value", Html.DisplayNameFor(model => model.PermissionSummary.First().User.SurName) }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    ");
#nullable restore
#line 34 "/Views/Repository/x_PackagePermissions.cshtml"
Write(await Html.PartialAsync("../Shared/cshtml/table_searching", Model, new ViewDataDictionary(ViewData) { { "input_name", "User.SurName" }, { "input_type", "string" }, { "input_params", new Dictionary<string, object>() { { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </th>\r\n\r\n            </tr>\r\n        </thead>\r\n\r\n        <tbody>\r\n");
#nullable restore
#line 40 "/Views/Repository/x_PackagePermissions.cshtml"
                 // The using block writes the opening form tag here. Disposing the form at the end
                 // of the block writes the closing tag after the last row, before </tbody>.
                 using (Html.BeginForm(FormMethod.Post))
            {
                // Each summary writes one table row. With no entries, the tbody holds only the
                // outer form's tags.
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
#line 48 "/Views/Repository/x_PackagePermissions.cshtml"
                                 // The target action flips with the row's current state. With
                                 // HasAccess true the row posts to
                                 // x_PackagePermissions_UsersRemove, and with false it posts to
                                 // x_PackagePermissions_UsersAdd, both on the Repository
                                 // controller. Submitting the row therefore reverses the user's
                                 // access.
                                 using (Html.BeginForm(summary.HasAccess ? "x_PackagePermissions_UsersRemove" : "x_PackagePermissions_UsersAdd", "Repository", FormMethod.Post))
                                {
                                    // The hidden fields carry the package Guid, Key and ViewId, so
                                    // the receiving action has the page's context without reading
                                    // it from the URL.
                                    Write(Html.Hidden("guid", Model.PackageViewModel.Package.Guid));
                                    Write(Html.Hidden("key", Model.PackageViewModel.Key));
                                    Write(Html.Hidden("view", Model.PackageViewModel.ViewId));
                                    // permissionTo is the row's own permission as text, while
                                    // permissionIn is the permission filter of the whole page;
                                    // both are posted.
                                    Write(Html.Hidden("permissionTo", summary.Permission.ToString()));
                                    Write(Html.Hidden("permissionIn", Model.InPermission));
                                    // returnBack passes the model's ReturnBackLink along with the
                                    // post.
                                    Write(Html.Hidden("returnBack", Model.ReturnBackLink));
                                    // The "users[]" name lets the field be read as a list, here
                                    // holding this row's single user id.
                                    Write(Html.Hidden("users[]", summary.User.Id));
                                    // This overload passes no model argument, so the checkbox
                                    // partial takes its model from the copied ViewData.
                                    // input_checked mirrors HasAccess, and input_submit and
                                    // input_disabled are passed as true and false.
                                    Write(await Html.PartialAsync("../Shared/cshtml/input_checkbox",
                                          new ViewDataDictionary(ViewData) { {"label_name", "HasAccess" }, {"input_checked", summary.HasAccess }, {"input_submit", true }, {"input_disabled",false } }));
                                }
                                

#line default
#line hidden
#nullable disable
            // The glasses cell's title and onclick attributes are assembled piece by piece.
            // Literal pieces are written as they are, and model values are HTML-encoded as they go
            // into the attribute.
            WriteLiteral("                            </div>\r\n                        </td>\r\n                        <td>\r\n                            <div class=\"btn-glasses\" data-bs-toggle=\"tooltip\" data-bs-placement=\"bottom\"");
            BeginWriteAttribute("title", " title=\"", 7768, "\"", 7800, 1);
#nullable restore
#line 57 "/Views/Repository/x_PackagePermissions.cshtml"
// The tooltip text comes from the view localizer under SeeDetails.
WriteAttributeValue("", 7776, Localizer["SeeDetails"], 7776, 24, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The finished attribute reads onClickGlasses(`G`, `U`, `P`, event), with G the
            // package Guid, U the row's user id and P the row's permission name. Backticks make
            // each argument a JavaScript template string. The leading " " prefixes add the spaces
            // after the commas.
            BeginWriteAttribute("onclick", " onclick=\"", 7801, "\"", 7926, 10);
            WriteAttributeValue("", 7811, "onClickGlasses(`", 7811, 16, true);
#nullable restore
#line 57 "/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7827, Model.PackageViewModel.Package.Guid, 7827, 36, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7863, "`,", 7863, 2, true);
            WriteAttributeValue(" ", 7865, "`", 7866, 2, true);
#nullable restore
#line 57 "/Views/Repository/x_PackagePermissions.cshtml"
WriteAttributeValue("", 7867, summary.User.Id, 7867, 16, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7883, "`,", 7883, 2, true);
            WriteAttributeValue(" ", 7885, "`", 7886, 2, true);
#nullable restore
#line 57 "/Views/Repository/x_PackagePermissions.cshtml"
// The permission name is passed as ToString() text, the same form the script later sends as
// typeClaim.
WriteAttributeValue("", 7887, summary.Permission.ToString(), 7887, 30, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 7917, "`,", 7917, 2, true);
            WriteAttributeValue(" ", 7919, "event)", 7920, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                <i class=\"fas fa-glasses\"></i>\r\n                            </div>\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 61 "/Views/Repository/x_PackagePermissions.cshtml"
                       // This writes the localized value itself rather than .Value, so the cell
                       // shows the localizer's HTML content for "perm_model_" plus the row's
                       // permission name.
                       Write(SharedLocalizer["perm_model_" + summary.Permission.ToString()]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 64 "/Views/Repository/x_PackagePermissions.cshtml"
                       // DisplayFor renders the value through the display template for its type,
                       // HTML-encoding plain strings.
                       Write(Html.DisplayFor(modelItem => summary.User.UserName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 67 "/Views/Repository/x_PackagePermissions.cshtml"
                       Write(Html.DisplayFor(modelItem => summary.User.FirstName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n                        <td>\r\n                            ");
#nullable restore
#line 70 "/Views/Repository/x_PackagePermissions.cshtml"
                       Write(Html.DisplayFor(modelItem => summary.User.SurName));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                        </td>\r\n\r\n                    </tr>\r\n");
#nullable restore
#line 74 "/Views/Repository/x_PackagePermissions.cshtml"
                }
            }

#line default
#line hidden
#nullable disable
            // The tbody closes only after the outer form's using block has ended, so the form's
            // closing tag lands inside the tbody.
            WriteLiteral("        </tbody>\r\n    </table>\r\n\r\n    ");
#nullable restore
#line 79 "/Views/Repository/x_PackagePermissions.cshtml"
// The detail-button partial follows the table and gets the whole model, like the head-button
// partial.
Write(await Html.PartialAsync("./x_Shared/PackagePermission_DetailBtn", Model));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 81 "/Views/Repository/x_PackagePermissions.cshtml"
// The back link goes to Index with an anonymous object of route values. Its view value comes from
// Model.ViewId, while the other parameters on this page use Model.PackageViewModel.ViewId.
Write(await Html.PartialAsync("../Shared/cshtml/link_back", new ViewDataDictionary(ViewData) { { "link_action", "Index" }, { "back_params", new { guid = Model.PackageViewModel.Package.Guid, key = Model.PackageViewModel.Key, view = Model.ViewId } } }));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n\r\n    ");
#nullable restore
#line 83 "/Views/Repository/x_PackagePermissions.cshtml"
// Paging links point back to x_PackagePermissions with the same permission, guid, key and view
// values, so changing pages keeps the current permission filter and package.
Write(await Html.PartialAsync("../Shared/cshtml/table_paging", Model.PermissionSummary, new ViewDataDictionary(ViewData) { { "link_action", "x_PackagePermissions" }, { "paging_params", new Dictionary<string, object>(){ { "permission", Model.InPermission }, { "guid", Model.PackageViewModel.Package.Guid }, { "key", Model.PackageViewModel.Key }, { "view", Model.PackageViewModel.ViewId } } } }));

#line default
#line hidden
#nullable disable
            // The popup starts hidden. The script fills its explanation div and switches the
            // hidden flag, and its heading is fixed localized text.
            WriteLiteral("\r\n</div>\r\n<div id=\"popupWindow\" hidden>\r\n    <h3><b>");
#nullable restore
#line 87 "/Views/Repository/x_PackagePermissions.cshtml"
      Write(Localizer["PackagePermissionExplanation"]);

#line default
#line hidden
#nullable disable
            // onClickGlasses works as a toggle. If the popup is visible, any glasses click hides
            // it and returns without a request. Otherwise it builds the detail URL, fetches it,
            // and shows the popup beside event.target. fetchDataAsync parses JSON only for status
            // 200 and throws with the status code otherwise. That rejection has no handler in
            // onClickGlasses, so a failed request leaves the popup hidden. showPopupWindow places
            // the popup 5px right of the clicked element. It puts the popup above the icon when it
            // would overflow the table's bottom below and still fit under the table's top above;
            // otherwise the popup aligns with the icon. Example: y=600, scrollTop=0, popup height
            // 200, table top 100 and height 600: 800 > 700 and 400 > 100, so top = 600 −
            // page.offsetTop − 200. escapeHtml sets the text as textContent and reads innerHTML
            // back, so markup characters return as entities; String() turns null into "null".
            WriteLiteral(@"</b></h3>
    <div id=""explanation""></div>
</div>
<script>
    function onClickGlasses(guid, id, type, event) {
        let popupWindow = document.getElementById('popupWindow');
        if (!popupWindow.hidden) {
            popupWindow.hidden = !popupWindow.hidden;
            return;
        }

        let url = compositionUrlForGetUserPackagePermissionDetail(guid, id, type);
        fetchDataAsync(url).then(data => {
            showPopupWindow(data, event.target);
        });

    }

    function showPopupWindow(data, target) {
        let popupWindow = document.getElementById('popupWindow');
        popupWindow.hidden = !popupWindow.hidden;
        createInnerWindow(data);

        let coords = target.getBoundingClientRect();
        let page = document.getElementById('detailPageContainer');
        let table = document.querySelector('.table');

        let left = Math.floor(coords.x + target.clientWidth + 5);
        let top = 0;

        if ((coords.y + page.scrollTop + popupWindow.clientHeight) > table.offsetHeight + table.offsetTop && (coords.y + page.scrollTop - popupWindow.clientHeight) > table.offsetTop) {
            top = Math.floor(coords.y + page.scrollTop - page.offsetTop - popupWindow.clientHeight)
        }
        else {
            top = Math.floor(coords.y + page.scrollTop - page.offsetTop)
        }

        popupWindow.style.left = left + 'px';
        popupWindow.style.top = top + 'px';
    }

    function compositionUrlForGetUserPackagePermissionDetail(guid, userid, type) {

        return `/Ajax/GetUserPackagePermissionDetail?guid=${guid}&userId=${userid}&typeClaim=${type}`;
    }

    function fetchDataAsync(url) {
        return fetch(url)
            .then(response => {
                if (response.status == 200) {
                    return response.json();
                } else {
                    throw new Error(response.status);
                }
            });
    }

    function escapeHtml(text) {
        let holder = document.createElement('div');
        holder.textContent = String(text);
        return holder.innerHTML;
    }

    function createInnerWindow(data) {
        if (");
            // The branches are checked in order, and exactly one runs. Three cases with no
            // packageName come first: flag 'Read' gets the default-read text, 'All' the admin
            // text, and any other flag the null-package text. Only after these is gotIt tested,
            // choosing the add or remove wording with the package name and guid. The final
            // !data.gotIt branch catches every remaining case. Each branch replaces the
            // explanation's innerHTML with a new package-card element.
            WriteLiteral(@"data.packageName == null && data.modelClaimFlag === 'Read') {
            document.getElementById('explanation').innerHTML = `
                                <package-card>
                                        <span slot=""expl"">");
#nullable restore
#line 143 "/Views/Repository/x_PackagePermissions.cshtml"
                                                    // Localized text is inserted into the script's
                                                    // template literal on the server, so it is fixed
                                                    // when the page renders.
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
#line 149 "/Views/Repository/x_PackagePermissions.cshtml"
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
#line 155 "/Views/Repository/x_PackagePermissions.cshtml"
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
#line 161 "/Views/Repository/x_PackagePermissions.cshtml"
                                                        // When gotIt is truthy, the card uses the
                                                        // SimpleExplanationAdd wording and fills the name
                                                        // and guid slots.
                                                        Write(Localizer["SimpleExplanationAdd"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                                <span slot=\"packageName\">");
#nullable restore
#line 162 "/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Name"]);

#line default
#line hidden
#nullable disable
            // The package name from the JSON goes through escapeHtml before it reaches innerHTML,
            // so its markup characters show as text rather than being parsed.
            WriteLiteral(": ${escapeHtml(data.packageName)}</span>\r\n                                                <span slot=\"packageGuid\">");
#nullable restore
#line 163 "/Views/Repository/x_PackagePermissions.cshtml"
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
#line 167 "/Views/Repository/x_PackagePermissions.cshtml"
                                                        // When gotIt is falsy, the card uses the
                                                        // SimpleExplanationRemove wording, with the same
                                                        // name and guid slots as the add case.
                                                        Write(Localizer["SimpleExplanationRemove"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                                                <span slot=\"packageName\">");
#nullable restore
#line 168 "/Views/Repository/x_PackagePermissions.cshtml"
                                                                   Write(Localizer["Name"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(": ${escapeHtml(data.packageName)}</span>\r\n                                                <span slot=\"packageGuid\">");
#nullable restore
#line 169 "/Views/Repository/x_PackagePermissions.cshtml"
                                                                    Write(Localizer["Guid"]);

#line default
#line hidden
#nullable disable
            // package-card attaches an open shadow root when it is connected. The root's named
            // slots expl, packageName and packageGuid receive the spans with matching slot
            // attributes that createInnerWindow writes as the card's children.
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
                                                        </di");
            // The script ends the page, so the functions and the custom element are defined after
            // the rows that refer to them. The onclick handlers only run on a click, by which time
            // the script has run.
            WriteLiteral("v>\r\n                                                        </div>\r\n\r\n                                                      </div>\r\n                                                    `;\r\n        }\r\n    });\r\n\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the framework's dependency injection when the
        /// page is activated, before ExecuteAsync runs. The default! initializers only silence
        /// nullable warnings until then.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; } = default!;
        /// <summary>
        /// SharedLocalizer shares its resource type with ValidatorLocalizer and supplies the
        /// "perm_model_" permission names used in the heading and the rows.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<global::Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> SignInManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<global::Calvovia.AspNetCore.Identity.ApplicationUser> UserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; } = default!;
        /// <summary>
        /// Localizer resolves keys such as PackagePermission, SeeDetails and the explanation texts
        /// against this view's own resources.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Html is typed to the page model, which is what lets DisplayNameFor and DisplayFor take
        /// lambdas over RepositoryPackagePermissionViewModel.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.ModelViewModels.RepositoryPackagePermissionViewModel> Html { get; private set; } = default!;
    }
}
#pragma warning restore 1591
