/*
 * Renders the HTML page for editing a model item's tagged values. It produces a POST form that
 * lays out the item's detail fields in Bootstrap grid rows, followed by a selector for the
 * predefined tagged-value kind, then Back, Save and Restore controls, and finally a jQuery script
 * that shows or hides fields according to the selected kind. ExecuteAsync writes everything in
 * document order, and each form body is a lambda handed to a tag-helper scope, which runs it when
 * the FormTagHelper output is produced. Field metadata comes from the static
 * ModelObjectTaggedValue.Entity dictionary and field values come from Model.InputData. Placeholder
 * entries are added to both for missing keys before they are read back. contentSize is computed
 * once and sets the width of both the kind selector and the button row.
 */
#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
using Microsoft.AspNetCore.Razor.TagHelpers;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemAttribute(typeof(AspNetCoreGeneratedDocument.Views_Model_TaggedValueEdit), @"mvc.1.0.view", @"/Views/Model/TaggedValueEdit.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    /// <summary>
    /// Attributes record the SHA-256 checksums of the view and its imports and the identifier the
    /// Razor runtime uses to find this page. CreateNewOnMetadataUpdate makes a metadata update
    /// produce a new type instead of patching this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"f9629fa2603ddc1fc539235a28671aa29258e8b710d89a8793b4ea219b270fc4", @"/Views/Model/TaggedValueEdit.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"Sha256", @"881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", @"/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Model/TaggedValueEdit.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Model_TaggedValueEdit : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.Model.ModelMV>
    {
        /// <summary>
        /// These static attributes are shared by every render. The ids tableForm and restoreForm
        /// name the two forms, and the Save button further down targets tableForm through its HTML
        /// form attribute rather than by nesting inside it.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_0 = new TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("tableForm"), HtmlAttributeValueStyle.DoubleQuotes);
        /// <summary>
        /// The "post" and "get" values are added to each form's output and also cast to string and
        /// copied into FormTagHelper.Method before the helper runs.
        /// </summary>
        private static readonly TagHelperAttribute __tagHelperAttribute_1 = new TagHelperAttribute("method", "post", HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_2 = new TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("restoreForm"), HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly TagHelperAttribute __tagHelperAttribute_3 = new TagHelperAttribute("method", "get", HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Holds the tag-helper context of the form currently being built. Each scope manager Begin
        /// replaces it, and the matching End hands back the enclosing context, so Begin and End
        /// must stay paired.
        /// </summary>
        private TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// A single runner serves both forms, because RunAsync takes all of its state from the
        /// context passed in.
        /// </summary>
        private TagHelperRunner __tagHelperRunner = new TagHelperRunner();
        private TagHelperScopeManager __backed__tagHelperScopeManager;
        /// <summary>
        /// Both forms reuse these two fields. Each form creates fresh helper instances with
        /// CreateTagHelper and stores them here just before adding them to its context.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;

        /// <summary>
        /// Created lazily on first use. It is handed the page's Start/EndTagHelperWritingScope
        /// methods so that a form body writes into a buffer the tag helper can wrap, rather than
        /// straight to the response.
        /// </summary>
        private TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }

        /// <summary>
        /// Builds the whole page in one pass. Order matters here: Model.InputData and the static
        /// Entity dictionary gain entries while fields render, both form bodies only run inside
        /// RunAsync/SetOutputContentAsync, and the trailing script reads Entity entries for
        /// StructuralValue, Value and Notes by key.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n");
            // Stores the localized "Title" resource under ViewData["Title"] for the page title.
            ViewData["Title"] = ModelLocalizer["Title"];
            // Width in grid columns for the kind selector and the button row. It is the largest
            // total Size found in any detail row, clamped to 1–12, or 12 when there are no rows.
            // For example, rows with sizes 4+4 and 6 give max(8, 6) = 8, which yields col-xl-8,
            // while a row summing to 15 is clamped to 12.
            int contentSize = (Model.DetailBundleItems.Count > 0) ? Math.Clamp(Model.DetailBundleItems.Max(row => row.Value.Sum(detail => detail.Value.Size)), 1, 12) : 12;
            WriteLiteral("\r\n");
            // Renders the shared Messages partial with Model.Message above the forms.
            Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.Messages, Model.Message));
            WriteLiteral("\r\n\r\n<div>\r\n    ");

            // Opens the main form scope. The lambda below is the form body and is not executed
            // here; it runs later inside RunAsync or SetOutputContentAsync, once the form's
            // attributes have been added.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", TagMode.StartTagAndEndTag, "f9629fa2603ddc1fc539235a28671aa29258e8b710d89a8793b4ea219b270fc410263", async () =>
            {
                // Hidden inputs carry Guid, Kind, Type and View back in the POST. Their names come
                // from nameof, so they match the ModelMV property names.
                WriteLiteral("\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 499, "\"", 527, 1);
                WriteAttributeValue("", 506, nameof(Model.Guid), 506, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 528, "\"", 549, 1);
                WriteAttributeValue("", 536, Model.Guid, 536, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 581, "\"", 609, 1);
                WriteAttributeValue("", 588, nameof(Model.Kind), 588, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 610, "\"", 631, 1);
                WriteAttributeValue("", 618, Model.Kind, 618, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 663, "\"", 691, 1);
                WriteAttributeValue("", 670, nameof(Model.Type), 670, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 692, "\"", 713, 1);
                WriteAttributeValue("", 700, Model.Type, 700, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 745, "\"", 773, 1);
                WriteAttributeValue("", 752, nameof(Model.View), 752, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 774, "\"", 795, 1);
                WriteAttributeValue("", 782, Model.View, 782, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n\r\n        <div class=\"row\">\r\n            <div class=\"col-xl-12\">\r\n                <div class=\"invalid-feedback\">\r\n                    ");
                // Shows any model-state error stored under the key "ModelMV", inside a Bootstrap
                // invalid-feedback block.
                Write(Html.ValidationMessage("ModelMV", new { @class = "h6 p-2" }));
                WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n");

                // Each Keys pair becomes a hidden input named "Keys." followed by the key, so the
                // whole set is posted back with the form. An empty Keys collection writes nothing.
                foreach (KeyValuePair<string, string> key in Model.Keys)
                {
                    WriteLiteral("            <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 1152, "\"", 1175, 2);
                    WriteAttributeValue("", 1159, "Keys.", 1159, 5, true);
                    WriteAttributeValue("", 1164, key.Key, 1164, 11, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 1176, "\"", 1197, 1);
                    WriteAttributeValue("", 1184, key.Value, 1184, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n");
                }

                // Detail rows are written only when DetailBundleItems has entries. The same test
                // later decides whether the Save and Restore buttons appear at all.
                if (Model.DetailBundleItems.Count > 0)
                {
                    WriteLiteral("            <div class=\"row\">\r\n");
                    // Each entry is one grid row. The outer key is the row's index and the inner
                    // dictionary holds that row's fields in enumeration order.
                    foreach (KeyValuePair<int, IDictionary<int, Calvovia.AspNetCore.DynamicDetail.DynamicDetailItem>> row in Model.DetailBundleItems)
                    {
                        // Tracks how many of the 12 Bootstrap columns remain free in this row once
                        // every field's Size has been subtracted.
                        int length = 12;

                        foreach (KeyValuePair<int, Calvovia.AspNetCore.DynamicDetail.DynamicDetailItem> detail in row.Value)
                        {
                            // For example, two fields of Size 4 leave length 12 − 4 − 4 = 4, which
                            // is later written as a col-xl-4 filler column.
                            length -= detail.Value.Size;

                            // If a field has no value yet, the localized MissingError text is
                            // stored as its value. The user then sees that text in the input, and
                            // the InputData[name] reads further down find an entry.
                            if (!Model.InputData.ContainsKey(detail.Value.Name))
                            {
                                Model.InputData.Add(detail.Value.Name, SharedLocalizer["MissingError"].Value);
                            }

                            // Stays null unless Model.Type is TaggedValue. Its TranslateLabel and
                            // IsEditable are read below for the label and the enum select.
                            Calvovia.AspNetCore.Model.CshtmlInformations taggedValueCsHtml = null;

                            if (Model.Type == Calvovia.AspNetCore.Model.ModelType.TaggedValue)
                            {
                                // Entity is a static dictionary, so an entry added here stays for
                                // later renders in the same process. The placeholder label is the
                                // MissingError text followed by the field name, and it has no
                                // CshtmlType or IsEditable set.
                                if (!Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity.ContainsKey(detail.Value.Name))
                                {
                                    Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity.Add(detail.Value.Name, new Calvovia.AspNetCore.Model.CshtmlInformations()
                                    {
                                        TranslateLabel = SharedLocalizer["MissingError"].Value + detail.Value.Name
                                    });
                                }

                                // Copies the three display properties out of the shared Entity
                                // entry, so that nothing below writes into that entry.
                                taggedValueCsHtml = new Calvovia.AspNetCore.Model.CshtmlInformations()
                                {
                                    CshtmlType = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[detail.Value.Name].CshtmlType,
                                    IsEditable = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[detail.Value.Name].IsEditable,
                                    TranslateLabel = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[detail.Value.Name].TranslateLabel
                                };
                            }

                            // data-id and data-size expose the field's ID and Size on the column
                            // element for client script.
                            WriteLiteral("                            <div data-id=\"");
                            Write(detail.Value.ID);
                            WriteLiteral("\" data-size=\"");
                            Write(detail.Value.Size);
                            WriteLiteral("\"");
                            // Responsive widths scale the field's Size: xl uses Size, lg uses
                            // Size×2, md uses Size×6, and below md the field takes the full row.
                            // For example, Size 2 gives "col-xl-2 col-lg-4 col-md-12 col-12".
                            BeginWriteAttribute("class", " class=\"", 3108, "\"", 3214, 7);
                            WriteAttributeValue("", 3116, "col-xl-", 3116, 7, true);
                            WriteAttributeValue("", 3123, detail.Value.Size, 3123, 20, false);
                            WriteAttributeValue(" ", 3143, "col-lg-", 3144, 8, true);
                            WriteAttributeValue("", 3151, detail.Value.Size * 2, 3151, 24, false);
                            WriteAttributeValue(" ", 3175, "col-md-", 3176, 8, true);
                            WriteAttributeValue("", 3183, detail.Value.Size * 6, 3183, 24, false);
                            WriteAttributeValue(" ", 3207, "col-12", 3208, 7, true);
                            EndWriteAttribute();
                            // The label's for attribute and its text both come from
                            // TranslateLabel. The for attribute uses the raw key, while the text
                            // passes that key through ModelLocalizer.
                            WriteLiteral(">\r\n                                <div class=\"mb-3 ip-field\">\r\n                                    <label");
                            BeginWriteAttribute("for", " for=\"", 3321, "\"", 3363, 1);
                            WriteAttributeValue("", 3327, taggedValueCsHtml.TranslateLabel, 3327, 36, false);
                            EndWriteAttribute();
                            WriteLiteral(">\r\n                                        ");
                            Write(ModelLocalizer[taggedValueCsHtml.TranslateLabel]);
                            WriteLiteral("\r\n                                    </label>\r\n\r\n");

                            // When this is the Value field and the stored kind renders as "Enum",
                            // Value is shown as a select list instead of the editor its metadata
                            // describes.
                            if (detail.Value.Name == Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value && (Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].ToString() == "Enum"))
                            {
                                // Overrides only the control type to SelectList, keeping the
                                // original IsEditable and label.
                                Calvovia.AspNetCore.Model.CshtmlInformations newTaggedValueCsHtml = new Calvovia.AspNetCore.Model.CshtmlInformations()
                                {
                                    CshtmlType = Calvovia.AspNetCore.Model.CshtmlType.SelectList,
                                    IsEditable = taggedValueCsHtml.IsEditable,
                                    TranslateLabel = taggedValueCsHtml.TranslateLabel
                                };
                                Dictionary<string, IDictionary<string, string>> newLists = new Dictionary<string, IDictionary<string, string>>();
                                // The options come from InputData[EnumValues], cast to a
                                // string-to-string dictionary. They are keyed by the field's Name,
                                // which is the same Name handed to the partial.
                                newLists.Add(detail.Value.Name, (IDictionary<string, string>)Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.EnumValues]);

                                // TextEdit receives the field's metadata, current value, name and
                                // list set, and decides how the input is rendered.
                                Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.TextEdit, new Calvovia.AspNetCore.Model.CshtmlTextEdit()
                                {
                                    Informations = newTaggedValueCsHtml,
                                    Value = Model.InputData[detail.Value.Name],
                                    Name = detail.Value.Name,
                                    Lists = newLists
                                }
                                ));
                            }
                            else
                            {
                                // Every other field uses its own metadata and the model's shared
                                // SelectList collection.
                                Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.TextEdit, new Calvovia.AspNetCore.Model.CshtmlTextEdit()
                                {
                                    Informations = taggedValueCsHtml,
                                    Value = Model.InputData[detail.Value.Name],
                                    Name = detail.Value.Name,
                                    Lists = Model.SelectList
                                }
                                ));
                            }

                            WriteLiteral("\r\n");

                            // The StructuralValue input is rendered directly after the Value
                            // input, in the same grid column. The script toggles between the two
                            // according to the chosen kind.
                            if (detail.Value.Name == Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value)
                            {
                                // Null unless Model.Type is TaggedValue, mirroring
                                // taggedValueCsHtml above.
                                Calvovia.AspNetCore.Model.CshtmlInformations structuralCsHtml = null;

                                if (Model.Type == Calvovia.AspNetCore.Model.ModelType.TaggedValue)
                                {
                                    structuralCsHtml = new Calvovia.AspNetCore.Model.CshtmlInformations()
                                    {
                                        CshtmlType = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].CshtmlType,
                                        IsEditable = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].IsEditable,
                                        TranslateLabel = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel
                                    };
                                }

                                // Gives StructuralValue an empty-string value when none is stored,
                                // so the non-enum branch can read it.
                                if (!Model.InputData.ContainsKey(Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue))
                                {
                                    Model.InputData.Add(Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue, "");
                                }

                                // The same Enum test as for Value. In that case StructuralValue
                                // also becomes a select list over InputData[EnumValues], keyed by
                                // the StructuralValue name.
                                if (detail.Value.Name == Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value && (Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].ToString() == "Enum"))
                                {
                                    Calvovia.AspNetCore.Model.CshtmlInformations newStructuralCsHtml = new Calvovia.AspNetCore.Model.CshtmlInformations()
                                    {
                                        CshtmlType = Calvovia.AspNetCore.Model.CshtmlType.SelectList,
                                        IsEditable = structuralCsHtml.IsEditable,
                                        TranslateLabel = structuralCsHtml.TranslateLabel
                                    };
                                    Dictionary<string, IDictionary<string, string>> structuralLists = new Dictionary<string, IDictionary<string, string>>();
                                    structuralLists.Add(Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue, (IDictionary<string, string>)Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.EnumValues]);

                                    // The selected value is the Value field's entry unless that
                                    // entry is null, an empty string or not a string at all (`as
                                    // string` then yields null). In those cases
                                    // InputData[EnumValuesDefault] is used instead. For example, a
                                    // Value of "" falls back to the default.
                                    Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.TextEdit, new Calvovia.AspNetCore.Model.CshtmlTextEdit()
                                    {
                                        Informations = newStructuralCsHtml,
                                        Value = string.IsNullOrEmpty(Model.InputData[detail.Value.Name] as string) ? Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.EnumValuesDefault] : Model.InputData[detail.Value.Name],
                                        Name = Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue,
                                        Lists = structuralLists
                                    }
                                    ));
                                }
                                else
                                {
                                    // Outside the Enum case, StructuralValue shows its own stored
                                    // value with the shared SelectList.
                                    Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.TextEdit, new Calvovia.AspNetCore.Model.CshtmlTextEdit()
                                    {
                                        Informations = structuralCsHtml,
                                        Value = Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue],
                                        Name = Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue,
                                        Lists = Model.SelectList
                                    }
                                    ));
                                }
                            }

                            // Closes the ip-field block and the grid column opened for this field.
                            WriteLiteral("                                </div>\r\n                            </div>\r\n");
                        }

                        // When length is still 12 no Size was subtracted, which here means the row
                        // had no fields, so a full-width horizontal rule is written instead of a
                        // filler column.
                        if (length == 12)
                        {
                            WriteLiteral("                        <div class=\"col-xl-12\"><hr></div>\r\n");
                        }
                        else
                        {
                            // Otherwise an empty col-xl-length column pads the row. For example,
                            // sizes 6 and 3 leave col-xl-3.
                            WriteLiteral("                        <div");
                            BeginWriteAttribute("class", " class=\"", 8147, "\"", 8171, 2);
                            WriteAttributeValue("", 8155, "col-xl-", 8155, 7, true);
                            WriteAttributeValue("", 8162, length, 8162, 9, false);
                            EndWriteAttribute();
                            WriteLiteral("></div>\r\n");
                        }
                    }
                    // Closes the single row container that holds all detail rows.
                    WriteLiteral("            </div>\r\n");
                }

                WriteLiteral("\r\n");

                // Metadata for the kind selector, taken from the Entity entry for TaggedValueEnum.
                // It stays null unless Model.Type is TaggedValue.
                Calvovia.AspNetCore.Model.CshtmlInformations cshtml = null;

                if (Model.Type == Calvovia.AspNetCore.Model.ModelType.TaggedValue)
                {
                    cshtml = new Calvovia.AspNetCore.Model.CshtmlInformations()
                    {
                        CshtmlType = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].CshtmlType,
                        IsEditable = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].IsEditable,
                        TranslateLabel = Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].TranslateLabel
                    };
                }

                // Defaults the kind to TaggedValueEnum.None when no kind is stored. The selector
                // below and its disabled test both read this entry.
                if (!Model.InputData.ContainsKey(Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum))
                {
                    Model.InputData.Add(Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum, Calvovia.Models.TaggedValueEnum.None);
                }

                // The fieldset uses the contentSize width computed at the top. When the stored
                // kind renders as "Enum", the word disabled is written into the tag. Under HTML
                // rules this disables every control inside the fieldset and leaves them out of the
                // submitted form.
                WriteLiteral("            <div class=\"row\">\r\n                <fieldset");
                BeginWriteAttribute("class", " class=\"", 9031, "\"", 9067, 3);
                WriteAttributeValue("", 9039, "col-xl-", 9039, 7, true);
                WriteAttributeValue("", 9046, contentSize, 9046, 14, false);
                WriteAttributeValue(" ", 9060, "col-12", 9061, 7, true);
                EndWriteAttribute();
                WriteLiteral(" ");
                Write(Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum].ToString() == "Enum" ? "disabled" : "");
                // The script finds the kind's select element through the id PredefinedTGVList,
                // both to read it and to react to changes.
                WriteLiteral(">\r\n                    <div id=\"PredefinedTGVList\" class=\"mb-3 ip-field\">\r\n                        <label");
                BeginWriteAttribute("for", " for=\"", 9271, "\"", 9313, 1);
                WriteAttributeValue("", 9277, cshtml.TranslateLabel, 9277, 36, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n                            ");
                Write(ModelLocalizer[cshtml.TranslateLabel]);
                WriteLiteral("\r\n                        </label>\r\n\r\n                        ");
                // The kind is rendered through the same TextEdit partial, with its value from
                // InputData and the shared SelectList.
                Write(await Html.PartialAsync(Calvovia.AspNetCore.Model.GlobalCshtmlPages.TextEdit, new Calvovia.AspNetCore.Model.CshtmlTextEdit()
                {
                    Informations = cshtml,
                    Value = Model.InputData[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum],
                    Name = Calvovia.AspNetCore.Model.ModelEntityTaggedValue.TaggedValueEnum,
                    Lists = Model.SelectList
                }
                ));
                WriteLiteral("\r\n                    </div>\r\n                </fieldset>\r\n            </div>\r\n");
                WriteLiteral("        ");
                // Writes an anti-forgery hidden field inside the POST form body.
                Write(Html.AntiForgeryToken());
                WriteLiteral("\r\n    ");
            });
            // Attaches a fresh FormTagHelper and RenderAtEndOfFormTagHelper to the main form's
            // context before its attributes are set.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // Adds id="tableForm" as a plain HTML attribute on the form.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // The action attribute is built from Url.Action for EditData on the Model controller
            // and added as an HTML attribute value.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, HtmlAttributeValueStyle.DoubleQuotes);
            AddHtmlAttributeValue("", 373, Url.Action("EditData", "Model"), 373, 80, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Method has to be set on the helper before RunAsync, because the helper reads it when
            // it processes the tag.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            // Runs both helpers. If neither replaced the content, SetOutputContentAsync executes
            // the body lambda above to fill it.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form, then End restores the outer context. The Restore form
            // reuses the same fields after this point.
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();

            // The button row uses the same contentSize width as the kind selector.
            WriteLiteral("\r\n\r\n    <div class=\"row\">\r\n        <div");
            BeginWriteAttribute("class", " class=\"", 9885, "\"", 9921, 3);
            WriteAttributeValue("", 9893, "col-xl-", 9893, 7, true);
            WriteAttributeValue("", 9900, contentSize, 9900, 14, false);
            WriteAttributeValue(" ", 9914, "col-12", 9915, 7, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <div class=\"mb-3 ip-field float-start\">\r\n");

            // With View 0 the Back link routes to Repository/Index with only Guid. Any other View
            // value is also added to the route values.
            if (Model.View == 0)
            {
                WriteLiteral("                    <a class=\"btn btn-white text-dark\"");
                BeginWriteAttribute("href", " href=\"", 10090, "\"", 10204, 1);
                WriteAttributeValue("", 10097, Url.Action("Index", "Repository", new { Model.Guid }), 10097, 107, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n                        <i class=\"fad fa-arrow-left\"></i> ");
                Write(SharedLocalizer["Back"]);
                WriteLiteral("\r\n                    </a>\r\n");
            }
            else
            {
                WriteLiteral("                    <a class=\"btn btn-white text-dark\"");
                BeginWriteAttribute("href", " href=\"", 10434, "\"", 10560, 1);
                WriteAttributeValue("", 10441, Url.Action("Index", "Repository", new { Model.Guid, Model.View }), 10441, 119, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n                        <i class=\"fad fa-arrow-left\"></i> ");
                Write(SharedLocalizer["Back"]);
                WriteLiteral("\r\n                    </a>\r\n");
            }

            WriteLiteral("            </div>\r\n\r\n");

            // Save and Restore appear only when there are detail rows to edit.
            if (Model.DetailBundleItems.Count > 0)
            {
                // The Save button sits outside the form but submits tableForm through
                // form="tableForm". Its id is hooked by the script's click handler.
                WriteLiteral("                <div class=\"mb-3 ip-field float-end\">\r\n                    <button type=\"submit\" form=\"tableForm\" class=\"btn btn-success\" id=\"SaveDynamicDetailBtn\">\r\n                        <i class=\"fad fa-save\"></i> ");
                Write(SharedLocalizer["Save"]);
                WriteLiteral("\r\n                    </button>\r\n                </div>\r\n");
                WriteLiteral("                <div class=\"mb-3 ip-field float-end me-2\">\r\n                    ");

                // Opens the Restore form scope. Its body repeats the identifying hidden fields, so
                // a GET request reloads the edit page for the same item.
                __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", TagMode.StartTagAndEndTag, "f9629fa2603ddc1fc539235a28671aa29258e8b710d89a8793b4ea219b270fc437741", async () =>
                {
                    // Carries Guid, Kind, Type and View as hidden fields, so the GET query string
                    // contains the same identifiers that the main form posts.
                    WriteLiteral("\r\n                        <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 11336, "\"", 11364, 1);
                    WriteAttributeValue("", 11343, nameof(Model.Guid), 11343, 21, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 11365, "\"", 11386, 1);
                    WriteAttributeValue("", 11373, Model.Guid, 11373, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                        <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 11434, "\"", 11462, 1);
                    WriteAttributeValue("", 11441, nameof(Model.Kind), 11441, 21, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 11463, "\"", 11484, 1);
                    WriteAttributeValue("", 11471, Model.Kind, 11471, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                        <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 11532, "\"", 11560, 1);
                    WriteAttributeValue("", 11539, nameof(Model.Type), 11539, 21, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 11561, "\"", 11582, 1);
                    WriteAttributeValue("", 11569, Model.Type, 11569, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                        <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 11630, "\"", 11658, 1);
                    WriteAttributeValue("", 11637, nameof(Model.View), 11637, 21, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 11659, "\"", 11680, 1);
                    WriteAttributeValue("", 11667, Model.View, 11667, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n");

                    // Repeats the Keys pairs as hidden inputs, matching the main form.
                    foreach (KeyValuePair<string, string> key in Model.Keys)
                    {
                        WriteLiteral("                            <input type=\"hidden\"");
                        BeginWriteAttribute("name", " name=\"", 11818, "\"", 11841, 2);
                        WriteAttributeValue("", 11825, "Keys.", 11825, 5, true);
                        WriteAttributeValue("", 11830, key.Key, 11830, 11, false);
                        EndWriteAttribute();
                        BeginWriteAttribute("value", " value=\"", 11842, "\"", 11863, 1);
                        WriteAttributeValue("", 11850, key.Value, 11850, 13, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n");
                    }

                    // Submitting this button sends only identifiers, not field values, so it asks
                    // for the edit view again.
                    WriteLiteral("\r\n                        <button type=\"submit\" class=\"btn btn-info\">\r\n                            <i class=\"fad fa-history\"></i> ");
                    Write(SharedLocalizer["Restore"]);
                    WriteLiteral("\r\n                        </button>\r\n                    ");
                });
                // New helper instances for the Restore form overwrite the fields used by the main
                // form, which has already been written and ended.
                __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
                __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
                __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
                __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_2);
                BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, HtmlAttributeValueStyle.DoubleQuotes);
                // The Restore form's action targets Edit on the Model controller, and its method
                // is GET, taken from __tagHelperAttribute_3.
                AddHtmlAttributeValue("", 11199, Url.Action("Edit", "Model"), 11199, 76, false);
                EndAddHtmlAttributeValues(__tagHelperExecutionContext);
                __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_3.Value;
                __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_3);
                await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
                // As with the main form, the body lambda runs only if no helper has replaced the
                // content.
                if (!__tagHelperExecutionContext.Output.IsContentModified)
                {
                    await __tagHelperExecutionContext.SetOutputContentAsync();
                }
                Write(__tagHelperExecutionContext.Output);
                // Ends the Restore scope and returns the context to the enclosing level.
                __tagHelperExecutionContext = __tagHelperScopeManager.End();
                WriteLiteral("\r\n                </div>\r\n");
            }

            // The script's Save handler copies each rich editor's HTML into the textarea next to
            // it, so the typed content is part of what the form submits.
            WriteLiteral("        </div>\r\n    </div>\r\n</div>\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n        $(\"#SaveDynamicDetailBtn\").on(\"click\", function () {\r\n            $(\".calvoviaEditorContainer .calvoviaEditor\").each(function () {\r\n                $(this).parent(\".calvoviaEditorContainer\").children(\"textarea\").html($(this).html());\r\n            });\r\n\r\n            $(this).closest(\"form\").submit();\r\n        });\r\n\r\n        $(\"#");
            // Fields are addressed by "#" followed by their Entity entry's TranslateLabel.
            // Clicking the StructuralValue field opens a repository browser, and the callback
            // below writes the first chosen id into that field.
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            WriteLiteral("\").on(\"click\", function () {\r\n            var callBack = function (id) {\r\n                if (id.length > 0) {\r\n                    $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            // When nothing is chosen, an info notification is shown with a localized message.
            WriteLiteral("\").val(id[0]);\r\n                } else {\r\n                    CalvoviaBootstrap.Notification(CalvoviaBootstrap.NotificationType.Info, \"");
            Write(ModelLocalizer["Value set to: emtpty"]);
            // The browser type depends on the kind select: "DiagramRef" browses diagrams,
            // "RefGUID" browses elements, and any other kind opens nothing.
            WriteLiteral("\");\r\n                }\r\n            };\r\n            if ($(\"#PredefinedTGVList select\").val() === \"DiagramRef\") {\r\n                CalvoviaBootstrap.RepositoryBrowserForSelect(CalvoviaBootstrap.RepositoryBrowserForSelectType.Diagrams, callBack);\r\n            }\r\n            else if ($(\"#PredefinedTGVList select\").val() === \"RefGUID\") {\r\n                CalvoviaBootstrap.RepositoryBrowserForSelect(CalvoviaBootstrap.RepositoryBrowserForSelectType.Elements, callBack);\r\n            }\r\n        });\r\n\r\n        $(\"#PredefinedTGVList select\").on(\"change\", function () {\r\n            if ($(this).val() === \"None\") {\r\n                $(\"#");
            // When the kind changes to "None", Notes becomes editable again, StructuralValue is
            // hidden, and Value is shown.
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Notes].TranslateLabel);
            WriteLiteral("\").prop(\"readonly\", false);\r\n\r\n                if (!$(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            WriteLiteral("\").hasClass(\"d-none\")) {\r\n                    $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            WriteLiteral("\").addClass(\"d-none\");\r\n                }\r\n\r\n                $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value].TranslateLabel);
            WriteLiteral("\").removeClass(\"d-none\");\r\n            } else {\r\n                $(\"#");
            // For any other kind, Notes is cleared and made read-only, Value is hidden, and
            // StructuralValue is shown.
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Notes].TranslateLabel);
            WriteLiteral("\").val(\"\");\r\n                $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Notes].TranslateLabel);
            WriteLiteral("\").prop(\"readonly\", true);\r\n\r\n                if (!$(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value].TranslateLabel);
            WriteLiteral("\").hasClass(\"d-none\")) {\r\n                    $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value].TranslateLabel);
            WriteLiteral("\").addClass(\"d-none\");\r\n                }\r\n\r\n                $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            // On page load, a kind other than "None" clears Notes, makes it read-only and hides
            // Value. With "None", StructuralValue is hidden instead.
            WriteLiteral("\").removeClass(\"d-none\");\r\n            }\r\n        });\r\n\r\n        if ($(\"#PredefinedTGVList select\").val() !== \"None\") {\r\n            $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Notes].TranslateLabel);
            WriteLiteral("\").val(\"\");\r\n            $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Notes].TranslateLabel);
            WriteLiteral("\").prop(\"readonly\", true);\r\n\r\n            $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.Value].TranslateLabel);
            WriteLiteral("\").addClass(\"d-none\");\r\n        } else {\r\n            $(\"#");
            Write(Calvovia.AspNetCore.Model.ModelObjectTaggedValue.Entity[Calvovia.AspNetCore.Model.ModelEntityTaggedValue.StructuralValue].TranslateLabel);
            WriteLiteral("\").addClass(\"d-none\");\r\n        }\r\n    });\r\n</script>");
        }

        /// <summary>
        /// The properties marked RazorInject are filled from the service container when the page is
        /// activated, before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.LicenseController> LicenseLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AuditController> AuditLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> ValidatorLocalizer { get; private set; }
        /// <summary>
        /// Provides the MissingError placeholder text and the Back, Save and Restore captions.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.SharedResource> SharedLocalizer { get; private set; }
        /// <summary>
        /// Provides the page title, the field labels looked up by TranslateLabel, and the
        /// empty-selection notification text.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelController> ModelLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.TreeController> TreeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ViewController> ViewLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.SearchController> SearchLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ModelSetupController> ModelSetupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageUserController> ManageUserLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRepoController> ManageRepoLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageRoleController> ManageRoleLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageGroupController> ManageGroupLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageADController> ManageADLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.ManageController> ManageLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.HomeController> HomeLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.DynamicDetailController> DynamicDetailLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.CalvoviaController> CalvoviaLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<EaInfoportT3.Controllers.AccountController> AccountLocalizer { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<Calvovia.AspNetCore.Enumeration.ApplicationRoles> ApplicationRolesLocalizer { get; private set; }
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
        /// <summary>
        /// Builds the form actions and the Back link URLs from controller and action names.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Renders the partials, the validation message and the anti-forgery token for this ModelMV
        /// page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.Model.ModelMV> Html { get; private set; }
    }
}
#pragma warning restore 1591
