/*
 * Provides the field-name keys common to every entity kind, as static read-only properties whose
 * text matches each property's own name.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Model
{

    public class ModelEntity
    {
        /// <summary>
        /// These keys are properties rather than const fields, so they cannot serve as switch case
        /// labels or attribute arguments.
        /// </summary>
        public static string ID
        {
            get { return "ID"; }
        }

        public static string GUID
        {
            get { return "GUID"; }
        }

        public static string Name
        {
            get { return "Name"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        public static string Stereotype
        {
            get { return "Stereotype"; }
        }
    }
}
