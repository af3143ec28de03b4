/*
 * Renders a page for arranging detail items for a user, group or repository. The DynamicDetailMV
 * model supplies the entity, the chosen detail type, the items already grouped into bundles
 * (SignedList) and the items not yet placed (UnsignedList). ExecuteAsync writes, in order, a
 * header, the bundles as rows of draggable items, the pool of unplaced items, navigation and
 * action buttons, two hidden POST forms carrying the page's context, and a jQuery script. On Save
 * the script turns the on-page arrangement into indexed hidden inputs on the save form and submits
 * it. When IsHeader is true, adding, removing and resizing rows are not offered.
 */
#pragma warning disable 1591
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCore.Views_DynamicDetail_SetDynamicDetail), @"mvc.1.0.view", @"/Views/DynamicDetail/SetDynamicDetail.cshtml")]

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 2 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Identity;

#line default
#line hidden
#line 3 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 4 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#line 9 "/Views/_ViewImports.cshtml"
    using Microsoft.Extensions.Configuration;

#line default
#line hidden
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Services;
#line 8 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore;

#line default
#line hidden
#line 7 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.Enumeration;

#line default
#line hidden
#line 5 "/Views/_ViewImports.cshtml"
    using Calvovia.AspNetCore.Identity;

#line default
#line hidden
#line 5 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
    using Calvovia.AspNetCore.DynamicDetail;

#line default
#line hidden
#line 4 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
    using Calvovia.Models.Infoport;

#line default
#line hidden
#line 3 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
    using X.PagedList;

#line default
#line hidden
#line 2 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
    using X.PagedList.Mvc.Core;

#line default
#line hidden
    /// <summary>
    /// Each of these attributes records a SHA1 hash of one source file this class renders from,
    /// together with that file's path, so the runtime hosting Razor views can compare them with the
    /// current files; the hash strings are opaque values.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"57f2c8ccf274dc430778410647ec947d931fdca6", @"/Views/DynamicDetail/SetDynamicDetail.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_DynamicDetail_SetDynamicDetail : Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.DynamicDetail.DynamicDetailMV>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        /// <summary>
        /// Context of the tag helper element being rendered right now. Begin on the scope manager
        /// sets it and End restores the enclosing one, so it only refers to a live element between
        /// a Begin and its matching End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use and bound to StartTagHelperWritingScope and
        /// EndTagHelperWritingScope, so a tag helper's child content is written into its own buffer
        /// rather than straight to the page output. Because creation is lazy, a render that reaches
        /// no tag helper element never allocates it; in this page both forms go through it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Hold the tag helpers of the form currently being rendered. The save form and the delete
        /// form both reassign these same fields through CreateTagHelper, so after the second form
        /// they refer to its helpers, not the first form's.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one forward pass: literal markup goes out through WriteLiteral
        /// and each model value through Write, which HTML-encodes plain strings. Almost every write
        /// is bracketed by BeginContext and EndContext, whose arguments give the source position,
        /// the length and whether the text is literal; they report to diagnostics and do not change
        /// the output. The model and its two lists are read without null checks, so all three must
        /// be set before the view runs.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(24, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 6 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
  
    // The title text is looked up under the key Title in the DynamicDetail resources, while
    // HtmlClass is a fixed value. Both are stored in ViewData, which is shared with the other
    // views rendered for the same request, so they are set before any other output of this page.
    ViewData["Title"] = DynamicDetailLocalizer["Title"];
    ViewData["HtmlClass"] = "Calvovia";

#line default
#line hidden
            BeginContext(137, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(141, 65, false);
#line 11 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
// Renders the messages partial with Model.Message as its model and writes the result in place,
// above the main content. The path is relative to this view's folder, so moving this view file
// changes which partial it resolves to.
Write(await Html.PartialAsync("../Calvovia/Messages", Model.Message));

#line default
#line hidden
            EndContext();
            BeginContext(207, 235, true);
            WriteLiteral("\r\n\r\n<div class=\"content\">\r\n    <div class=\"row\">\r\n        <div class=\"col-lg-2\">\r\n        </div>\r\n\r\n        <div class=\"col-lg-8\">\r\n            <div>\r\n                <center>\r\n                    <div class=\"btn btn-white disabled\">\r\n");
            EndContext();
#line 24 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                         // Chooses the header icon from Enum_For. User, Group and Repository each
                         // get their own icon; any other value writes no icon, which leaves the
                         // disabled button around it empty.
                         if (Model.Enum_For == EnumDynamicDetailFor.User)
                        {

#line default
#line hidden
            BeginContext(544, 71, true);
            WriteLiteral("                            <i class=\"fad fa-user-tie display-1\"></i>\r\n");
            EndContext();
#line 27 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }
                        else if (Model.Enum_For == EnumDynamicDetailFor.Group)
                        {

#line default
#line hidden
            BeginContext(749, 68, true);
            WriteLiteral("                            <i class=\"fad fa-users display-1\"></i>\r\n");
            EndContext();
#line 30 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }
                        else if (Model.Enum_For == EnumDynamicDetailFor.Repository)
                        {

#line default
#line hidden
            BeginContext(956, 73, true);
            WriteLiteral("                            <i class=\"fad fa-tree-large display-1\"></i>\r\n");
            EndContext();
#line 33 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }

#line default
#line hidden
            BeginContext(1056, 100, true);
            WriteLiteral("                    </div>\r\n                    <h4 class=\"mt-2\">\r\n                        <label>\r\n");
            EndContext();
#line 39 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                             // Writes the entity's display name for the same three Enum_For cases.
                             // Each branch dereferences its own entity (ApplicationUser,
                             // ApplicationGroup or Repository) without a null check, so the model
                             // must carry the one that matches Enum_For. For any other Enum_For
                             // value the label stays empty.
                             if (Model.Enum_For == EnumDynamicDetailFor.User)
                            {
                                ApplicationUser user = Model.ApplicationUser;

#line default
#line hidden
            BeginContext(1300, 35, false);
#line 42 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(user.GetUserName());

#line default
#line hidden
            EndContext();
#line 42 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                              
                            }
                            else if (Model.Enum_For == EnumDynamicDetailFor.Group)
                            {
                                ApplicationGroup group = Model.ApplicationGroup;

#line default
#line hidden
            BeginContext(1518, 27, false);
#line 46 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(group.Name);

#line default
#line hidden
            EndContext();
#line 46 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                         
                            }
                            else if (Model.Enum_For == EnumDynamicDetailFor.Repository)
                            {

#line default
#line hidden
            BeginContext(1733, 21, false);
#line 49 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(Model.Repository.Name);

#line default
#line hidden
            EndContext();
#line 49 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                       
                            }

#line default
#line hidden
            BeginContext(1788, 111, true);
            WriteLiteral("                        </label>\r\n                    </h4>\r\n                    <h6>\r\n                        ");
            EndContext();
            BeginContext(1901, 53, false);
#line 54 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                   // Type line: a fixed caption followed by the localized name of Enum_Type. The
                   // enum name itself is the resource key, so an Enum_Type of Artefact looks up
                   // the key Artefact in the DynamicDetail resources.
                   Write(DynamicDetailLocalizer["EnumDynamicDetailType"]);

#line default
#line hidden
            EndContext();
            BeginContext(1955, 2, true);
            WriteLiteral(": ");
            EndContext();
            BeginContext(1959, 50, false);
#line 54 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                    Write(DynamicDetailLocalizer[Model.Enum_Type.ToString()]);

#line default
#line hidden
            EndContext();
            BeginContext(2010, 29, true);
            WriteLiteral("\r\n                        (\r\n");
            EndContext();
#line 56 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                             // Inside the parentheses, the sub-choice that matches Enum_Type is
                             // shown through a prefixed key. For Artefact the key is Artefact_
                             // plus the name of Enum_Artefact, so Diagram gives Artefact_Diagram;
                             // Other and Tab build theirs from Other_ with Enum_Other and from
                             // Tab_ with Enum_Tab. Any other Enum_Type leaves the parentheses
                             // empty.
                             if (Model.Enum_Type == EnumDynamicDetailType.Artefact)
                            {

#line default
#line hidden
            BeginContext(2147, 68, true);
            WriteLiteral("                            <span>\r\n                                ");
            EndContext();
            BeginContext(2217, 68, false);
#line 59 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(DynamicDetailLocalizer["Artefact_" + Model.Enum_Artefact.ToString()]);

#line default
#line hidden
            EndContext();
            BeginContext(2286, 39, true);
            WriteLiteral("\r\n                            </span>\r\n");
            EndContext();
#line 61 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }
                        else if (Model.Enum_Type == EnumDynamicDetailType.Other)
                        {

#line default
#line hidden
            BeginContext(2461, 68, true);
            WriteLiteral("                            <span>\r\n                                ");
            EndContext();
            BeginContext(2531, 62, false);
#line 64 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(DynamicDetailLocalizer["Other_" + Model.Enum_Other.ToString()]);

#line default
#line hidden
            EndContext();
            BeginContext(2594, 39, true);
            WriteLiteral("\r\n                            </span>\r\n");
            EndContext();
#line 66 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }
                        else if (Model.Enum_Type == EnumDynamicDetailType.Tab)
                        {

#line default
#line hidden
            BeginContext(2767, 68, true);
            WriteLiteral("                            <span>\r\n                                ");
            EndContext();
            BeginContext(2837, 58, false);
#line 69 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(DynamicDetailLocalizer["Tab_" + Model.Enum_Tab.ToString()]);

#line default
#line hidden
            EndContext();
            BeginContext(2896, 39, true);
            WriteLiteral("\r\n                            </span>\r\n");
            EndContext();
#line 71 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }

#line default
#line hidden
            BeginContext(2962, 54, true);
            WriteLiteral("                        )\r\n                    </h6>\r\n");
            EndContext();
#line 75 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    // The detail type and stereotype lines are written only for artefacts whose
                    // Enum_Artefact is Element or Diagram. Every other artefact kind, and the
                    // Other and Tab types, skip both lines entirely.
                    if (Model.Enum_Type == EnumDynamicDetailType.Artefact &&
                        (Model.Enum_Artefact == EnumDynamicDetailType_Artefact.Element || Model.Enum_Artefact == EnumDynamicDetailType_Artefact.Diagram))
                    {

#line default
#line hidden
            BeginContext(3248, 58, true);
            WriteLiteral("                        <h6>\r\n                            ");
            EndContext();
            BeginContext(3308, 48, false);
#line 78 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                       Write(DynamicDetailLocalizer["DetailType"]);

#line default
#line hidden
            EndContext();
            BeginContext(3357, 3, true);
            WriteLiteral(":\r\n");
            EndContext();
#line 79 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                             // A null or empty DetailType is shown as the ForAll caption in muted
                             // text. Otherwise the DetailType value itself is used as the resource
                             // key, so the label shown is whatever the DynamicDetail resources
                             // hold under that exact value.
                             if (string.IsNullOrEmpty(Model.DetailType))
                            {

#line default
#line hidden
            BeginContext(3465, 98, true);
            WriteLiteral("                                <span class=\"text-black-50\">\r\n                                    ");
            EndContext();
            BeginContext(3565, 32, false);
#line 82 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                               Write(DynamicDetailLocalizer["ForAll"]);

#line default
#line hidden
            EndContext();
            BeginContext(3598, 43, true);
            WriteLiteral("\r\n                                </span>\r\n");
            EndContext();
#line 84 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                            }
                            else
                            {

#line default
#line hidden
            BeginContext(3771, 51, false);
#line 87 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(DynamicDetailLocalizer[Model.DetailType.ToString()]);

#line default
#line hidden
            EndContext();
#line 87 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                               
                            }

#line default
#line hidden
            BeginContext(3856, 89, true);
            WriteLiteral("                        </h6>\r\n                        <h6>\r\n                            ");
            EndContext();
            BeginContext(3947, 54, false);
#line 90 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                       Write(DynamicDetailLocalizer["DetailStereotype"]);

#line default
#line hidden
            EndContext();
            BeginContext(4002, 3, true);
            WriteLiteral(":\r\n");
            EndContext();
#line 91 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                             // The same rule applies to DetailStereotype: null or empty shows
                             // ForAll in muted text, and any other value is looked up as its own
                             // resource key.
                             if (string.IsNullOrEmpty(Model.DetailStereotype))
                            {

#line default
#line hidden
            BeginContext(4116, 98, true);
            WriteLiteral("                                <span class=\"text-black-50\">\r\n                                    ");
            EndContext();
            BeginContext(4216, 32, false);
#line 94 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                               Write(DynamicDetailLocalizer["ForAll"]);

#line default
#line hidden
            EndContext();
            BeginContext(4249, 43, true);
            WriteLiteral("\r\n                                </span>\r\n");
            EndContext();
#line 96 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                            }
                            else
                            {

#line default
#line hidden
            BeginContext(4422, 57, false);
#line 99 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(DynamicDetailLocalizer[Model.DetailStereotype.ToString()]);

#line default
#line hidden
            EndContext();
#line 99 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                        
                            }

#line default
#line hidden
            BeginContext(4513, 31, true);
            WriteLiteral("                        </h6>\r\n");
            EndContext();
#line 101 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    }

#line default
#line hidden
            BeginContext(4567, 75, true);
            WriteLiteral("                </center>\r\n\r\n                <hr />\r\n\r\n                <div");
            EndContext();
            // The selected area's class is col-sm-12 plus isNotHeader or isHeader, taken from
            // IsHeader. The script finds resizable items and remove-button cells only under
            // isNotHeader, so this class is what turns both off in header mode. The id
            // containerForNewRow written next is the element the add-row button appends new rows
            // to.
            BeginWriteAttribute("class", " class=\"", 4642, "\"", 4707, 2);
            WriteAttributeValue("", 4650, "col-sm-12", 4650, 9, true);
            WriteAttributeValue(" ", 4659, !Model.IsHeader ? "isNotHeader" : "isHeader", 4660, 47, false);
            EndWriteAttribute();
            BeginContext(4708, 27, true);
            WriteLiteral(" id=\"containerForNewRow\">\r\n");
            EndContext();
#line 106 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                     // Caption row for the placed items. Outside header mode the caption takes 11
                     // columns and the last column holds the add-row button with id addRow, which
                     // the script binds. In header mode the caption spans all 12 columns and no
                     // add button is written at all.
                     if (!Model.IsHeader)
                    {

#line default
#line hidden
            BeginContext(4801, 179, true);
            WriteLiteral("                        <div class=\"row\">\r\n                            <div class=\"col-11\">\r\n                                <div class=\"h5\">\r\n                                    ");
            EndContext();
            BeginContext(4982, 21, false);
#line 111 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                               Write(Localizer["Selected"]);

#line default
#line hidden
            EndContext();
            BeginContext(5004, 400, true);
            WriteLiteral(@"
                                </div>
                            </div>
                            <div class=""col-1 text-center"">
                                <span class=""btn btn-success p-1 btn-sm"" id=""addRow"">
                                    <i class=""fas fa-plus""></i>
                                </span>
                            </div>
                        </div>
");
            EndContext();
#line 119 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    }
                    else
                    {

#line default
#line hidden
            BeginContext(5476, 179, true);
            WriteLiteral("                        <div class=\"row\">\r\n                            <div class=\"col-12\">\r\n                                <div class=\"h5\">\r\n                                    ");
            EndContext();
            BeginContext(5657, 21, false);
#line 124 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                               Write(Localizer["Selected"]);

#line default
#line hidden
            EndContext();
            BeginContext(5679, 110, true);
            WriteLiteral(@"
                                </div>
                            </div>
                        </div>
");
            EndContext();
#line 127 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    }

#line default
#line hidden
            BeginContext(5812, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 129 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                     // With entries in SignedList, each inner list becomes one bundle row. With
                     // none, a single empty bundle row is written instead; it carries
                     // connectedSortable and a minimum height, so it still works as a drop target
                     // for items dragged in from the pool.
                     if (Model.SignedList.Count > 0)
                    {
                        // Each inner list is one bundle, and bundles appear on the page in list
                        // order; that page order later becomes the first index of the posted field
                        // names.
                        foreach (List<DetailBundle_DetailItem> detailBundleItemList in Model.SignedList)
                        {
                            // Outside header mode a bundle row is 11 columns wide and ends with an
                            // empty forRemoveButton cell, which addRowRemoveMark in the script
                            // fills with a remove button. The classes forRemove, connectedSortable
                            // and detailDetailBundle are what the script's selectors and the save
                            // serialization look for, so changing them breaks dragging, removing
                            // or saving.
                            if (!Model.IsHeader)
                            {

#line default
#line hidden
            BeginContext(6070, 269, true);
            WriteLiteral("                                <div class=\"row forRemove\">\r\n                                    <div class=\"col-11\">\r\n                                        <div class=\"row connectedSortable detailDetailBundle blue-grey lighten-5 m-1 p-2\" style=\"min-height: 50px;\">\r\n");
            EndContext();
#line 134 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                             // Items are written in list order, which is also the
                                             // order the save script posts them in, unless the
                                             // user drags them into a different order first.
                                             foreach (DetailBundle_DetailItem detailBundleItem in detailBundleItemList)
                                            {

#line default
#line hidden
            BeginContext(6466, 62, true);
            // Each placed item carries data-id (its DetailItemID) and data-size (its width in grid
            // columns), plus the matching class col-{Size}; a Size of 4 gives data-size 4 and
            // class col-4. The script reads data-size both to resize and to post, and keeps the
            // col- class in step with it, so the two must start out equal.
            WriteLiteral("                                                <div data-id=\"");
            EndContext();
            BeginContext(6530, 19, false);
#line 136 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                        Write(detailBundleItem.DetailItemID);

#line default
#line hidden
            EndContext();
            BeginContext(6550, 13, true);
            WriteLiteral("\" data-size=\"");
            EndContext();
            BeginContext(6565, 11, false);
#line 136 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                          Write(detailBundleItem.Size);

#line default
#line hidden
            EndContext();
            BeginContext(6577, 1, true);
            WriteLiteral("\"");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 6578, "\"", 6643, 5);
            WriteAttributeValue("", 6586, "col-", 6586, 4, true);
#line 136 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
            WriteAttributeValue("", 6590, detailBundleItem.Size, 6590, 14, false);

#line default
#line hidden
            WriteAttributeValue(" ", 6604, "p-1", 6605, 4, true);
            WriteAttributeValue(" ", 6608, "ui-state-default", 6609, 17, true);
            WriteAttributeValue(" ", 6625, "dynamicDetailItem", 6626, 18, true);
            EndWriteAttribute();
            BeginContext(6644, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(6647, 81, false);
#line 136 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                                                                                                                 // Item label: the key is the item's DetailKind name,
                                                                                                                                                                                 // an underscore and its Name, so an item of kind K
                                                                                                                                                                                 // named N looks up K_N in this view's resources.
                                                                                                                                                                                 Write(Localizer[detailBundleItem.DetailItem.DetailKind.ToString() + "_" + detailBundleItem.DetailItem.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(6729, 8, true);
            WriteLiteral("</div>\r\n");
            EndContext();
#line 137 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                            }

#line default
#line hidden
            BeginContext(6784, 261, true);
            WriteLiteral("                                        </div>\r\n                                    </div>\r\n                                    <div class=\"col-1 forRemoveButton text-center\">\r\n                                    </div>\r\n                                </div>\r\n");
            EndContext();
#line 143 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                            }
                            else
                            {

#line default
#line hidden
            // Header-mode bundle row: the same items and classes, but 12 columns wide and without
            // the forRemoveButton cell, so the script never attaches a remove button to it.
            BeginContext(7141, 269, true);
            WriteLiteral("                                <div class=\"row forRemove\">\r\n                                    <div class=\"col-12\">\r\n                                        <div class=\"row connectedSortable detailDetailBundle blue-grey lighten-5 m-1 p-2\" style=\"min-height: 50px;\">\r\n");
            EndContext();
#line 147 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                             foreach (DetailBundle_DetailItem detailBundleItem in detailBundleItemList)
                                            {

#line default
#line hidden
            BeginContext(7537, 62, true);
            WriteLiteral("                                                <div data-id=\"");
            EndContext();
            BeginContext(7601, 19, false);
#line 149 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                        Write(detailBundleItem.DetailItemID);

#line default
#line hidden
            EndContext();
            BeginContext(7621, 13, true);
            WriteLiteral("\" data-size=\"");
            EndContext();
            BeginContext(7636, 11, false);
#line 149 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                          Write(detailBundleItem.Size);

#line default
#line hidden
            EndContext();
            BeginContext(7648, 1, true);
            WriteLiteral("\"");
            EndContext();
            BeginWriteAttribute("class", " class=\"", 7649, "\"", 7714, 5);
            WriteAttributeValue("", 7657, "col-", 7657, 4, true);
#line 149 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
            WriteAttributeValue("", 7661, detailBundleItem.Size, 7661, 14, false);

#line default
#line hidden
            WriteAttributeValue(" ", 7675, "p-1", 7676, 4, true);
            WriteAttributeValue(" ", 7679, "ui-state-default", 7680, 17, true);
            WriteAttributeValue(" ", 7696, "dynamicDetailItem", 7697, 18, true);
            EndWriteAttribute();
            BeginContext(7715, 1, true);
            WriteLiteral(">");
            EndContext();
            BeginContext(7718, 81, false);
#line 149 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                                                                                                                 Write(Localizer[detailBundleItem.DetailItem.DetailKind.ToString() + "_" + detailBundleItem.DetailItem.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(7800, 8, true);
            WriteLiteral("</div>\r\n");
            EndContext();
#line 150 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                            }

#line default
#line hidden
            BeginContext(7855, 132, true);
            WriteLiteral("                                        </div>\r\n                                    </div>\r\n                                </div>\r\n");
            EndContext();
#line 153 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                            }
                        }
                    }
                    else if (!Model.IsHeader)
                    {

#line default
#line hidden
            // Empty starting row for non-header mode. Its markup is the same as the row the
            // add-row button appends, including the forRemoveButton cell that receives a remove
            // button.
            BeginContext(8191, 498, true);
            WriteLiteral(@"                            <div class=""row forRemove"">
                                <div class=""col-11"">
                                    <div class=""row connectedSortable detailDetailBundle blue-grey lighten-5 m-1 p-2"" style=""min-height: 50px;"">
                                    </div>
                                </div>
                                <div class=""col-1 forRemoveButton text-center"">
                                </div>
                            </div>
");
            EndContext();
#line 163 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    }
                    else
                    {

#line default
#line hidden
            // Empty starting row for header mode, with no remove cell.
            BeginContext(8773, 377, true);
            WriteLiteral(@"                            <div class=""row forRemove"">
                                <div class=""col-12"">
                                    <div class=""row connectedSortable detailDetailBundle blue-grey lighten-5 m-1 p-2"" style=""min-height: 50px;"">
                                    </div>
                                </div>
                            </div>
");
            EndContext();
#line 172 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                    }

#line default
#line hidden
            BeginContext(9200, 72, true);
            WriteLiteral("                </div>\r\n\r\n                <hr />\r\n\r\n                <div");
            EndContext();
            // The unplaced pool gets isNotHeader only outside header mode; in header mode its
            // class value is an empty string instead, so its items are not made resizable either.
            BeginWriteAttribute("class", " class=\"", 9272, "\"", 9329, 2);
            WriteAttributeValue("", 9280, "col-sm-12", 9280, 9, true);
            WriteAttributeValue(" ", 9289, Model.IsHeader ? "" : "isNotHeader", 9290, 39, false);
            EndWriteAttribute();
            BeginContext(9330, 166, true);
            WriteLiteral(">\r\n                    <div class=\"row\">\r\n                        <div class=\"col-12\">\r\n                            <div class=\"h5\">\r\n                                ");
            EndContext();
            BeginContext(9498, 23, false);
#line 179 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(Localizer["UnSelected"]);

#line default
#line hidden
            EndContext();
            BeginContext(9522, 230, true);
            WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                    <div class=\"row connectedSortable blue-grey lighten-5 m-1 p-2\" style=\"min-height: 50px;\" id=\"unSelectedItems\">\r\n");
            EndContext();
#line 184 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                         // Every unplaced item starts at one column, with data-size 1 and class
                         // col-1. Dragging it into a bundle keeps that size until it is resized.
                         // The pool's id, unSelectedItems, is where a remove click puts a deleted
                         // row's items back.
                         foreach (DetailItem detailItem in Model.UnsignedList)
                        {

#line default
#line hidden
            BeginContext(9848, 42, true);
            WriteLiteral("                            <div data-id=\"");
            EndContext();
            BeginContext(9892, 9, false);
#line 186 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                    // Pool items use the item's own ID as data-id, while placed
                                    // items use DetailItemID; the save script posts whichever
                                    // data-id an item carries as its ID field.
                                    Write(detailItem.ID);

#line default
#line hidden
            EndContext();
            BeginContext(9902, 103, true);
            WriteLiteral("\" data-size=\"1\" class=\"col-1 p-1 ui-state-default dynamicDetailItem\">\r\n                                ");
            EndContext();
            BeginContext(10007, 59, false);
#line 187 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                           Write(Localizer[detailItem.DetailKind.ToString() + "_" + detailItem.Name]);

#line default
#line hidden
            EndContext();
            BeginContext(10067, 38, true);
            WriteLiteral("\r\n                            </div>\r\n");
            EndContext();
#line 189 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                        }

#line default
#line hidden
            BeginContext(10132, 332, true);
            WriteLiteral(@"                    </div>
                </div>

                <hr />
            </div>
        </div>

        <div class=""col-lg-2"">
        </div>
    </div>

    <div class=""row"">
        <div class=""col-lg-3"">
        </div>

        <div class=""col-lg-6"">
            <div class=""form-group float-left"">
");
            EndContext();
#line 202 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                 // Back link. While no type is selected (IsSelectedType is false) it returns to
                 // SelectKind with the entity and enum choices as route values. Otherwise it
                 // returns to SelectTypeStereotype, which also receives DetailSet, DetailType and
                 // DetailStereotype. Url.Action places values that are not route parameters in the
                 // query string.
                 if (!Model.IsSelectedType)
                {

#line default
#line hidden
            BeginContext(10536, 54, true);
            WriteLiteral("                    <a class=\"btn btn-white text-dark\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 10590, "\"", 10840, 1);
#line 204 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
WriteAttributeValue("", 10597, Url.Action("SelectKind", new { Enum_For = Model.Enum_For, EntityId = Model.EntityId, Enum_Type = Model.Enum_Type, Enum_Artefact = Model.Enum_Artefact, Enum_Tab = Model.Enum_Tab, Enum_Other = Model.Enum_Other }), 10597, 243, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(10841, 61, true);
            WriteLiteral(">\r\n                        <i class=\"fad fa-arrow-left\"></i> ");
            EndContext();
            BeginContext(10904, 23, false);
#line 205 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                     Write(SharedLocalizer["Back"]);

#line default
#line hidden
            EndContext();
            BeginContext(10928, 28, true);
            WriteLiteral("\r\n                    </a>\r\n");
            EndContext();
#line 207 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                }
                else
                {

#line default
#line hidden
            BeginContext(11016, 54, true);
            WriteLiteral("                    <a class=\"btn btn-white text-dark\"");
            EndContext();
            BeginWriteAttribute("href", " href=\"", 11070, "\"", 11433, 1);
#line 209 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
WriteAttributeValue("", 11077, Url.Action("SelectTypeStereotype", new { Enum_For = Model.Enum_For, EntityId = Model.EntityId, Enum_Type = Model.Enum_Type, Enum_Artefact = Model.Enum_Artefact, Enum_Tab = Model.Enum_Tab, Enum_Other = Model.Enum_Other, DetailSet = Model.DetailSet, DetailType = Model.DetailType, DetailStereotype = Model.DetailStereotype }), 11077, 356, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(11434, 61, true);
            WriteLiteral(">\r\n                        <i class=\"fad fa-arrow-left\"></i> ");
            EndContext();
            BeginContext(11497, 23, false);
#line 210 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                     Write(SharedLocalizer["Back"]);

#line default
#line hidden
            EndContext();
            BeginContext(11521, 28, true);
            WriteLiteral("\r\n                    </a>\r\n");
            EndContext();
#line 212 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                }

#line default
#line hidden
            BeginContext(11568, 196, true);
            // Save is a plain button outside any form. The script handles its click by building
            // hidden inputs on the hidden save form and then submitting that form.
            WriteLiteral("            </div>\r\n\r\n            <div class=\"form-group float-right\">\r\n                <button class=\"btn btn-success\" id=\"SaveDynamicDetailBtn\">\r\n                    <i class=\"fad fa-save\"></i> ");
            EndContext();
            BeginContext(11766, 23, false);
#line 217 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                            Write(SharedLocalizer["Save"]);

#line default
#line hidden
            EndContext();
            BeginContext(11790, 51, true);
            WriteLiteral("\r\n                </button>\r\n            </div>\r\n\r\n");
            EndContext();
#line 221 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
             // Delete is offered only when SignedList has entries; its click handler submits the
             // hidden delete form.
             if (Model.SignedList.Count > 0)
            {

#line default
#line hidden
            BeginContext(11902, 192, true);
            WriteLiteral("                <div class=\"form-group float-right\">\r\n                    <button class=\"btn btn-danger\" id=\"DeleteDynamicDetailBtn\">\r\n                        <i class=\"fad fa-trash-alt\"></i> ");
            EndContext();
            BeginContext(12096, 25, false);
#line 224 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                     Write(SharedLocalizer["Delete"]);

#line default
#line hidden
            EndContext();
            BeginContext(12122, 57, true);
            WriteLiteral("\r\n                    </button>\r\n                </div>\r\n");
            EndContext();
#line 226 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
            }

#line default
#line hidden
            BeginContext(12194, 62, true);
            WriteLiteral("        </div>\r\n\r\n        <div class=\"col-lg-3\">\r\n            ");
            EndContext();
            BeginContext(12256, 1171, false);
            // Hidden save form. Begin pushes a context for a form element with both start and end
            // tags, and the callback writes its child content, which is the hidden fields below.
            // The string argument is an opaque unique id for this element instance.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "57f2c8ccf274dc430778410647ec947d931fdca642693", async() => {
                BeginContext(12398, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12418, 51, false);
#line 232 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           // These hidden fields carry the page's whole context, so the save action receives the
           // same entity, type selection and mode the page was built from. Html.Hidden uses a
           // value already present in ModelState under the same name in preference to the model
           // value given here.
           Write(Html.Hidden("Enum_For", Model.Enum_For));

#line default
#line hidden
                EndContext();
                BeginContext(12470, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12490, 51, false);
#line 233 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("EntityId", Model.EntityId));

#line default
#line hidden
                EndContext();
                BeginContext(12542, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12562, 59, false);
#line 234 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailPageId", Model.DetailPageId));

#line default
#line hidden
                EndContext();
                BeginContext(12622, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(12644, 53, false);
#line 236 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Type", Model.Enum_Type));

#line default
#line hidden
                EndContext();
                BeginContext(12698, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12718, 61, false);
#line 237 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Artefact", Model.Enum_Artefact));

#line default
#line hidden
                EndContext();
                BeginContext(12780, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12800, 51, false);
#line 238 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Tab", Model.Enum_Tab));

#line default
#line hidden
                EndContext();
                BeginContext(12852, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(12872, 55, false);
#line 239 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Other", Model.Enum_Other));

#line default
#line hidden
                EndContext();
                BeginContext(12928, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(12950, 53, false);
#line 241 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailSet", Model.DetailSet));

#line default
#line hidden
                EndContext();
                BeginContext(13004, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13024, 51, false);
#line 242 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("IsHeader", Model.IsHeader));

#line default
#line hidden
                EndContext();
                BeginContext(13076, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13096, 59, false);
#line 243 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("OriginalKind", Model.OriginalKind));

#line default
#line hidden
                EndContext();
                BeginContext(13156, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(13178, 63, false);
#line 245 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("IsSelectedType", Model.IsSelectedType));

#line default
#line hidden
                EndContext();
                BeginContext(13242, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13262, 55, false);
#line 246 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailType", Model.DetailType));

#line default
#line hidden
                EndContext();
                BeginContext(13318, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13338, 67, false);
#line 247 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailStereotype", Model.DetailStereotype));

#line default
#line hidden
                EndContext();
                BeginContext(13406, 14, true);
                WriteLiteral("\r\n            ");
                EndContext();
            }
            );
            // The form tag helper and the end-of-form tag helper are created for this element and
            // added to its context. RenderAtEndOfFormTagHelper writes any content queued for the
            // end of the form when the form closes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The static class display-none keeps this form out of sight, so it only ever acts as
            // a carrier for posted values.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Method is copied from the static post attribute, and that same attribute is then
            // added to the context so it also appears on the output element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // Opens the action attribute with one value in double quotes; the value is added next
            // and the attribute is closed on the context.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The action URL comes from Url.Action for SaveDynamicDetail on the current
            // controller. The id SaveDynamicDetailForm, added right after, is what the script
            // appends item inputs to and then submits.
            AddHtmlAttributeValue("", 12305, Url.Action("SaveDynamicDetail"), 12305, 64, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
            // RunAsync runs the added tag helpers in order against the context.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no tag helper replaced the content, SetOutputContentAsync runs the callback above
            // to produce the hidden fields. Only after that is the whole form written and the
            // scope ended, which restores the outer context.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(13427, 16, true);
            WriteLiteral("\r\n\r\n            ");
            EndContext();
            BeginContext(13443, 1175, false);
            // Hidden delete form. It carries the same hidden fields as the save form, so the
            // delete action receives the same context, but the script never appends item inputs to
            // it.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "57f2c8ccf274dc430778410647ec947d931fdca650343", async() => {
                BeginContext(13589, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13609, 51, false);
#line 255 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_For", Model.Enum_For));

#line default
#line hidden
                EndContext();
                BeginContext(13661, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13681, 51, false);
#line 256 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("EntityId", Model.EntityId));

#line default
#line hidden
                EndContext();
                BeginContext(13733, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13753, 59, false);
#line 257 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailPageId", Model.DetailPageId));

#line default
#line hidden
                EndContext();
                BeginContext(13813, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(13835, 53, false);
#line 259 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Type", Model.Enum_Type));

#line default
#line hidden
                EndContext();
                BeginContext(13889, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13909, 61, false);
#line 260 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Artefact", Model.Enum_Artefact));

#line default
#line hidden
                EndContext();
                BeginContext(13971, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(13991, 51, false);
#line 261 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Tab", Model.Enum_Tab));

#line default
#line hidden
                EndContext();
                BeginContext(14043, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(14063, 55, false);
#line 262 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("Enum_Other", Model.Enum_Other));

#line default
#line hidden
                EndContext();
                BeginContext(14119, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(14141, 53, false);
#line 264 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailSet", Model.DetailSet));

#line default
#line hidden
                EndContext();
                BeginContext(14195, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(14215, 51, false);
#line 265 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("IsHeader", Model.IsHeader));

#line default
#line hidden
                EndContext();
                BeginContext(14267, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(14287, 59, false);
#line 266 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("OriginalKind", Model.OriginalKind));

#line default
#line hidden
                EndContext();
                BeginContext(14347, 20, true);
                WriteLiteral("\r\n\r\n                ");
                EndContext();
                BeginContext(14369, 63, false);
#line 268 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("IsSelectedType", Model.IsSelectedType));

#line default
#line hidden
                EndContext();
                BeginContext(14433, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(14453, 55, false);
#line 269 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailType", Model.DetailType));

#line default
#line hidden
                EndContext();
                BeginContext(14509, 18, true);
                WriteLiteral("\r\n                ");
                EndContext();
                BeginContext(14529, 67, false);
#line 270 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
           Write(Html.Hidden("DetailStereotype", Model.DetailStereotype));

#line default
#line hidden
                EndContext();
                BeginContext(14597, 14, true);
                WriteLiteral("\r\n            ");
                EndContext();
            }
            );
            // Same tag helper setup as the save form: hidden class, post method, then its own
            // action and id.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Posts to DeleteDynamicDetail; the id DeleteDynamicDetailForm added below is what the
            // delete button's click handler submits.
            AddHtmlAttributeValue("", 13492, Url.Action("DeleteDynamicDetail"), 13492, 66, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_3);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(14618, 2311, true);
            // Client script, run once the document is ready. resizableSizeConstant holds the pixel
            // width of one grid column, measured when a resize starts. dynamicDetailSortable makes
            // every connectedSortable container a jQuery UI sortable linked to all the others, so
            // items can move between bundles and the pool. addRowRemoveMark first deletes every
            // remove button, then adds one to each forRemoveButton cell under isNotHeader and
            // binds clicks afresh, so repeated calls never double buttons or handlers. A remove
            // click moves the row's items back into the pool before deleting the row, so no item
            // is lost.
            WriteLiteral(@"
        </div>
    </div>
</div>

<script>
    $(document).ready(function () {
        var resizableSizeConstant = 0;

        function dynamicDetailSortable() {
            $("".connectedSortable"").sortable({ connectWith: "".connectedSortable"" }).disableSelection();
        }

        function addRowRemoveMark() {
            $("".removeRow"").remove();
            $(""#Calvovia .isNotHeader .forRemoveButton"").append(""<span class=\""btn btn-danger p-1 btn-sm removeRow\""><i class=\""fas fa-minus\""></i></span>"");

            $("".removeRow"").unbind().on(""click"", function () {
                $(""#unSelectedItems"").append($(this).closest("".forRemove"").find("".dynamicDetailItem""));

                $(this).closest("".forRemove"").remove();
            });
        }

        $(""#Calvovia .isNotHeader .dynamicDetailItem"").resizable({
            handles: 'e',
            start: function (event, ui) {
                var actualSize = parseInt($(ui.element).attr(""data-size""));

             ");
            // Resizing snaps to whole grid columns. At start the constant is the item's pixel
            // width divided by its data-size, so 300px at size 3 gives 100px per column. While the
            // east edge is dragged, size grows by one past constant × (size + 0.5), 350px here,
            // and shrinks by one below constant × (size − 0.5), 250px, always staying within 1 to
            // 12. Each resize event takes at most one step and the next event compares against the
            // new size. On a change the old col- class is swapped for the new one, keeping layout
            // and data-size equal.
            WriteLiteral(@"   resizableSizeConstant = ui.originalSize.width / actualSize;
            },
            resize: function (event, ui) {
                var actualSize = parseInt($(ui.element).attr(""data-size""));
                var change = false;

                if (ui.size.width > resizableSizeConstant * (actualSize + 0.5) && actualSize < 12) {
                    $(ui.element).attr(""data-size"", actualSize + 1);
                    change = true;
                } else if (ui.size.width < resizableSizeConstant * (actualSize - 0.5) && actualSize > 1) {
                    $(ui.element).attr(""data-size"", actualSize - 1);
                    change = true;
                }

                if (change) {
                    $(ui.element).removeClass(""col-"" + (actualSize));
                    $(ui.element).addClass(""col-"" + (parseInt($(ui.element).attr(""data-size""))));
                }
            }
        });

        dynamicDetailSortable();
        addRowRemoveMark();

        $(""button#SaveDyna");
            // Save click: for every detailDetailBundle in page order (key) and every item inside
            // it (keyI), two hidden inputs are appended to the save form, named
            // DetailBundleItems[key][keyI][ID] from data-id and the same with [Size] from
            // data-size. The form is then submitted. key counts every bundle, empty ones included,
            // so with an empty first row and one item in the second, the first names use [1][0].
            // Items left in the unplaced pool are not posted.
            WriteLiteral("micDetailBtn\").on(\"click\", function () {\r\n            $(\".detailDetailBundle\").each(function (key) {\r\n                $(this).find(\".dynamicDetailItem\").each(function (keyI) {\r\n                    $(\"#SaveDynamicDetailForm\").append(\"<input type=\\\"hidden\\\" name=\\\"");
            EndContext();
            BeginContext(16931, 41, false);
#line 321 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                                              // Name prefix shared by every posted item input; the
                                                                                                              // second input below uses the same prefix.
                                                                                                              Write("DetailBundleItems");

#line default
#line hidden
            EndContext();
            BeginContext(16973, 169, true);
            WriteLiteral("[\" + key + \"][\" + keyI + \"][ID]\\\" value=\\\"\" + $(this).attr(\"data-id\") + \"\\\" />\");\r\n                    $(\"#SaveDynamicDetailForm\").append(\"<input type=\\\"hidden\\\" name=\\\"");
            EndContext();
            BeginContext(17144, 41, false);
#line 322 "/Views/DynamicDetail/SetDynamicDetail.cshtml"
                                                                                                              Write("DetailBundleItems");

#line default
#line hidden
            EndContext();
            BeginContext(17186, 775, true);
            // The delete click only submits the delete form. The add-row click appends a new empty
            // non-header row to containerForNewRow, using the same markup the server writes, then
            // reruns dynamicDetailSortable and addRowRemoveMark so the new row accepts drops and
            // gets its remove button.
            WriteLiteral(@"["" + key + ""]["" + keyI + ""][Size]\"" value=\"""" + $(this).attr(""data-size"") + ""\"" />"");
                });
            });

            $(""#SaveDynamicDetailForm"").submit();
        });

        $(""button#DeleteDynamicDetailBtn"").on(""click"", function () {
            $(""#DeleteDynamicDetailForm"").submit();
        });

        $(""span#addRow"").on(""click"", function () {
            $(""#containerForNewRow"").append(""<div class=\""row forRemove\""><div class=\""col-11\""><div class=\""row connectedSortable detailDetailBundle blue-grey lighten-5 m-1 p-2\"" style=\""min-height: 50px;\""></div></div><div class=\""col-1 forRemoveButton text-center\""></div></div>"");

            dynamicDetailSortable();

            addRowRemoveMark();
        });
    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the view activator from dependency injection
        /// before ExecuteAsync runs. In this page the localizers that are read are
        /// DynamicDetailLocalizer, SharedLocalizer and Localizer.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// Supplies the captions of the Back, Save and Delete buttons.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; }
        /// <summary>
        /// Resolves the title, the type and sub-type captions, and the ForAll, DetailType and
        /// DetailStereotype labels. A key with no resource yields the key itself as its text, so an
        /// unmapped enum name shows up as that name.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; }
        /// <summary>
        /// Looks keys up in the resources that belong to this view; it supplies the Selected and
        /// UnSelected captions and every item label.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Builds both back links and both form actions relative to the current route.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Renders the messages partial and every hidden field in the two forms.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.DynamicDetail.DynamicDetailMV> Html { get; private set; }
        /// <summary>
        /// One runner per page instance, used for both forms.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Static attributes shared by every render: the hidden class and the post method are used
        /// by both forms, and each of the two ids by one form.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("display-none"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_2 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("SaveDynamicDetailForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_3 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("DeleteDynamicDetailForm"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
