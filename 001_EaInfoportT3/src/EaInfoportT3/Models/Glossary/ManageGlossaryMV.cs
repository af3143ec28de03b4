/*
 * Form model for one glossary entry: its ID, term, chosen type, the list of types offered, and its
 * meaning.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Identity;
using Calvovia.AspNetCore.Identity;
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.Glossary
{
    public class ManageGlossaryMV
    {
        public int ID { get; set; }

        public string Term { get; set; }

        public string Type { get; set; }

        public List<string> Types { get; set; }

        public string Meaning { get; set; }

        /// <summary>
        /// The setter is private, so only code inside this class can assign Glossary.
        /// </summary>
        public Calvovia.Models.Model.TGlossary Glossary { get; private set; }
    }

}
