/*
 * Adds descriptive and placement keys shared by element and package entities, which both derive
 * from ModelEntityObject, placing these keys between the artefact keys and the kind-specific ones.
 */
namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityObject: ModelEntityArtefact
    {
        /// <summary>
        /// Alias and Scope repeat keys on ModelEntityAttribute, which sits on a separate branch, so
        /// they are separate members with matching text.
        /// </summary>
        public static string Alias
        {
            get { return "Alias"; }
        }

        public static string Keywords
        {
            get { return "Keywords"; }
        }

        public static string Status
        {
            get { return "Status"; }
        }

        public static string Complexity
        {
            get { return "Complexity"; }
        }

        public static string Phase
        {
            get { return "Phase"; }
        }

        public static string Package
        {
            get { return "Package"; }
        }

        public static string Scope
        {
            get { return "Scope"; }
        }

        public static string Language
        {
            get { return "Language"; }
        }
        
        public static string Filename
        {
            get { return "Filename"; }
        }
    }
}
