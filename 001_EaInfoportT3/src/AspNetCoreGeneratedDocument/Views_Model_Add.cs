/*
 * Renders the page for creating a new model object: a localized title, the shared message partial,
 * and a form that posts to the AddData action of the Model controller. Hidden inputs carry the
 * object's Guid, Kind, Type, View and every entry of Keys. Model.Type picks which entity table
 * supplies the label and edit control for a name row and a type row, plus two MDG technology rows
 * for elements and diagrams only, with jQuery to show, hide and filter them. The labels chosen
 * while the form body runs are kept in the locals Type, MDGType and MDGStereotype, which the
 * closing script uses to restore and save the last chosen values in the browser's localStorage.
 * The Create button does not submit by itself: its click handler stores those values and then
 * submits the form. The assembly attribute registers the page class under /Views/Model/Add.cshtml
 * so the view engine can find it.
 */
[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(AspNetCoreGeneratedDocument.Views_Model_Add), @"mvc.1.0.view", @"/Views/Model/Add.cshtml")]

namespace AspNetCoreGeneratedDocument
{
    using System.Threading.Tasks;
    using Calvovia.AspNetCore.Enumeration;
    using Calvovia.AspNetCore.Identity;
    using Calvovia.AspNetCore.Model;
    using EaInfoportT3;
    using EaInfoportT3.Controllers;
    using EaInfoportT3.Services;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Identity;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Localization;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.Extensions.Configuration;
    using System.Text.Encodings.Web;
    using System.Text.Json;

    /// <summary>
    /// Each checksum attribute records a SHA-256 of a source file the page depends on: the view
    /// itself and the shared imports file. The identifier ties the class to its view path, and
    /// CreateNewOnMetadataUpdate lets hot reload swap in a new type rather than patch this one. The
    /// class derives from RazorPage&lt;ModelMV&gt;, so Model and Html are typed to ModelMV
    /// throughout.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("Sha256", "6f283928e06a55762c82ce3c3d0bd5a8e8bf97895ecdfd97668683ad0c25f98d", "/Views/Model/Add.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute("Sha256", "881ee2dcb384863ebbcfb274a1a2c327b8b7851ee57698425cacb64eb6f18491", "/Views/_ViewImports.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItemMetadataAttribute("Identifier", "/Views/Model/Add.cshtml")]
    [global::System.Runtime.CompilerServices.CreateNewOnMetadataUpdateAttribute]
    internal sealed class Views_Model_Add : Microsoft.AspNetCore.Mvc.Razor.RazorPage<Calvovia.AspNetCore.Model.ModelMV>
    {
        /// <summary>
        /// Holds the method="post" attribute as one static instance, since it is the same on every
        /// render. It is used twice when the form is built: its value becomes FormTagHelper.Method,
        /// and the attribute itself is added to the form's output.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);

        /// <summary>
        /// Points at the tag helper context of the element being rendered. Begin sets it and End
        /// restores the outer one, so it is only meaningful between those two calls; the form is
        /// the page's only tag helper element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        /// <summary>
        /// Runs the tag helpers registered on the current execution context, which here are the
        /// form helper and the end-of-form helper.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        /// <summary>
        /// Backing field for the scope manager below. It starts null and is filled on first access,
        /// so a render that never reaches a tag helper never builds one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Returns the scope manager, creating it with the page's StartTagHelperWritingScope and
        /// EndTagHelperWritingScope. With these, output written by a tag helper body goes to a
        /// buffer the tag helper can read, not straight to the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                // Null check so the manager is built at most once per page instance; later calls
                // reuse the same one and its stack of open scopes.
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        /// <summary>
        /// Form tag helper for the page's single form. A fresh instance is created on each render
        /// in ExecuteAsync, then given its Method and an action URL before it runs.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        /// <summary>
        /// Companion helper for the same form. It writes anything other helpers queued for the end
        /// of the form just before the closing tag, so it must be on the same execution context as
        /// the form helper.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;

        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in document order: title, message partial, opening div, the form
        /// with its body, then the closing script. The form body is a lambda that assigns the
        /// locals Type, MDGType and MDGStereotype. The closing script is written only after the
        /// form output, so it sees the values the body set. Reordering these blocks would leave the
        /// script reading empty strings.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("\r\n");

            // Stores the localized "Title" resource of the Model controller's localizer in
            // ViewData, where any later code in the same request that reads ViewData["Title"] will
            // find it.
            ViewData["Title"] = ModelLocalizer["Title"];

            WriteLiteral("\r\n");

            // Renders the shared messages partial with Model.Message above the form, so any
            // message carried on the model appears before the inputs.
            Write(await Html.PartialAsync(GlobalCshtmlPages.Messages, Model.Message));

            WriteLiteral("\r\n\r\n");

            // These four locals start empty and are set inside the form body to the TranslateLabel
            // of the field rendered in a row. The closing script writes them into jQuery selectors
            // and string checks. Types that have no MDG rows leave MDGType as "", so the emitted
            // test if ("" !== "") is false in the browser and the MDG storage calls are skipped.
            // Name is assigned but not read by the script.
            string Name = "";
            string Type = "";
            string MDGType = "";
            string MDGStereotype = "";

            WriteLiteral("\r\n<div>\r\n    ");


            // Opens the form tag helper scope and supplies the body as an async lambda. The lambda
            // is not run here. It runs when the form's content is produced, at the latest when
            // SetOutputContentAsync is called below, and that happens before the form output and
            // the closing script are written.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "6f283928e06a55762c82ce3c3d0bd5a8e8bf97895ecdfd97668683ad0c25f98d9252", async() => {
                // Writes four hidden inputs named Guid, Kind, Type and View with the model's
                // current values, so the posted form identifies the same object and context.
                // Model.Type and Model.View are written through their string forms.
                WriteLiteral("\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 403, "\"", 431, 1);
                WriteAttributeValue("", 410, "Guid", 410, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 432, "\"", 453, 1);
                WriteAttributeValue("", 440, Model.Guid, 440, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 485, "\"", 513, 1);
                WriteAttributeValue("", 492, "Kind", 492, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 514, "\"", 535, 1);
                WriteAttributeValue("", 522, Model.Kind, 522, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 567, "\"", 595, 1);
                WriteAttributeValue("", 574, "Type", 574, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 596, "\"", 617, 1);
                WriteAttributeValue("", 604, Model.Type, 604, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n        <input type=\"hidden\"");
                BeginWriteAttribute("name", " name=\"", 649, "\"", 677, 1);
                WriteAttributeValue("", 656, "View", 656, 21, false);
                EndWriteAttribute();
                BeginWriteAttribute("value", " value=\"", 678, "\"", 699, 1);
                WriteAttributeValue("", 686, Model.View, 686, 13, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n\r\n\r\n");
                // Writes one hidden input per entry in Model.Keys, named with a "Keys." prefix and
                // the entry's key. For example, an entry with key Parent and value 7 becomes
                // name="Keys.Parent" value="7". An empty Keys collection writes no inputs.
                foreach (var k in Model.Keys)
                {
                    WriteLiteral("            <input type=\"hidden\"");
                    BeginWriteAttribute("name", " name=\"", 793, "\"", 816, 2);
                    WriteAttributeValue("", 800, "Keys.", 800, 5, true);
                    WriteAttributeValue("", 805, k.Key, 805, 11, false);
                    EndWriteAttribute();
                    BeginWriteAttribute("value", " value=\"", 817, "\"", 838, 1);
                    WriteAttributeValue("", 825, k.Value, 825, 13, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n");
                }

                WriteLiteral("\r\n        <div class=\"row\">\r\n            <div class=\"col-lg-3 col-12\">\r\n            </div>\r\n\r\n            <div class=\"col-lg-6 col-12\">\r\n                <div class=\"invalid-feedback\">\r\n                    ");
                // Renders the validation message stored under the model state key "ModelMV", with
                // the h6 p-2 classes, inside the invalid-feedback wrapper at the top of the form.
                Write(Html.ValidationMessage("ModelMV", new { @class = "h6 p-2" }));

                WriteLiteral("\r\n                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"col-lg-3 col-12\">\r\n            </div>\r\n\r\n            <div class=\"col-lg-6 col-12\">\r\n                <div class=\"mb-3 ip-field\">\r\n");
                // One descriptor variable is shared by every branch below. Each branch assigns a
                // new instance before using it, so no setting leaks from one row to the next. If
                // Model.Type matches no branch, the row stays empty and the variable is not read.
                CshtmlInformations CshtmlInformations;
                // The first row's field depends on Model.Type through a chain of sixteen type
                // checks. Each branch looks up that type's static Entity table with the key of its
                // main field, renders a label and a TextEdit partial, and records the label in
                // Name. Most types use the main field key of their own entity class; Package,
                // Element, Diagram, Attribute and Operation share ModelEntity.Name.
                if (Model.Type==ModelType.Package)
                {
                    // For a package, the name field is editable. The control kind (CshtmlType) and
                    // the label key (TranslateLabel) come from ModelObjectPackage.Entity under
                    // ModelEntity.Name, so changing that table changes this row without touching
                    // the view.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectPackage.Entity[ModelEntity.Name].CshtmlType,
                        TranslateLabel = ModelObjectPackage.Entity[ModelEntity.Name].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    // The label's for attribute and its text both come from TranslateLabel. The
                    // raw string is the for target, and the same string is the resource key passed
                    // to the Model controller's localizer for the visible text.
                    BeginWriteAttribute("for", " for=\"", 1896, "\"", 1938, 1);
                    WriteAttributeValue("", 1902, CshtmlInformations.TranslateLabel, 1902, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    // The TextEdit partial gets the descriptor, a starting value, the form field
                    // name and the model's full SelectList. The value is taken from
                    // Model.InputData when it has an entry under ModelEntity.Name; otherwise it is
                    // an empty string, so a missing key never throws here.
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntity.Name) ?Model.InputData[ModelEntity.Name] : "",
                        Name = ModelEntity.Name,
                        Lists = Model.SelectList
                    }));

                    // Keeps the label of the name field in the Name local. It follows the same
                    // pattern as the Type and MDG locals, which the script uses.
                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Element)
                {
                    // Element branch. It is identical in shape to the package one but reads
                    // ModelObjectElement.Entity, so elements can use a different control kind or
                    // label for their name.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectElement.Entity[ModelEntity.Name].CshtmlType,
                        TranslateLabel = ModelObjectElement.Entity[ModelEntity.Name].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 2989, "\"", 3031, 1);
                    WriteAttributeValue("", 2995, CshtmlInformations.TranslateLabel, 2995, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntity.Name) ?Model.InputData[ModelEntity.Name] : "",
                        Name = ModelEntity.Name,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Diagram)
                {
                    // Diagram branch, reading its descriptor from ModelObjectDiagram.Entity under
                    // the shared ModelEntity.Name key. Its value is prefilled from InputData under
                    // the same key.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectDiagram.Entity[ModelEntity.Name].CshtmlType,
                        TranslateLabel = ModelObjectDiagram.Entity[ModelEntity.Name].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 4082, "\"", 4124, 1);
                    WriteAttributeValue("", 4088, CshtmlInformations.TranslateLabel, 4088, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntity.Name) ?Model.InputData[ModelEntity.Name] : "",
                        Name = ModelEntity.Name,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Attribute)
                {
                    // Attribute branch, still keyed by ModelEntity.Name for the name row; its
                    // second row below uses ModelEntityAttribute.Type instead of the shared
                    // artefact type key.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectAttribute.Entity[ModelEntity.Name].CshtmlType,
                        TranslateLabel = ModelObjectAttribute.Entity[ModelEntity.Name].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 5185, "\"", 5227, 1);
                    WriteAttributeValue("", 5191, CshtmlInformations.TranslateLabel, 5191, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntity.Name) ?Model.InputData[ModelEntity.Name] : "",
                        Name = ModelEntity.Name,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Operation)
                {
                    // Operation branch. Its name row uses ModelEntity.Name like the other
                    // structural types, while its second row uses the operation's return field.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectOperation.Entity[ModelEntity.Name].CshtmlType,
                        TranslateLabel = ModelObjectOperation.Entity[ModelEntity.Name].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 6294, "\"", 6336, 1);
                    WriteAttributeValue("", 6300, CshtmlInformations.TranslateLabel, 6300, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntity.Name) ?Model.InputData[ModelEntity.Name] : "",
                        Name = ModelEntity.Name,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.TaggedValue)
                {
                    // For a tagged value, the first row is the Property field, not a name. Both
                    // the descriptor lookup and the InputData lookup use
                    // ModelEntityTaggedValue.Property, and the posted field carries that same
                    // name.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectTaggedValue.Entity[ModelEntityTaggedValue.Property].CshtmlType,
                        TranslateLabel = ModelObjectTaggedValue.Entity[ModelEntityTaggedValue.Property].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 7421, "\"", 7463, 1);
                    WriteAttributeValue("", 7427, CshtmlInformations.TranslateLabel, 7427, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityTaggedValue.Property) ?Model.InputData[ModelEntityTaggedValue.Property] : "",
                        Name = ModelEntityTaggedValue.Property,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Constraint)
                {
                    // Constraint branch, keyed by ModelEntityConstraint.Constraint for the
                    // descriptor, the starting value and the posted field name alike.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectConstraint.Entity[ModelEntityConstraint.Constraint].CshtmlType,
                        TranslateLabel = ModelObjectConstraint.Entity[ModelEntityConstraint.Constraint].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 8565, "\"", 8607, 1);
                    WriteAttributeValue("", 8571, CshtmlInformations.TranslateLabel, 8571, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityConstraint.Constraint) ?Model.InputData[ModelEntityConstraint.Constraint] : "",
                        Name = ModelEntityConstraint.Constraint,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Effort)
                {
                    // Effort branch, keyed by ModelEntityEffort.Effort; the row shows the effort
                    // text field with any value already in InputData.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectEffort.Entity[ModelEntityEffort.Effort].CshtmlType,
                        TranslateLabel = ModelObjectEffort.Entity[ModelEntityEffort.Effort].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 9684, "\"", 9726, 1);
                    WriteAttributeValue("", 9690, CshtmlInformations.TranslateLabel, 9690, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityEffort.Effort) ?Model.InputData[ModelEntityEffort.Effort] : "",
                        Name = ModelEntityEffort.Effort,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.File)
                {
                    // File branch, keyed by ModelEntityFile.FileName, so the first row of a file
                    // is its file name rather than a generic name.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectFile.Entity[ModelEntityFile.FileName].CshtmlType,
                        TranslateLabel = ModelObjectFile.Entity[ModelEntityFile.FileName].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 10773, "\"", 10815, 1);
                    WriteAttributeValue("", 10779, CshtmlInformations.TranslateLabel, 10779, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityFile.FileName) ? Model.InputData[ModelEntityFile.FileName] : "", Name = ModelEntityFile.FileName, Lists = Model.SelectList }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Issue)
                {
                    // Issue branch. The first row is the Problem field from
                    // ModelObjectIssue.Entity, prefilled from InputData under
                    // ModelEntityIssue.Problem when present.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectIssue.Entity[ModelEntityIssue.Problem].CshtmlType,
                        TranslateLabel = ModelObjectIssue.Entity[ModelEntityIssue.Problem].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 11865, "\"", 11907, 1);
                    WriteAttributeValue("", 11871, CshtmlInformations.TranslateLabel, 11871, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityIssue.Problem) ?Model.InputData[ModelEntityIssue.Problem] : "",
                        Name = ModelEntityIssue.Problem,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Metric)
                {
                    // Metric branch, keyed by ModelEntityMetric.Metric for the descriptor, the
                    // starting value and the posted name.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectMetric.Entity[ModelEntityMetric.Metric].CshtmlType,
                        TranslateLabel = ModelObjectMetric.Entity[ModelEntityMetric.Metric].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 12960, "\"", 13002, 1);
                    WriteAttributeValue("", 12966, CshtmlInformations.TranslateLabel, 12966, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityMetric.Metric) ?Model.InputData[ModelEntityMetric.Metric] : "",
                        Name = ModelEntityMetric.Metric,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Requirement)
                {
                    // Requirement branch, keyed by ModelEntityRequirement.Requirement; the
                    // descriptor comes from ModelObjectRequirement.Entity.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectRequirement.Entity[ModelEntityRequirement.Requirement].CshtmlType,
                        TranslateLabel = ModelObjectRequirement.Entity[ModelEntityRequirement.Requirement].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 14090, "\"", 14132, 1);
                    WriteAttributeValue("", 14096, CshtmlInformations.TranslateLabel, 14096, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityRequirement.Requirement) ?Model.InputData[ModelEntityRequirement.Requirement] : "",
                        Name = ModelEntityRequirement.Requirement,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Resource)
                {
                    // Resource branch, keyed by ModelEntityResource.Resource. Its second row below
                    // is the Role field rather than a type.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectResource.Entity[ModelEntityResource.Resource].CshtmlType,
                        TranslateLabel = ModelObjectResource.Entity[ModelEntityResource.Resource].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 15229, "\"", 15271, 1);
                    WriteAttributeValue("", 15235, CshtmlInformations.TranslateLabel, 15235, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityResource.Resource) ?Model.InputData[ModelEntityResource.Resource] : "",
                        Name = ModelEntityResource.Resource,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Risk)
                {
                    // Risk branch, keyed by ModelEntityRisk.Risk, using the descriptor in
                    // ModelObjectRisk.Entity.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectRisk.Entity[ModelEntityRisk.Risk].CshtmlType,
                        TranslateLabel = ModelObjectRisk.Entity[ModelEntityRisk.Risk].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 16322, "\"", 16364, 1);
                    WriteAttributeValue("", 16328, CshtmlInformations.TranslateLabel, 16328, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityRisk.Risk) ?Model.InputData[ModelEntityRisk.Risk] : "",
                        Name = ModelEntityRisk.Risk,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Scenario)
                {
                    // Scenario branch, keyed by ModelEntityScenario.Scenario for label, value and
                    // field name.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectScenario.Entity[ModelEntityScenario.Scenario].CshtmlType,
                        TranslateLabel = ModelObjectScenario.Entity[ModelEntityScenario.Scenario].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 17419, "\"", 17461, 1);
                    WriteAttributeValue("", 17425, CshtmlInformations.TranslateLabel, 17425, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityScenario.Scenario) ?Model.InputData[ModelEntityScenario.Scenario] : "",
                        Name = ModelEntityScenario.Scenario,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Test)
                {
                    // Test branch, the last type checked in this chain. It is keyed by
                    // ModelEntityTest.Test; any Model.Type beyond these sixteen leaves the row
                    // empty.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectTest.Entity[ModelEntityTest.Test].CshtmlType,
                        TranslateLabel = ModelObjectTest.Entity[ModelEntityTest.Test].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 18512, "\"", 18554, 1);
                    WriteAttributeValue("", 18518, CshtmlInformations.TranslateLabel, 18518, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityTest.Test) ?Model.InputData[ModelEntityTest.Test] : "",
                        Name = ModelEntityTest.Test,
                        Lists = Model.SelectList
                    }));

                    Name = CshtmlInformations.TranslateLabel;
                }

                // Closes the first row and writes a divider row, then starts the opening div of
                // the second row, whose class is set next.
                WriteLiteral("                </div>\r\n            </div>\r\n        </div>\r\n\r\n        <div class=\"row\">\r\n            <div class=\"col-lg-3 col-12\">\r\n            </div>\r\n\r\n            <div class=\"col-lg-6 col-12\">\r\n                <hr />\r\n            </div>\r\n        </div>\r\n\r\n        <div");
                BeginWriteAttribute("class", " class=\"", 19338, "\"", 19400, 2);
                WriteAttributeValue("", 19346, "row", 19346, 3, true);
                // The second row's class is "row d-none" for a package and "row " for every other
                // type. The package's type field is still written into the form, only hidden.
                WriteAttributeValue(" ", 19349, Model.Type==ModelType.Package ?"d-none" : "", 19350, 50, false);
                EndWriteAttribute();
                WriteLiteral(">\r\n            <div class=\"col-lg-3 col-12\">\r\n            </div>\r\n\r\n            <div class=\"col-lg-6 col-12\">\r\n                <div class=\"mb-3 ip-field\">\r\n");
                // The second row holds the type-like field, chosen by the same sixteen-way chain.
                // Each branch stores its field's TranslateLabel in the Type local. The closing
                // script uses that as the jQuery id of the field whose value it restores and
                // saves.
                if (Model.Type == ModelType.Package)
                {
                    // For a package, the type field is not editable and its value is always the
                    // literal "Package", whatever InputData holds. Its descriptor comes from
                    // ModelObjectPackage.Entity under ModelEntityArtefact.Type.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = false,
                        CshtmlType = ModelObjectPackage.Entity[ModelEntityArtefact.Type].CshtmlType,
                        TranslateLabel = ModelObjectPackage.Entity[ModelEntityArtefact.Type].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 20083, "\"", 20125, 1);
                    WriteAttributeValue("", 20089, CshtmlInformations.TranslateLabel, 20089, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = "Package",
                        Name = ModelEntityArtefact.Type,
                        Lists = Model.SelectList
                    }));

                    // Type is set even for packages. The click handler therefore also stores the
                    // hidden package type field's value under the Package key in localStorage.
                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Element)
                {
                    // For an element, the type field uses ModelEntityArtefact.Type from the
                    // element table. The MDG script below watches this field: a chosen value hides
                    // the MDG rows and shows the info message instead.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectElement.Entity[ModelEntityArtefact.Type].CshtmlType,
                        TranslateLabel = ModelObjectElement.Entity[ModelEntityArtefact.Type].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 21085, "\"", 21127, 1);
                    WriteAttributeValue("", 21091, CshtmlInformations.TranslateLabel, 21091, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityArtefact.Type) ? Model.InputData[ModelEntityArtefact.Type] : "", Name = ModelEntityArtefact.Type, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Diagram)
                {
                    // Diagram type row, using ModelEntityArtefact.Type from the diagram table.
                    // Like the element row, it drives the MDG rows through the diagram script.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectDiagram.Entity[ModelEntityArtefact.Type].CshtmlType,
                        TranslateLabel = ModelObjectDiagram.Entity[ModelEntityArtefact.Type].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 22178, "\"", 22220, 1);
                    WriteAttributeValue("", 22184, CshtmlInformations.TranslateLabel, 22184, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityArtefact.Type) ? Model.InputData[ModelEntityArtefact.Type] : "", Name = ModelEntityArtefact.Type, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Attribute)
                {
                    // Attribute type row, keyed by ModelEntityAttribute.Type rather than the
                    // artefact key used by packages, elements and diagrams.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectAttribute.Entity[ModelEntityAttribute.Type].CshtmlType,
                        TranslateLabel = ModelObjectAttribute.Entity[ModelEntityAttribute.Type].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 23281, "\"", 23323, 1);
                    WriteAttributeValue("", 23287, CshtmlInformations.TranslateLabel, 23287, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityAttribute.Type) ?Model.InputData[ModelEntityAttribute.Type] : "",
                        Name = ModelEntityAttribute.Type,
                        Lists = Model.SelectList
                    }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Operation)
                {
                    // For an operation, the second row is the return field
                    // (ModelEntityOperation.Return). Type therefore holds that field's label, and
                    // the return value is what gets remembered in localStorage.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectOperation.Entity[ModelEntityOperation.Return].CshtmlType,
                        TranslateLabel = ModelObjectOperation.Entity[ModelEntityOperation.Return].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 24394, "\"", 24436, 1);
                    WriteAttributeValue("", 24400, CshtmlInformations.TranslateLabel, 24400, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityOperation.Return) ? Model.InputData[ModelEntityOperation.Return] : "", Name = ModelEntityOperation.Return, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.TaggedValue)
                {
                    // For a tagged value, the second row is its Value field. The stored "Type"
                    // entry in localStorage for tagged values is therefore the last entered value.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectTaggedValue.Entity[ModelEntityTaggedValue.Value].CshtmlType,
                        TranslateLabel = ModelObjectTaggedValue.Entity[ModelEntityTaggedValue.Value].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 25521, "\"", 25563, 1);
                    WriteAttributeValue("", 25527, CshtmlInformations.TranslateLabel, 25527, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityTaggedValue.Value) ? Model.InputData[ModelEntityTaggedValue.Value] : "", Name = ModelEntityTaggedValue.Value, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Constraint)
                {
                    // Constraint type row, keyed by ModelEntityConstraint.ConstraintType and
                    // prefilled from InputData under the same key.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectConstraint.Entity[ModelEntityConstraint.ConstraintType].CshtmlType,
                        TranslateLabel = ModelObjectConstraint.Entity[ModelEntityConstraint.ConstraintType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 26664, "\"", 26706, 1);
                    WriteAttributeValue("", 26670, CshtmlInformations.TranslateLabel, 26670, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit
                    {
                        Informations = CshtmlInformations,
                        Value = Model.InputData.ContainsKey(ModelEntityConstraint.ConstraintType) ?Model.InputData[ModelEntityConstraint.ConstraintType] : "",
                        Name = ModelEntityConstraint.ConstraintType,
                        Lists = Model.SelectList
                    }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Effort)
                {
                    // Effort type row, keyed by ModelEntityEffort.EffortType, with the list of
                    // options taken from Model.SelectList by the partial.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectEffort.Entity[ModelEntityEffort.EffortType].CshtmlType,
                        TranslateLabel = ModelObjectEffort.Entity[ModelEntityEffort.EffortType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 27803, "\"", 27845, 1);
                    WriteAttributeValue("", 27809, CshtmlInformations.TranslateLabel, 27809, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityEffort.EffortType) ? Model.InputData[ModelEntityEffort.EffortType] : "", Name = ModelEntityEffort.EffortType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.File)
                {
                    // File type row, keyed by ModelEntityFile.Type.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectFile.Entity[ModelEntityFile.Type].CshtmlType,
                        TranslateLabel = ModelObjectFile.Entity[ModelEntityFile.Type].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 28896, "\"", 28938, 1);
                    WriteAttributeValue("", 28902, CshtmlInformations.TranslateLabel, 28902, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityFile.Type) ? Model.InputData[ModelEntityFile.Type] : "", Name = ModelEntityFile.Type, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Issue)
                {
                    // Issue type row, keyed by ModelEntityIssue.ProblemType. It is the only
                    // editable branch whose fallback value is not empty.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectIssue.Entity[ModelEntityIssue.ProblemType].CshtmlType,
                        TranslateLabel = ModelObjectIssue.Entity[ModelEntityIssue.ProblemType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 29984, "\"", 30026, 1);
                    WriteAttributeValue("", 29990, CshtmlInformations.TranslateLabel, 29990, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    // When InputData has no ProblemType entry, the field starts as "Issue" instead
                    // of "". A first-time issue form therefore opens with that type chosen.
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityIssue.ProblemType) ? Model.InputData[ModelEntityIssue.ProblemType] : "Issue", Name = ModelEntityIssue.ProblemType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Metric)
                {
                    // Metric type row, keyed by ModelEntityMetric.MetricType.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectMetric.Entity[ModelEntityMetric.MetricType].CshtmlType,
                        TranslateLabel = ModelObjectMetric.Entity[ModelEntityMetric.MetricType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 31104, "\"", 31146, 1);
                    WriteAttributeValue("", 31110, CshtmlInformations.TranslateLabel, 31110, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityMetric.MetricType) ? Model.InputData[ModelEntityMetric.MetricType] : "", Name = ModelEntityMetric.MetricType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Requirement)
                {
                    // Requirement type row, keyed by ModelEntityRequirement.ReqType.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectRequirement.Entity[ModelEntityRequirement.ReqType].CshtmlType,
                        TranslateLabel = ModelObjectRequirement.Entity[ModelEntityRequirement.ReqType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 32238, "\"", 32280, 1);
                    WriteAttributeValue("", 32244, CshtmlInformations.TranslateLabel, 32244, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityRequirement.ReqType) ? Model.InputData[ModelEntityRequirement.ReqType] : "", Name = ModelEntityRequirement.ReqType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Resource)
                {
                    // For a resource, the second row is the Role field (ModelEntityResource.Role),
                    // so Type records the role field's label.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectResource.Entity[ModelEntityResource.Role].CshtmlType,
                        TranslateLabel = ModelObjectResource.Entity[ModelEntityResource.Role].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 33357, "\"", 33399, 1);
                    WriteAttributeValue("", 33363, CshtmlInformations.TranslateLabel, 33363, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityResource.Role) ? Model.InputData[ModelEntityResource.Role] : "", Name = ModelEntityResource.Role, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Risk)
                {
                    // Risk type row, keyed by ModelEntityRisk.RiskType.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectRisk.Entity[ModelEntityRisk.RiskType].CshtmlType,
                        TranslateLabel = ModelObjectRisk.Entity[ModelEntityRisk.RiskType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 34446, "\"", 34488, 1);
                    WriteAttributeValue("", 34452, CshtmlInformations.TranslateLabel, 34452, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityRisk.RiskType) ? Model.InputData[ModelEntityRisk.RiskType] : "", Name = ModelEntityRisk.RiskType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Scenario)
                {
                    // Scenario type row, keyed by ModelEntityScenario.ScenarioType.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectScenario.Entity[ModelEntityScenario.ScenarioType].CshtmlType,
                        TranslateLabel = ModelObjectScenario.Entity[ModelEntityScenario.ScenarioType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 35563, "\"", 35605, 1);
                    WriteAttributeValue("", 35569, CshtmlInformations.TranslateLabel, 35569, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityScenario.ScenarioType) ? Model.InputData[ModelEntityScenario.ScenarioType] : "", Name = ModelEntityScenario.ScenarioType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }
                else if (Model.Type == ModelType.Test)
                {
                    // Test type row, keyed by ModelEntityTest.TestType, the last branch of the
                    // second chain.
                    CshtmlInformations = new CshtmlInformations
                    {
                        IsEditable = true,
                        CshtmlType = ModelObjectTest.Entity[ModelEntityTest.TestType].CshtmlType,
                        TranslateLabel = ModelObjectTest.Entity[ModelEntityTest.TestType].TranslateLabel
                    };

                    WriteLiteral("                        <label");
                    BeginWriteAttribute("for", " for=\"", 36676, "\"", 36718, 1);
                    WriteAttributeValue("", 36682, CshtmlInformations.TranslateLabel, 36682, 36, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            ");
                    Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                    WriteLiteral("\r\n                        </label>\r\n");
                    Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityTest.TestType) ? Model.InputData[ModelEntityTest.TestType] : "", Name = ModelEntityTest.TestType, Lists = Model.SelectList }));

                    Type = CshtmlInformations.TranslateLabel;
                }

                WriteLiteral("                </div>\r\n            </div>\r\n        </div>\r\n\r\n");
                // The MDG technology block is written only for elements and diagrams. For every
                // other type, MDGType and MDGStereotype stay empty, and the closing script's MDG
                // branches evaluate to false.
                if (Model.Type == ModelType.Element || Model.Type == ModelType.Diagram)
                {
                    WriteLiteral("            <div class=\"row\">\r\n                <div class=\"col-lg-3 col-12\">\r\n                </div>\r\n\r\n                <div class=\"col-lg-6 col-12\">\r\n                    <hr />\r\n                </div>\r\n            </div>\r\n");
                    // Both MDG rows carry the addMDG class, so the script can hide or show them
                    // together with one selector.
                    WriteLiteral("            <div class=\"row addMDG\">\r\n                <div class=\"col-lg-3 col-12\">\r\n                </div>\r\n\r\n                <div class=\"col-lg-6 col-12\">\r\n                    <div class=\"mb-3 ip-field\">\r\n");
                    if (Model.Type == ModelType.Element)
                    {
                        // For an element, the technology name field comes from
                        // ModelObjectElement.Entity under ModelEntityElement.MDGTechnologyName. It
                        // receives Model.SelectList like the other rows.
                        CshtmlInformations = new CshtmlInformations
                        {
                            IsEditable = true,
                            CshtmlType = ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyName].CshtmlType,
                            TranslateLabel = ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyName].TranslateLabel
                        };

                        WriteLiteral("                            <label");
                        BeginWriteAttribute("for", " for=\"", 38417, "\"", 38459, 1);
                        WriteAttributeValue("", 38423, CshtmlInformations.TranslateLabel, 38423, 36, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                ");
                        Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                        WriteLiteral("\r\n                            </label>\r\n");
                        Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityElement.MDGTechnologyName) ? Model.InputData[ModelEntityElement.MDGTechnologyName] : "", Name = ModelEntityElement.MDGTechnologyName, Lists = Model.SelectList }));

                        // MDGType holds the technology name field's label. The closing script uses
                        // it both as a jQuery id and as the non-empty check that turns on MDG
                        // storage.
                        MDGType = CshtmlInformations.TranslateLabel;
                    }
                    else if (Model.Type == ModelType.Diagram)
                    {
                        // Diagram counterpart of the technology name field, using
                        // ModelEntityDiagram.MDGTechnologyName in the diagram table.
                        CshtmlInformations = new CshtmlInformations
                        {
                            IsEditable = true,
                            CshtmlType = ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyName].CshtmlType,
                            TranslateLabel = ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyName].TranslateLabel
                        };

                        WriteLiteral("                            <label");
                        BeginWriteAttribute("for", " for=\"", 39634, "\"", 39676, 1);
                        WriteAttributeValue("", 39640, CshtmlInformations.TranslateLabel, 39640, 36, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                ");
                        Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                        WriteLiteral("\r\n                            </label>\r\n");
                        Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityDiagram.MDGTechnologyName) ? Model.InputData[ModelEntityDiagram.MDGTechnologyName] : "", Name = ModelEntityDiagram.MDGTechnologyName, Lists = Model.SelectList }));

                        // For diagrams, MDGType is likewise set to the technology name field's
                        // label.
                        MDGType = CshtmlInformations.TranslateLabel;
                    }

                    WriteLiteral("                    </div>\r\n                </div>\r\n            </div>\r\n");
                    WriteLiteral("            <div class=\"row addMDG\">\r\n                <div class=\"col-lg-3 col-12\">\r\n                </div>\r\n\r\n                <div class=\"col-lg-6 col-12\">\r\n                    <div class=\"mb-3 ip-field\">\r\n");
                    if (Model.Type == ModelType.Element)
                    {
                        // The technology type field is given no Lists value. Its options are
                        // filled in the browser by the change handler on the technology name
                        // field, from the JSON written into the script.
                        CshtmlInformations = new CshtmlInformations
                        {
                            IsEditable = true,
                            CshtmlType = ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyType].CshtmlType,
                            TranslateLabel = ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyType].TranslateLabel
                        };

                        WriteLiteral("                            <label");
                        BeginWriteAttribute("for", " for=\"", 41128, "\"", 41170, 1);
                        WriteAttributeValue("", 41134, CshtmlInformations.TranslateLabel, 41134, 36, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                ");
                        Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                        WriteLiteral("\r\n                            </label>\r\n");
                        Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityElement.MDGTechnologyType) ? Model.InputData[ModelEntityElement.MDGTechnologyType] : "", Name = ModelEntityElement.MDGTechnologyType }));

                        // MDGStereotype holds the technology type field's label. The closing
                        // script restores and saves that field's value under the "MDGStereotype"
                        // key.
                        MDGStereotype = CshtmlInformations.TranslateLabel;
                    }
                    else if (Model.Type == ModelType.Diagram)
                    {
                        // Diagram counterpart of the technology type field, using
                        // ModelEntityDiagram.MDGTechnologyType and likewise no server-side list.
                        CshtmlInformations = new CshtmlInformations
                        {
                            IsEditable = true,
                            CshtmlType = ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyType].CshtmlType,
                            TranslateLabel = ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyType].TranslateLabel
                        };

                        WriteLiteral("                            <label");
                        BeginWriteAttribute("for", " for=\"", 42325, "\"", 42367, 1);
                        WriteAttributeValue("", 42331, CshtmlInformations.TranslateLabel, 42331, 36, false);
                        EndWriteAttribute();
                        WriteLiteral(">\r\n                                ");
                        Write(ModelLocalizer[CshtmlInformations.TranslateLabel]);

                        WriteLiteral("\r\n                            </label>\r\n");
                        Write(await Html.PartialAsync(GlobalCshtmlPages.TextEdit, new CshtmlTextEdit { Informations = CshtmlInformations, Value = Model.InputData.ContainsKey(ModelEntityDiagram.MDGTechnologyType) ? Model.InputData[ModelEntityDiagram.MDGTechnologyType] : "", Name = ModelEntityDiagram.MDGTechnologyType }));

                        MDGStereotype = CshtmlInformations.TranslateLabel;
                    }

                    WriteLiteral("                    </div>\r\n                </div>\r\n            </div>\r\n");
                    // The info box with id addMDG-message shows the view-localized "MDGTechnology"
                    // text. The script shows it whenever the MDG rows are hidden, and hides it
                    // when they are shown.
                    WriteLiteral("            <div id=\"addMDG-message\">\r\n                <div class=\"row\">\r\n                    <div class=\"col-lg-3 col-12\">\r\n                    </div>\r\n\r\n                    <div class=\"col-lg-6 col-12\">\r\n                        <div class=\"alert alert-info text-center\">\r\n                            <div class=\"btn-group\">\r\n                                <div>\r\n                                    <i class=\"fad fa-info-circle\"></i>\r\n                                </div>\r\n\r\n                                <span class=\"ps-3 pe-3\">\r\n                                    ");
                    Write(Localizer["MDGTechnology"]);

                    WriteLiteral("\r\n                                </span>\r\n                            </div>\r\n                        </div>\r\n                    </div>\r\n                </div>\r\n            </div>\r\n");
                    // Writes the inline script for the MDG rows; the element and diagram versions
                    // differ only in which entity table supplies the field ids. The script's ready
                    // handler sits earlier in the page than the closing script's, so jQuery runs
                    // it first and its change handlers exist before the closing script triggers
                    // change().
                    if (Model.Type == ModelType.Element)
                    {
                        // On load, if the type field already has a value, the MDG rows are hidden;
                        // otherwise only the info message is hidden. The type field's id is its
                        // TranslateLabel from the element table.
                        WriteLiteral("                <script>\r\n                    $(document).ready(function () {\r\n                        if ($(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityArtefact.Type].TranslateLabel);

                        WriteLiteral("\").val() != \"\") {\r\n                            $(\".addMDG\").addClass(\"d-none\");\r\n                        } else {\r\n                            $(\"#addMDG-message\").addClass(\"d-none\");\r\n                        }\r\n\r\n                        $(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityArtefact.Type].TranslateLabel);

                        // On a change of the type field, an empty value shows the MDG rows and
                        // hides the message, and any other value does the reverse. For example,
                        // choosing a type hides both addMDG rows and shows the message.
                        WriteLiteral("\").change(function () {\r\n                            if ($(this).val() === \"\") {\r\n                                $(\".addMDG\").removeClass(\"d-none\");\r\n                                $(\"#addMDG-message\").addClass(\"d-none\");\r\n                            } else {\r\n                                $(\".addMDG\").addClass(\"d-none\");\r\n                                $(\"#addMDG-message\").removeClass(\"d-none\");\r\n                            }\r\n                        });\r\n\r\n                        $(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyName].TranslateLabel);

                        // On a change of the technology name to a non-empty value, the technology
                        // type list is emptied and rebuilt from the serialized list. Only keys
                        // that start with the chosen name plus "::" are kept: with name Tech, a
                        // key Tech::Task stays and Other::Task is skipped. Each kept entry becomes
                        // an option whose value is the key and whose text is the value.
                        WriteLiteral("\").change(function () {\r\n                            if ($(this).val() !== \"\") {\r\n                                $(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyType].TranslateLabel);

                        WriteLiteral("\").empty();\r\n\r\n                                $.each(");
                        // The SelectList entry for the technology type is serialized with the
                        // HtmlEmbedded JSON options and written through Html.Raw. It thus appears
                        // as a JavaScript object literal instead of HTML-encoded text, which
                        // $.each then walks as key/value pairs.
                        Write(Html.Raw(JsonSerializer.Serialize(Model.SelectList[ModelEntityElement.MDGTechnologyType], EaInfoportT3.Extensions.JsonDefaults.HtmlEmbedded)));

                        WriteLiteral(", function (key, value) {\r\n                                    if (key.startsWith($(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyName].TranslateLabel);

                        WriteLiteral("\").val() + \"::\")) {\r\n                                        $(\"#");
                        Write(ModelObjectElement.Entity[ModelEntityElement.MDGTechnologyType].TranslateLabel);

                        WriteLiteral("\").append(\"<option value=\\\"\" + key + \"\\\">\" + value + \"</option>\");\r\n                                    }\r\n                                });\r\n                            }\r\n                        });\r\n                    });\r\n                </script>\r\n");
                    } else if (Model.Type == ModelType.Diagram)
                    {
                        // Diagram version of the same script, with every id taken from
                        // ModelObjectDiagram.Entity. The load, show/hide and filtering rules are
                        // the same as for elements.
                        WriteLiteral("                <script>\r\n                    $(document).ready(function () {\r\n                        if ($(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityArtefact.Type].TranslateLabel);

                        WriteLiteral("\").val() != \"\") {\r\n                            $(\".addMDG\").addClass(\"d-none\");\r\n                        } else {\r\n                            $(\"#addMDG-message\").addClass(\"d-none\");\r\n                        }\r\n\r\n                        $(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityArtefact.Type].TranslateLabel);

                        WriteLiteral("\").change(function () {\r\n                            if ($(this).val() == \"\") {\r\n                                $(\".addMDG\").removeClass(\"d-none\");\r\n                                $(\"#addMDG-message\").addClass(\"d-none\");\r\n                            } else {\r\n                                $(\".addMDG\").addClass(\"d-none\");\r\n                                $(\"#addMDG-message\").removeClass(\"d-none\");\r\n                            }\r\n                        });\r\n\r\n                        $(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyName].TranslateLabel);

                        WriteLiteral("\").change(function () {\r\n                            if ($(this).val() !== \"\") {\r\n                                $(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyType].TranslateLabel);

                        WriteLiteral("\").empty();\r\n\r\n                                $.each(");
                        // Serializes the diagram's technology type list in the same way, from
                        // Model.SelectList under ModelEntityDiagram.MDGTechnologyType.
                        Write(Html.Raw(JsonSerializer.Serialize(Model.SelectList[ModelEntityDiagram.MDGTechnologyType], EaInfoportT3.Extensions.JsonDefaults.HtmlEmbedded)));

                        WriteLiteral(", function (key, value) {\r\n                                    if (key.startsWith($(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyName].TranslateLabel);

                        WriteLiteral("\").val() + \"::\")) {\r\n                                        $(\"#");
                        Write(ModelObjectDiagram.Entity[ModelEntityDiagram.MDGTechnologyType].TranslateLabel);

                        WriteLiteral("\").append(\"<option value=\\\"\" + key + \"\\\">\" + value + \"</option>\");\r\n                                    }\r\n                                });\r\n                            }\r\n                        });\r\n                    });\r\n                </script>\r\n");
                    }
                }

                WriteLiteral("\r\n        <div class=\"row\">\r\n            <div class=\"col-lg-3\">\r\n            </div>\r\n\r\n            <div class=\"col-lg-6\">\r\n                <div class=\"mb-3 ip-field float-start\">\r\n");
                // The Back link's route depends on whether View and Type are zero. For example,
                // View 0 with a non-zero Type builds a repository route with Guid and the Type as
                // an int. Non-zero View and Type add the view. A non-zero View with Type 0 uses
                // Guid and View. Both zero fall back to Guid alone.
                if (Model.View == 0 && Model.Type != 0)
                {
                    WriteLiteral("                        <a class=\"btn btn-white text-dark\"");
                    BeginWriteAttribute("href", " href=\"", 48308, "\"", 48448, 1);
                    // Type is cast to int for the route object, so the link carries the numeric
                    // type rather than its name.
                    WriteAttributeValue("", 48315, Url.Action("Index", "Repository", new RepositoryRouteWithType<string, int>(Model.Guid, (int)Model.Type)), 48315, 133, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
                    Write(SharedLocalizer["Back"]);

                    WriteLiteral("\r\n                        </a>\r\n");
                } else if (Model.View != 0 && Model.Type != 0)
                {
                    WriteLiteral("                        <a class=\"btn btn-white text-dark\"");
                    BeginWriteAttribute("href", " href=\"", 48742, "\"", 48894, 1);
                    // Route values carry Guid, View and the numeric Type, so going back returns to
                    // the same view and type in the repository index.
                    WriteAttributeValue("", 48749, Url.Action("Index", "Repository", new RepositoryRouteWithViewAndType<string, int, int>(Model.Guid, Model.View, (int)Model.Type)), 48749, 145, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
                    Write(SharedLocalizer["Back"]);

                    WriteLiteral("\r\n                        </a>\r\n");
                } else if (Model.View != 0 && Model.Type == 0)
                {
                    WriteLiteral("                        <a class=\"btn btn-white text-dark\"");
                    BeginWriteAttribute("href", " href=\"", 49188, "\"", 49313, 1);
                    // With no type but a view, the link keeps only Guid and View.
                    WriteAttributeValue("", 49195, Url.Action("Index", "Repository", new GuidViewRouteValues<string, int>(Model.Guid, Model.View)), 49195, 118, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
                    Write(SharedLocalizer["Back"]);

                    WriteLiteral("\r\n                        </a>\r\n");
                } else
                {
                    WriteLiteral("                        <a class=\"btn btn-white text-dark\"");
                    BeginWriteAttribute("href", " href=\"", 49567, "\"", 49680, 1);
                    // This branch handles View 0 with Type 0; the link goes to the repository
                    // index for the Guid only.
                    WriteAttributeValue("", 49574, Url.Action("Index", "Repository", new GuidRouteValue2<string>(Model.Guid)), 49574, 106, false);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                            <i class=\"fad fa-arrow-left\"></i> ");
                    Write(SharedLocalizer["Back"]);

                    WriteLiteral("\r\n                        </a>\r\n");
                }

                // The Create button has type="button", so pressing it does not submit the form by
                // itself. Submission happens only in the click handler bound by id
                // SaveDynamicDetailBtn, after the chosen values are written to localStorage.
                WriteLiteral("                </div>\r\n\r\n                <div class=\"mb-3 ip-field float-end\">\r\n                    <button class=\"btn btn-success\" id=\"SaveDynamicDetailBtn\" type=\"button\">\r\n                        <i class=\"fad fa-plus-square\"></i> ");
                Write(SharedLocalizer["Create"]);

                WriteLiteral("\r\n                    </button>\r\n                </div>\r\n            </div>\r\n        </div>\r\n        ");
                // Writes the antiforgery token inside the form, so it is posted together with the
                // fields to AddData.
                Write(Html.AntiForgeryToken());

                WriteLiteral("\r\n    ");
            }
            );
            // Both tag helpers are created and added to the form's context before it runs, so the
            // runner processes them together for the one form element.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            // The action attribute is a single value built from Url.Action for AddData on the
            // Model controller, added through the context so the form helper sees it as the
            // element's action.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "action", 1, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            AddHtmlAttributeValue("", 278, Url.Action("AddData", "Model"), 278, 79, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Uses the shared static method attribute both to set the form helper's Method to
            // "post" and to keep method="post" in the element's attributes.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_0.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_0);
            // Runs the form helpers. They may change the output's attributes or content before it
            // is written.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, SetOutputContentAsync runs the body lambda and
            // captures its output as the form's content. At this point the Type, MDGType and
            // MDGStereotype locals get their values.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished form element; everything the body wrote ends up here, not at the
            // point where the scope was opened.
            Write(__tagHelperExecutionContext.Output);
            // Ends the form scope and restores the previous execution context, keeping Begin/End
            // pairs balanced for any later tag helper.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            // Opens the closing script. It is written after the form, so the labels stored in the
            // locals during the body are already set.
            WriteLiteral("\r\n\r\n\r\n</div>\r\n\r\n\r\n<script>\r\n    $(document).ready(function () {\r\n");
            // Restoring saved values is emitted only for elements and diagrams; for other types
            // the script only saves on click. The type field's value is read back from
            // localStorage under a key built from the type name, such as
            // Model.Add["Element"]["Type"]. Calling change() then reruns the MDG show/hide
            // handler.
            if (Model.Type == ModelType.Element || Model.Type == ModelType.Diagram)
            {
                WriteLiteral("\r\n                    $(\"#");
                Write(Type);

                WriteLiteral("\").val(localStorage.getItem(\'Model.Add[\"");
                Write(Model.Type);

                // This check is decided in the browser on the literal label text: for elements and
                // diagrams MDGType is the technology name label, so the restore runs.
                WriteLiteral("\"][\"Type\"]\')).change();\r\n\r\n                            if (\"");
                Write(MDGType);

                WriteLiteral("\" !== \"\") {\r\n                        $(\"#");
                Write(MDGType);

                WriteLiteral("\").val(localStorage.getItem(\'Model.Add[\"");
                Write(Model.Type);

                // The technology name is restored and changed first, so its handler rebuilds the
                // technology type options. Only then is the stored technology type value applied,
                // which can only select an option that now exists.
                WriteLiteral("\"][\"MDGType\"]\')).change();\r\n                        $(\"#");
                // The stored MDGStereotype value is applied to the technology type field, followed
                // by change() so any handlers on that field run as well.
                Write(MDGStereotype);

                WriteLiteral("\").val(localStorage.getItem(\'Model.Add[\"");
                Write(Model.Type);

                WriteLiteral("\"][\"MDGStereotype\"]\')).change();\r\n                            }\r\n                ");
            }
            // The click handler saves the current type field value under Model.Add[type]["Type"],
            // using the same key format the restore code reads. For example, an issue saves under
            // Model.Add["Issue"]["Type"].
            WriteLiteral("\r\n            $(\"#SaveDynamicDetailBtn\").on(\"click\", function () {\r\n                            localStorage.setItem(\'Model.Add[\"");
            Write(Model.Type);

            WriteLiteral("\"][\"Type\"]\', $(\"#");
            Write(Type);

            WriteLiteral("\").val());\r\n\r\n                            if (\"");
            // The technology name and type values are saved only when MDGType is non-empty, which
            // only happens for elements and diagrams. Other types never write the MDG keys.
            Write(MDGType);

            WriteLiteral("\"  !== \"\") {\r\n                                localStorage.setItem(\'Model.Add[\"");
            Write(Model.Type);

            WriteLiteral("\"][\"MDGType\"]\', $(\"#");
            Write(MDGType);

            WriteLiteral("\").val());\r\n                                localStorage.setItem(\'Model.Add[\"");
            Write(Model.Type);

            WriteLiteral("\"][\"MDGStereotype\"]\', $(\"#");
            Write(MDGStereotype);

            // Submits the enclosing form after saving, so the post to AddData happens only once
            // localStorage has been updated.
            WriteLiteral("\").val());\r\n                            }\r\n\r\n                $(this).closest(\"form\").submit();\r\n                        });\r\n                    });\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties below are filled by dependency injection through RazorInjectAttribute
        /// when the page is activated. The default! initializers only satisfy nullable checks and
        /// are replaced before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<LicenseController> LicenseLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AuditController> AuditLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> ValidatorLocalizer { get; private set; } = default!;
        /// <summary>
        /// Shared localizer supplies the Back link text and the Create button text.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SharedResource> SharedLocalizer { get; private set; } = default!;
        /// <summary>
        /// Localizer for the Model controller supplies the page title and every field label, each
        /// looked up by its TranslateLabel string.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelController> ModelLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<TreeController> TreeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ViewController> ViewLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<SearchController> SearchLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ModelSetupController> ModelSetupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageUserController> ManageUserLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRepoController> ManageRepoLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageRoleController> ManageRoleLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageGroupController> ManageGroupLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageADController> ManageADLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ManageController> ManageLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<HomeController> HomeLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<DynamicDetailController> DynamicDetailLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<CalvoviaController> CalvoviaLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<AccountController> AccountLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IHtmlLocalizer<ApplicationRoles> ApplicationRolesLocalizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.SignInManager<ApplicationUser> SignInManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Identity.UserManager<ApplicationUser> UserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Calvovia.AspNetCore.Identity.ApplicationUserManager ApplicationUserManager { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.Extensions.Configuration.IConfiguration Configuration { get; private set; } = default!;
        /// <summary>
        /// View localizer resolves resources for this view; here it supplies the "MDGTechnology"
        /// info text.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Localization.IViewLocalizer Localizer { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::EaInfoportT3.Services.Licence PortalLicence { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        /// <summary>
        /// Builds the form's action URL and the Back link URLs from route values.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; } = default!;
        /// <summary>
        /// Typed HTML helper for partial rendering, the validation message, the antiforgery token
        /// and the raw JSON written into the MDG script.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<Calvovia.AspNetCore.Model.ModelMV> Html { get; private set; } = default!;
    }
}
