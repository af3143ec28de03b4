/*
 * Renders the confirmation page for deleting a publication section. One POST form holds a
 * localized heading, a section headline, a shared delete notice, the section's detail fields, a
 * delete button and a back link. Each piece comes from a partial view, and each partial gets its
 * own flag in a copy of ViewData.
 */
using System.Threading.Tasks;
using Calvovia.AspNetCore.PublicationViewModels;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(EaInfoportT3.Views.Publication.Views_Publication_SectionDelete), @"mvc.1.0.view", @"/Views/Publication/SectionDelete.cshtml")]
namespace EaInfoportT3.Views.Publication
{
    internal sealed class Views_Publication_SectionDelete : ViewImportsPage<PublicationSectionViewModel>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
            ViewData["Title"] = Localizer["DeleteSection"];
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n");
            // Disposing the form writes its closing tag, so every partial rendered inside this
            // block posts with the form.
            using (Html.BeginForm(FormMethod.Post))
            {
                WriteLiteral("        <h1>\r\n            ");
                Write(Localizer["DeleteSection"]);
                WriteLiteral("\r\n        </h1>\r\n");

                // The new ViewDataDictionary copies the page's entries and adds section_link, so
                // the flag reaches only this partial and never the page's own ViewData.
                var headline = await Html.PartialAsync("./Shared/Section_InfoHeadline",
                    new ViewDataDictionary(ViewData) { { "section_link", true } });
                Write(headline);

                var deleteNotice = await Html.PartialAsync("../Shared/cshtml/text_item_delete");
                Write(deleteNotice);

                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-md-6\">\r\n                ");
                // The disable flag goes to the detail partial only, next to Model.Section as that
                // partial's model.
                var detail = await Html.PartialAsync("./Shared/SectionDetail_Detail", Model.Section,
                    new ViewDataDictionary(ViewData) { { "disable", true } });
                Write(detail);

                WriteLiteral("\r\n\r\n                ");
                var buttons = await Html.PartialAsync("./Shared/SectionDetail_DetailBtn",
                    new ViewDataDictionary(ViewData) { { "btn_delete", true } });
                Write(buttons);

                WriteLiteral("\r\n\r\n                ");
                // The back link targets the Section action with route value id = Model.Section.ID,
                // so Model.Section must not be null here.
                var backLink = await Html.PartialAsync("../Shared/cshtml/link_back",
                    new ViewDataDictionary(ViewData)
                    {
                        { "link_action", "Section" },
                        { "back_params", new { id = Model.Section.ID } }
                    });
                Write(backLink);

                WriteLiteral("\r\n            </div>\r\n        </div>\r\n");
            }
            WriteLiteral("</div>");
        }
    }
}
