/*
 * Data for drawing a publication envelope: two sizes, the envelope's objects with their
 * rectangles, and other versions of the envelope. Both lists start empty, so views can loop over
 * them without a null check.
 */
using EaInfoportT3.Models.Paging;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;

namespace Calvovia.AspNetCore.PublicationViewModels
{
    /// <summary>
    /// Naplněná obálka publikace
    /// </summary>
    public class PublicationEnvelopeDetailViewModel
    {
        // Velikost
        public Size EaSize { get; set; }
        public Size DiagramSize { get; set; }
        // Objekty v rámci obálky
        public List<PublicationEnvelopeObject> Objects { get; set; } = new List<PublicationEnvelopeObject>();
        // Další verze daného systému.
        [Display(Name = "AnotherEnvelope")]
        public List<PublicationEnvelopeViewModel> AnotherVersions { get; set; } = new List<PublicationEnvelopeViewModel>();
    }
}
