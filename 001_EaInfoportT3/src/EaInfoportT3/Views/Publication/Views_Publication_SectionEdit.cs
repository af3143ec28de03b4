/*
 * Renders the POST form for editing a publication section, built from the same shared partials as
 * the delete page. The detail partial gets no disable flag here. A hidden removePerm field
 * round-trips the RemovePerm value from ViewData. That same value decides whether a back link
 * follows the save button.
 */
using System.Threading.Tasks;
using Calvovia.AspNetCore.PublicationViewModels;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;

[assembly: global::Microsoft.AspNetCore.Razor.Hosting.RazorCompiledItem(typeof(EaInfoportT3.Views.Publication.Views_Publication_SectionEdit), @"mvc.1.0.view", @"/Views/Publication/SectionEdit.cshtml")]
namespace EaInfoportT3.Views.Publication
{
    internal sealed class Views_Publication_SectionEdit : ViewImportsPage<PublicationSectionViewModel>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("\r\n\r\n");
            ViewData["Title"] = Localizer["EditSection"];
            WriteLiteral("\r\n<div class=\"cshtmlFormContainer\">\r\n");
            using (Html.BeginForm(FormMethod.Post))
            {
                WriteLiteral("        <h1>\r\n            ");
                Write(Localizer["EditSection"]);
                WriteLiteral("\r\n        </h1>\r\n");

                var headline = await Html.PartialAsync("./Shared/Section_InfoHeadline",
                    new ViewDataDictionary(ViewData) { { "section_link", true } });
                Write(headline);

                // ViewData["RemovePerm"] must be set before this view runs, because ToString is
                // called on it directly. The hidden field posts it back as a string under the name
                // removePerm.
                Write(Html.Hidden("removePerm", ViewData["RemovePerm"].ToString()));

                WriteLiteral("        <div class=\"row\">\r\n            <div class=\"col-md-6\">\r\n                ");
                // No ViewData copy is passed, so the detail partial sees the page's own ViewData
                // unchanged.
                var detail = await Html.PartialAsync("./Shared/SectionDetail_Detail", Model.Section);
                Write(detail);

                WriteLiteral("\r\n\r\n");
                // A missing RemovePerm entry counts as false, and a stored value that is not a
                // bool makes the cast throw. When true, only the save button is written. Otherwise
                // the save button is followed by a back link to the Section action for
                // Model.Section.ID.
                if ((bool)(ViewData["RemovePerm"] ?? false))
                {
                    var buttons = await Html.PartialAsync("./Shared/SectionDetail_DetailBtn",
                        new ViewDataDictionary(ViewData) { { "btn_save", true } });
                    Write(buttons);
                }
                else
                {
                    var buttons = await Html.PartialAsync("./Shared/SectionDetail_DetailBtn",
                        new ViewDataDictionary(ViewData) { { "btn_save", true } });
                    Write(buttons);

                    var backLink = await Html.PartialAsync("../Shared/cshtml/link_back",
                        new ViewDataDictionary(ViewData)
                        {
                            { "link_action", "Section" },
                            { "back_params", new { id = Model.Section.ID } }
                        });
                    Write(backLink);
                }
                WriteLiteral("            </div>\r\n        </div>\r\n");
            }
            WriteLiteral("</div>");
        }
    }
}
