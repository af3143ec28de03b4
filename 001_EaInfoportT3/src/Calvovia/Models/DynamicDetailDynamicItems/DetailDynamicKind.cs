/*
 * Dynamic detail item kinds; Display attributes give UI labels like Tag Notes.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvovia.Models.DynamicDetailDynamicItems;

public enum DetailDynamicKind
{
    [Display(Name = "None")] None,
    [Display(Name = "Tag Notes")] TgvNotes,
    [Display(Name = "Tag Value")] TgvValue
}
