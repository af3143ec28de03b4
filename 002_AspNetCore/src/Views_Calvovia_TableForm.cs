/*
 * Renders, for one table named by Model.TableName, two hidden forms and a jQuery script that
 * drives paging, sorting, searching and column visibility for that table. The first form posts to
 * Model.Url with Model.Method and carries one hidden field per entry of Model.Inputs. The second
 * form holds seven empty hidden fields and acts only as a parking area. Each script handler moves
 * the fields it needs out of the parking form into the first form, fills them from the clicked or
 * typed element, and submits that form, so only the fields for that action are posted. Column
 * visibility choices are kept per table name in localStorage and reapplied on load.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Calvovia.AspNetCore.Enumeration;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Calvovia.AspNetCore.Identity;
    #line 1 "/Views/_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Authorization;

    #line default
    #line hidden
    #line 1 "/Views/Calvovia/TableForm.cshtml"
    using Calvovia.AspNetCore.Model;

    #line default
    #line hidden
    /// <summary>
    /// The two SHA1 checksums tie this page class to the exact text of the TableForm view and the
    /// shared imports file, so Razor can tell when either source file has changed. The page is
    /// typed on CshtmlForm, so Model here is a CshtmlForm and the Html helper below is typed on it
    /// too.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0d663306beb73f0b008514123a9a5029dce37820", @"/Views/Calvovia/TableForm.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8eeabd5a1cbf174ced515ed2047646843faf0387", @"/Views/_ViewImports.cshtml")]
    public class Views_Calvovia_TableForm : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.Model.CshtmlForm>
    {
        /// <summary>
        /// Both forms get this static class="display-none" attribute through AddHtmlAttribute, so
        /// neither form is shown and the user never fills them directly; only the script reads and
        /// writes their fields. Because the field is static and readonly, a single instance serves
        /// every render of the page.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("class", new global::Microsoft.AspNetCore.Html.HtmlString("display-none"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// Holds the text captured between BeginWriteTagHelperAttribute and
        /// EndWriteTagHelperAttribute. Here it carries Model.Method from that capture into
        /// FormTagHelper.Method and into the element's method attribute.
        /// </summary>
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Context of the tag helper element currently being rendered. Begin on the scope manager
        /// sets it and End replaces it with the enclosing context, if any, so it is only meaningful
        /// between those two calls.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the tag helpers that were added to a context against that element. A single runner
        /// instance serves both forms in turn.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the lazily built scope manager below. It stays null until the first
        /// read of the property.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// A field initializer can't refer to the instance methods StartTagHelperWritingScope and
        /// EndTagHelperWritingScope, so the manager is built on first read inside this property
        /// instead. Every later read returns the same manager, which keeps one stack of open tag
        /// helper scopes for the whole render.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // True only on the first Begin call in ExecuteAsync; every call after that reuses
                // the manager created here.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Reassigned for each form. The second CreateTagHelper call replaces the first instance
        /// only after the first form has been written, so at any moment the field refers to the
        /// form being built.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Writes any content queued for the end of the form just before its closing tag. It is
        /// added to both forms next to the FormTagHelper.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in source order: the main form, then the parking form, then the script.
        /// Each BeginContext/EndContext pair brackets one write so that diagnostics can map output
        /// back to the view; the pairs don't change the output. Model must be set and Model.Inputs
        /// must not be null, because the loop enumerates it. TableName, Url and Method flow into
        /// attributes and script text.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Text outside code blocks goes out through WriteLiteral, which writes it without HTML
            // encoding.
            BeginContext(19, 2, true);
            WriteLiteral("\r\n");
            EndContext();
            BeginContext(21, 219, false);
            // Opens the main form's scope. The lambda is the form's body. It does not run here but
            // later, when SetOutputContentAsync asks for the content, so the hidden inputs land
            // inside the form's output rather than straight on the page. The string argument
            // identifies this tag helper occurrence.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0d663306beb73f0b008514123a9a5029dce378206906", async() => {
                BeginContext(130, 2, true);
                WriteLiteral("\r\n");
                EndContext();
#line 2 "/Views/Calvovia/TableForm.cshtml"
                 // Adds one hidden field per Inputs entry, named by the entry's key and carrying
                 // its value. These fields are posted with every submit of this form, whichever
                 // handler triggers the submit. When Inputs is empty the form has no fixed fields,
                 // and a submit sends only whatever fields the handler moved in.
                 foreach (var input in Model.Inputs)
                {

#line default
#line hidden
                    BeginContext(190, 33, false);
#line 4 "/Views/Calvovia/TableForm.cshtml"
               // Write emits the helper's IHtmlContent as is, so the field markup is not encoded a
               // second time; the helper itself encodes the value inside the attribute.
               Write(Html.Hidden(input.Key, input.Value));

#line default
#line hidden
                    EndContext();
#line 4 "/Views/Calvovia/TableForm.cshtml"
                                                        
                }

#line default
#line hidden
            }
            );
            // The helpers are created after the body delegate is registered but before attributes
            // are added. The runner processes only the helpers added to the context, so both Add
            // calls must come before RunAsync.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The id is built from two parts, the literal prefix and Model.TableName. For example,
            // TableName Orders gives id="CshtmlForm_Orders". Every script handler finds this form
            // by that id to move fields in and submit it, so the prefix here and in the script
            // must stay identical.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "id", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Parts marked true, like this prefix, are written as is; TableName on the next part
            // is marked false and is HTML-encoded.
            AddHtmlAttributeValue("", 31, "CshtmlForm_", 31, 11, true);
#line 1 "/Views/Calvovia/TableForm.cshtml"
AddHtmlAttributeValue("", 42, Model.TableName, 42, 18, false);

#line default
#line hidden
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // The action is a single part taken from Model.Url, and it is where every scripted
            // submit posts.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
#line 1 "/Views/Calvovia/TableForm.cshtml"
AddHtmlAttributeValue("", 70, Model.Url, 70, 12, false);

#line default
#line hidden
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Model.Method is captured as text through a writing scope rather than added as a
            // plain attribute, because method is a bound property of FormTagHelper. WriteLiteral
            // puts it into the capture without encoding.
            BeginWriteTagHelperAttribute();
#line 1 "/Views/Calvovia/TableForm.cshtml"
WriteLiteral(Model.Method);

#line default
#line hidden
            __tagHelperStringValueBuffer = EndWriteTagHelperAttribute();
            // The captured string is set on the helper's Method property and is also recorded as
            // the element's method attribute, so both the helper and the rendered tag see the same
            // value.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = __tagHelperStringValueBuffer;
            __tagHelperExecutionContext.AddTagHelperAttribute("method", __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // Adds the hidden class. The parking form below gets the same attribute instance.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Runs both helpers against the form element. If none of them replaced the content,
            // SetOutputContentAsync runs the body delegate at this point, which is when the Inputs
            // loop actually executes. Skipping that call would leave the form without its hidden
            // fields.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form element, with its attributes and body, to the page output.
            // End then pops this scope so the next Begin starts from a clean context.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(240, 4, true);
            WriteLiteral("\r\n\r\n");
            EndContext();
            BeginContext(244, 574, false);
            // Opens the parking form. Nothing in the script submits this form; handlers only take
            // fields out of it, so any field still left here at submit time is simply not posted.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "0d663306beb73f0b008514123a9a5029dce3782010506", async() => {
                BeginContext(311, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(319, 65, false);
#line 10 "/Views/Calvovia/TableForm.cshtml"
// Html.Hidden is given a null value, so the helper may take a value of the same name from model
// state or view data; otherwise the value is empty. The name also becomes the element id, and the
// script looks the field up as #Paging_pageNumber inside this form.
Write(Html.Hidden("Paging_pageNumber", null));

#line default
#line hidden
                EndContext();
                BeginContext(385, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(393, 63, false);
#line 11 "/Views/Calvovia/TableForm.cshtml"
// Page size field, filled by the change handler of the page-size select.
Write(Html.Hidden("Paging_pageSize", null));

#line default
#line hidden
                EndContext();
                BeginContext(457, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(465, 60, false);
#line 12 "/Views/Calvovia/TableForm.cshtml"
// Sorting_name and Sorting_type are always moved and filled together, by the sort link handler.
Write(Html.Hidden("Sorting_name", null));

#line default
#line hidden
                EndContext();
                BeginContext(526, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(534, 60, false);
#line 13 "/Views/Calvovia/TableForm.cshtml"
// Second sorting field; the sort handler fills it from the link's data-value.
Write(Html.Hidden("Sorting_type", null));

#line default
#line hidden
                EndContext();
                BeginContext(595, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(603, 62, false);
#line 14 "/Views/Calvovia/TableForm.cshtml"
// Searching_name is moved on its own by the cancel handler, and together with the other two search
// fields by the search button and key handlers.
Write(Html.Hidden("Searching_name", null));

#line default
#line hidden
                EndContext();
                BeginContext(666, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(674, 62, false);
#line 15 "/Views/Calvovia/TableForm.cshtml"
// Filled from the search container's data-type whenever a search is submitted.
Write(Html.Hidden("Searching_type", null));

#line default
#line hidden
                EndContext();
                BeginContext(737, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(745, 63, false);
#line 16 "/Views/Calvovia/TableForm.cshtml"
// Filled from the search box input, or from its checked state when that input is a checkbox.
Write(Html.Hidden("Searching_value", null));

#line default
#line hidden
                EndContext();
                BeginContext(809, 2, true);
                WriteLiteral("\r\n");
                EndContext();
            }
            );
            // The second form uses fresh helper instances. No action or method is set on it, and
            // the script never submits it.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "id", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            // The id is the prefix CshtmlForm_Copy_ plus TableName, for example
            // CshtmlForm_Copy_Orders. Every detach in the script looks up fields under this id.
            AddHtmlAttributeValue("", 254, "CshtmlForm_Copy_", 254, 16, true);
#line 9 "/Views/Calvovia/TableForm.cshtml"
AddHtmlAttributeValue("", 270, Model.TableName, 270, 18, false);

#line default
#line hidden
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Same run, content, write and End sequence as the first form; here the body written
            // is the seven hidden fields.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(818, 93, true);
            // From here the page writes the script. Every selector is scoped under the element
            // with id Calvovia. Write HTML-encodes TableName, so it is spliced correctly into
            // selectors and JS strings only when it encodes to itself, such as letters, digits and
            // underscores. A name with spaces or dots would also break the #id selectors.
            WriteLiteral("\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#Calvovia .table_pageNumber_");
            EndContext();
            BeginContext(913, 15, false);
#line 21 "/Views/Calvovia/TableForm.cshtml"
                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(929, 81, true);
            // Page link handler. For TableName Orders, a click on an anchor inside
            // .table_pageNumber_Orders takes the Paging_pageNumber field out of the parking form
            // and appends it to CshtmlForm_Orders. It then sets the field to the link's trimmed
            // text, so " 3 " becomes 3, and submits. On a later click in the same page load the
            // field is already in the main form: the detach finds nothing, and the value is still
            // set.
            WriteLiteral(" a\").on(\"click\", function () {\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(1012, 15, false);
#line 22 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1028, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(1032, 46, false);
#line 22 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Paging_pageNumber");

#line default
#line hidden
            EndContext();
            BeginContext(1079, 51, true);
            // detach followed by appendTo moves the same element rather than copying it, so its id
            // stays unique and the main form posts exactly one field of that name.
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1132, 15, false);
#line 22 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                        Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1148, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1201, 15, false);
#line 24 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1217, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(1221, 46, false);
#line 24 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Paging_pageNumber");

#line default
#line hidden
            EndContext();
            BeginContext(1268, 78, true);
            // The value is set only after the move and is looked up by the main form's id. Every
            // handler keeps the same order: move, then fill, then submit.
            WriteLiteral("\").val($(this).text().trim());\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1348, 15, false);
#line 26 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1364, 75, true);
            // Page size handler. When the select whose class ends in the table name changes,
            // Paging_pageSize moves into the main form, takes the select's value (for example 50)
            // and the form posts. Paging_pageNumber is not moved here, so it is sent only if an
            // earlier page click in this page load has already moved it.
            WriteLiteral("\").submit();\r\n        });\r\n\r\n        $(\"#Calvovia select.table_pageSize_");
            EndContext();
            BeginContext(1441, 15, false);
#line 29 "/Views/Calvovia/TableForm.cshtml"
                                               Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1457, 80, true);
            WriteLiteral("\").on(\"change\", function () {\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(1539, 15, false);
#line 30 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1555, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(1559, 44, false);
#line 30 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Paging_pageSize");

#line default
#line hidden
            EndContext();
            BeginContext(1604, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1657, 15, false);
#line 30 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                        Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1673, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1726, 15, false);
#line 32 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1742, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(1746, 44, false);
#line 32 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Paging_pageSize");

#line default
#line hidden
            EndContext();
            BeginContext(1791, 70, true);
            WriteLiteral("\").val($(this).val());\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(1863, 15, false);
#line 34 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1879, 72, true);
            // Sort handler. A click on an anchor inside span.table_sorting_X moves both sorting
            // fields into the main form. closest("a") matches the anchor itself or its nearest
            // anchor ancestor. Its data-name fills Sorting_name and its data-value fills
            // Sorting_type, so data-name="Title" data-value="desc" posts those two strings.
            WriteLiteral("\").submit();\r\n        });\r\n\r\n        $(\"#Calvovia span.table_sorting_");
            EndContext();
            BeginContext(1953, 15, false);
#line 37 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(1969, 81, true);
            WriteLiteral(" a\").on(\"click\", function () {\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(2052, 15, false);
#line 38 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2068, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(2072, 41, false);
#line 38 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Sorting_name");

#line default
#line hidden
            EndContext();
            BeginContext(2114, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(2167, 15, false);
#line 38 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2183, 54, true);
            WriteLiteral("\");\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(2239, 15, false);
#line 39 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2255, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(2259, 41, false);
#line 39 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Sorting_type");

#line default
#line hidden
            EndContext();
            BeginContext(2301, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(2354, 15, false);
#line 39 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2370, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(2423, 15, false);
#line 41 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2439, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(2443, 41, false);
#line 41 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Sorting_name");

#line default
#line hidden
            EndContext();
            BeginContext(2485, 93, true);
            WriteLiteral("\").val($(this).closest(\"a\").attr(\"data-name\"));\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(2580, 15, false);
#line 42 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2596, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(2600, 41, false);
#line 42 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Sorting_type");

#line default
#line hidden
            EndContext();
            BeginContext(2642, 96, true);
            WriteLiteral("\").val($(this).closest(\"a\").attr(\"data-value\"));\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(2740, 15, false);
#line 44 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2756, 73, true);
            // Search type picker. Clicking an option link copies the link's data-type onto the
            // enclosing search container and shows the option as the text of the dropdown button.
            // Nothing is submitted here; the container's data-type is read later by the search
            // button and key handlers.
            WriteLiteral("\").submit();\r\n        });\r\n\r\n        $(\"#Calvovia div.table_searching_");
            EndContext();
            BeginContext(2831, 15, false);
#line 47 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2847, 103, true);
            WriteLiteral(" div.table-search-type a\").on(\"click\", function () {\r\n            $(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(2952, 15, false);
#line 48 "/Views/Calvovia/TableForm.cshtml"
                                                      Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(2968, 99, true);
            WriteLiteral("\").attr(\"data-type\", $(this).attr(\"data-type\"));\r\n            $(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(3069, 15, false);
#line 49 "/Views/Calvovia/TableForm.cshtml"
                                                      Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3085, 124, true);
            // Cancel handler. An anchor that carries both the table_pageNumber_X class and the
            // cancel-filter class moves only Searching_name, sets it to none and submits.
            // Searching_type and Searching_value stay in the parking form and are therefore not
            // posted with this request.
            WriteLiteral("\").find(\"button[data-toggle=\\\"dropdown\\\"]\").text($(this).html())\r\n        });\r\n\r\n        $(\"#Calvovia a.table_pageNumber_");
            EndContext();
            BeginContext(3211, 15, false);
#line 52 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3227, 93, true);
            WriteLiteral(".cancel-filter\").on(\"click\", function () {\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(3322, 15, false);
#line 53 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3338, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(3342, 43, false);
#line 53 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(3386, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(3439, 15, false);
#line 53 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                            Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3455, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(3508, 15, false);
#line 55 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3524, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(3528, 43, false);
#line 55 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(3572, 8, true);
            WriteLiteral("\").val(\"");
            EndContext();
            BeginContext(3582, 37, false);
#line 55 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                             // none is written through Write and is HTML-encoded,
                                                                                                                             // which leaves it unchanged. The key handler
                                                                                                                             // compares data-type against the same string, so the
                                                                                                                             // two must stay in step.
                                                                                                                             Write("none");

#line default
#line hidden
            EndContext();
            BeginContext(3620, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(3673, 15, false);
#line 57 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3689, 73, true);
            // Search button handler. The button inside the table's search container moves all
            // three search fields, then fills Searching_name from the container's data-name and
            // Searching_type from its data-type before filling the value and submitting.
            WriteLiteral("\").submit();\r\n        });\r\n\r\n        $(\"#Calvovia div.table_searching_");
            EndContext();
            BeginContext(3764, 15, false);
#line 60 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3780, 106, true);
            WriteLiteral(" button.table-search-submit\").on(\"click\", function () {\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(3888, 15, false);
#line 61 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(3904, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(3908, 43, false);
#line 61 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(3952, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4005, 15, false);
#line 61 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                            Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4021, 54, true);
            WriteLiteral("\");\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(4077, 15, false);
#line 62 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4093, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(4097, 43, false);
#line 62 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Searching_type");

#line default
#line hidden
            EndContext();
            BeginContext(4141, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4194, 15, false);
#line 62 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                            Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4210, 54, true);
            WriteLiteral("\");\r\n            $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(4266, 15, false);
#line 63 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4282, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(4286, 44, false);
#line 63 "/Views/Calvovia/TableForm.cshtml"
                                                                       Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(4331, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4384, 15, false);
#line 63 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                            Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4400, 51, true);
            WriteLiteral("\");\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4453, 15, false);
#line 65 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4469, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(4473, 43, false);
#line 65 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(4517, 44, true);
            // closest looks upward from the clicked button for the container whose class ends in
            // the table name, so several search boxes for different tables on one page do not mix.
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(4563, 15, false);
#line 65 "/Views/Calvovia/TableForm.cshtml"
                                                                                                  Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4579, 68, true);
            WriteLiteral("\").attr(\"data-name\"));\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4649, 15, false);
#line 66 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4665, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(4669, 43, false);
#line 66 "/Views/Calvovia/TableForm.cshtml"
                                                             Write("Searching_type");

#line default
#line hidden
            EndContext();
            BeginContext(4713, 44, true);
            // Searching_type is whatever the container holds: the initial data-type if no option
            // was picked and no key was pressed, otherwise the type set most recently.
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(4759, 15, false);
#line 66 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4775, 196, true);
            // The checkbox test, and the value read in its branch, look in the search container
            // whose class is built from the table name. For a checkbox, jQuery's
            // val(true) or val(false) stores the string "true" or "false". For any other input,
            // the input's text is sent as typed.
            WriteLiteral("\").attr(\"data-type\"));\r\n\r\n            if ($(this).closest(\"div.table_searching_");
            Write(Model.TableName);
            WriteLiteral("\").find(\"input\").attr(\"type\") === \"checkbox\") {\r\n                $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(4973, 15, false);
#line 68 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(4989, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(4993, 44, false);
#line 68 "/Views/Calvovia/TableForm.cshtml"
                                                                 Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(5038, 169, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            Write(Model.TableName);
            WriteLiteral("\").find(\"input\").is(\":checked\"));\r\n            } else {\r\n                $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(5209, 15, false);
#line 70 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5225, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(5229, 44, false);
#line 70 "/Views/Calvovia/TableForm.cshtml"
                                                                 Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(5274, 44, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(5320, 15, false);
#line 70 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                              Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5336, 87, true);
            // Submission happens only after all three fields are in the main form and filled.
            WriteLiteral("\").find(\"input\").val());\r\n            }\r\n\r\n            $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(5425, 15, false);
#line 73 "/Views/Calvovia/TableForm.cshtml"
                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5441, 73, true);
            // Key handler on any input inside the table's search container. It reads the key code
            // from keyCode or, when that is 0 or missing, from which.
            WriteLiteral("\").submit();\r\n        });\r\n\r\n        $('#Calvovia div.table_searching_");
            EndContext();
            BeginContext(5516, 15, false);
#line 76 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5532, 152, true);
            WriteLiteral(" input').keydown(function (event) {\r\n            let keyPressed = event.keyCode || event.which;\r\n\r\n            if ($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(5686, 15, false);
#line 79 "/Views/Calvovia/TableForm.cshtml"
                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5702, 25, true);
            // If no search type has been chosen yet, that is while data-type is still none, the
            // first option link's type and label are applied. A typed search therefore goes out
            // with a type. This check runs on every keydown, not only on the submit key.
            WriteLiteral("\").attr(\"data-type\") == \"");
            EndContext();
            BeginContext(5729, 37, false);
#line 79 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                               Write("none");

#line default
#line hidden
            EndContext();
            BeginContext(5767, 66, true);
            WriteLiteral("\") {\r\n                var a = $(\"#Calvovia div.table_searching_");
            EndContext();
            BeginContext(5835, 15, false);
#line 80 "/Views/Calvovia/TableForm.cshtml"
                                                 Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5851, 90, true);
            WriteLiteral(" div.table-search-type a:first\");\r\n\r\n                $(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(5943, 15, false);
#line 82 "/Views/Calvovia/TableForm.cshtml"
                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(5959, 100, true);
            WriteLiteral("\").attr(\"data-type\", $(a).attr(\"data-type\"));\r\n                $(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(6061, 15, false);
#line 83 "/Views/Calvovia/TableForm.cshtml"
                                                          Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6077, 172, true);
            // For key code 13 the same move, fill and submit sequence as the search button runs,
            // and preventDefault stops the key's default action. Any other key only runs the type
            // check above.
            WriteLiteral("\").find(\"button[data-toggle=\\\"dropdown\\\"]\").text($(a).html());\r\n            }\r\n\r\n            if (keyPressed === 13) {\r\n                $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(6251, 15, false);
#line 87 "/Views/Calvovia/TableForm.cshtml"
                                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6267, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(6271, 43, false);
#line 87 "/Views/Calvovia/TableForm.cshtml"
                                                                           Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(6315, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(6368, 15, false);
#line 87 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                                Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6384, 58, true);
            WriteLiteral("\");\r\n                $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(6444, 15, false);
#line 88 "/Views/Calvovia/TableForm.cshtml"
                                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6460, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(6464, 43, false);
#line 88 "/Views/Calvovia/TableForm.cshtml"
                                                                           Write("Searching_type");

#line default
#line hidden
            EndContext();
            BeginContext(6508, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(6561, 15, false);
#line 88 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                                Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6577, 58, true);
            WriteLiteral("\");\r\n                $(\"#Calvovia form#CshtmlForm_Copy_");
            EndContext();
            BeginContext(6637, 15, false);
#line 89 "/Views/Calvovia/TableForm.cshtml"
                                                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6653, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(6657, 44, false);
#line 89 "/Views/Calvovia/TableForm.cshtml"
                                                                           Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(6702, 51, true);
            WriteLiteral("\").detach().appendTo(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(6755, 15, false);
#line 89 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                                Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6771, 55, true);
            WriteLiteral("\");\r\n\r\n                $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(6828, 15, false);
#line 91 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6844, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(6848, 43, false);
#line 91 "/Views/Calvovia/TableForm.cshtml"
                                                                 Write("Searching_name");

#line default
#line hidden
            EndContext();
            BeginContext(6892, 44, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(6938, 15, false);
#line 91 "/Views/Calvovia/TableForm.cshtml"
                                                                                                      Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(6954, 72, true);
            WriteLiteral("\").attr(\"data-name\"));\r\n                $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(7028, 15, false);
#line 92 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7044, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(7048, 43, false);
#line 92 "/Views/Calvovia/TableForm.cshtml"
                                                                 Write("Searching_type");

#line default
#line hidden
            EndContext();
            BeginContext(7092, 44, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(7138, 15, false);
#line 92 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                              Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7154, 204, true);
            // Mirrors the search button handler's value logic, including the checkbox branch. A
            // change to one handler must be made in the other as well.
            WriteLiteral("\").attr(\"data-type\"));\r\n\r\n                if ($(this).closest(\"div.table_searching_");
            Write(Model.TableName);
            WriteLiteral("\").find(\"input\").attr(\"type\") === \"checkbox\") {\r\n                    $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(7360, 15, false);
#line 94 "/Views/Calvovia/TableForm.cshtml"
                                             Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7376, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(7380, 44, false);
#line 94 "/Views/Calvovia/TableForm.cshtml"
                                                                     Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(7425, 177, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            Write(Model.TableName);
            WriteLiteral("\").find(\"input\").is(\":checked\"));\r\n                } else {\r\n                    $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(7604, 15, false);
#line 96 "/Views/Calvovia/TableForm.cshtml"
                                             Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7620, 2, true);
            WriteLiteral(" #");
            EndContext();
            BeginContext(7624, 44, false);
#line 96 "/Views/Calvovia/TableForm.cshtml"
                                                                     Write("Searching_value");

#line default
#line hidden
            EndContext();
            BeginContext(7669, 44, true);
            WriteLiteral("\").val($(this).closest(\"div.table_searching_");
            EndContext();
            BeginContext(7715, 15, false);
#line 96 "/Views/Calvovia/TableForm.cshtml"
                                                                                                                                  Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7731, 95, true);
            // The submit again comes after every search field has been moved and filled.
            WriteLiteral("\").find(\"input\").val());\r\n                }\r\n\r\n                $(\"#Calvovia form#CshtmlForm_");
            EndContext();
            BeginContext(7828, 15, false);
#line 99 "/Views/Calvovia/TableForm.cshtml"
                                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(7844, 818, true);
            // One toggle button is built per header cell, in document order. The selector "table
            // tr th" covers every table on the page, not only those under #Calvovia. A button's
            // position is the column position: the button at index i controls nth-child(i + 1). A
            // header with no span.h6 text gets &nbsp;, so its button is not empty and the
            // positions stay aligned. Header text is inserted into the button as HTML. The buttons
            // must exist before the click binding that follows, because .on attaches only to
            // elements present at that moment. All buttons start active, meaning the column is
            // shown.
            WriteLiteral(@""").submit();

                event.preventDefault();
            }
        });

        $.each($(""table tr th""), function (key, val) {
            var text = $(val).find(""span.h6"").text().trim() !== """" ? $(val).find(""span.h6"").text().trim() : ""&nbsp;"";
            $("".listforCollumns"").append(""<button type=\""button\"" class=\""list-group-item list-group-item-action active\"">"" + text + ""</button>"")
        });

        $("".list-group-item-action"").on(""click"", function () {
            $(this).toggleClass(""active"");

            var tableSetup = localStorage.getItem(""EaInfoportT3.TableSetup.Columns"");

            if (tableSetup === null) {
                tableSetup = {};
            } else {
                tableSetup = JSON.parse(tableSetup);
            }

            if (tableSetup[""");
            EndContext();
            BeginContext(8664, 15, false);
#line 122 "/Views/Calvovia/TableForm.cshtml"
                     Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(8680, 49, true);
            // tableSetup maps each table name to an object whose keys are 1-based column positions
            // and whose values are shown flags, for example {"Orders": {"2": false, "3": true}}. A
            // table seen for the first time gets an empty object before its first entry is stored.
            WriteLiteral("\"] === undefined) {\r\n                tableSetup[\"");
            EndContext();
            BeginContext(8731, 15, false);
#line 123 "/Views/Calvovia/TableForm.cshtml"
                       Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(8747, 320, true);
            // Show branch. The clicked button's index among the .listforCollumns buttons, plus
            // one, is the nth-child position. The third button, index 2, shows column 3, header
            // and cells, in every table on the page.
            WriteLiteral(@"""] = {};
            }

            if ($(this).hasClass(""active"")) {
                $(""table tr td:nth-child("" + ($("".listforCollumns button"").index(this) + 1) + "")"").show();
                $(""table tr th:nth-child("" + ($("".listforCollumns button"").index(this) + 1) + "")"").show();

                tableSetup[""");
            EndContext();
            BeginContext(9069, 15, false);
#line 129 "/Views/Calvovia/TableForm.cshtml"
                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(9085, 326, true);
            // The hide branch mirrors the show branch. Its key is built as a string here and as a
            // number in the other branch; JavaScript object keys are strings either way, so both
            // branches write the same entry.
            WriteLiteral(@"""][$("".listforCollumns button"").index(this) + 1] = true;
            } else {
                $(""table tr td:nth-child("" + ($("".listforCollumns button"").index(this) + 1) + "")"").hide();
                $(""table tr th:nth-child("" + ($("".listforCollumns button"").index(this) + 1) + "")"").hide();

                tableSetup[""");
            EndContext();
            BeginContext(9413, 15, false);
#line 135 "/Views/Calvovia/TableForm.cshtml"
                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(9429, 402, true);
            // The whole map is read, changed and written back on each click, so entries for other
            // table names under the same storage key are kept. Stored text that is not valid JSON
            // makes JSON.parse throw, and the handler stops before saving.
            WriteLiteral(@"""]["""" + ($("".listforCollumns button"").index(this) + 1) + """"] = false;
            }

            localStorage.setItem(""EaInfoportT3.TableSetup.Columns"", JSON.stringify(tableSetup));
        });

        var tableSetup = localStorage.getItem(""EaInfoportT3.TableSetup.Columns"");

        if (tableSetup !== null) {
            tableSetup = JSON.parse(tableSetup);

            if (tableSetup[""");
            EndContext();
            BeginContext(9833, 15, false);
#line 145 "/Views/Calvovia/TableForm.cshtml"
                         Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(9849, 56, true);
            // On load, a stored map for this table is replayed. Columns that were never toggled
            // have no entry and keep the default, which is shown with an active button.
            WriteLiteral("\"] !== undefined) {\r\n                $.each(tableSetup[\"");
            EndContext();
            BeginContext(9907, 15, false);
#line 146 "/Views/Calvovia/TableForm.cshtml"
                              Write(Model.TableName);

#line default
#line hidden
            EndContext();
            BeginContext(9923, 678, true);
            // For each stored position the button is first made inactive and then made active
            // again only if the entry is true, so button state and column visibility both match
            // the stored flag; {"2": false} hides column 2 and leaves button 2 inactive. nth-child
            // counts among the button's siblings, which matches the saved index only while
            // .listforCollumns holds just these buttons.
            WriteLiteral(@"""], function (key, val) {
                    $("".listforCollumns button:nth-child("" + (key) + "")"").removeClass(""active"");

                    if (val) {
                        $(""table tr td:nth-child("" + (key) + "")"").show();
                        $(""table tr th:nth-child("" + (key) + "")"").show();

                        $("".listforCollumns button:nth-child("" + (key) + "")"").addClass(""active"");
                    } else {
                        $(""table tr td:nth-child("" + (key) + "")"").hide();
                        $(""table tr th:nth-child("" + (key) + "")"").hide();
                    }
                });
            }
        }
    });
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the view activator before ExecuteAsync runs. Of
        /// these, the body uses Html, for every hidden field in both forms.
        /// </summary>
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
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public SignInManager<ApplicationUser> SignInManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public UserManager<ApplicationUser> UserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public ApplicationUserManager ApplicationUserManager { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IConfiguration Configuration { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewLocalizer Localizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public EaInfoportT3.Services.Licence PortalLicence { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// Model.Url, used for the main form's action, is the model's property and not this
        /// injected helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed on CshtmlForm to match the page model; each Hidden call in both forms goes through
        /// this helper.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.Model.CshtmlForm> Html { get; private set; }
    }
}
#pragma warning restore 1591
