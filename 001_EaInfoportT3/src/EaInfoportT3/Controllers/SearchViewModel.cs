/*
 * Holds the fields of a search form: the kind, the phrase, and case and exact-match flags, with
 * exact set by default.
 */
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Controllers
{
    public class SearchViewModel
    {
        [Display(Name = "Kind")]
        public string Kind { get; set; }
        [Display(Name = "Phrase")]
        public string Phrase { get; set; }
        [Display(Name = "Case")]
        public bool Case { get; set; }
        [Display(Name = "Exact")]
        public bool Exact { get; set; } = true;
    }
}
