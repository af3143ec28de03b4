/*
 * Gives element entities their classification, persistence and technology keys on top of the
 * object, artefact and common sets, and ModelEntityElement adds no state of its own.
 */
namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityElement: ModelEntityObject
    {
        public static string Classifier
        {
            get { return "Classifier"; }
        }

        public static string Abstract
        {
            get { return "Abstract"; }
        }

        public static string IsLeaf
        {
            get { return "IsLeaf"; }
        }

        public static string IsRoot
        {
            get { return "IsRoot"; }
        }
        public static string IsSpecification
        {
            get { return "IsSpecification"; }
        }

        public static string Persistence
        {
            get { return "Persistence"; }
        }

        /// <summary>
        /// Multiplicity also appears on ModelEntityAttribute, but that class is not an ancestor
        /// here, so no hiding occurs and the two return the same text.
        /// </summary>
        public static string Multiplicity
        {
            get { return "Multiplicity"; }
        }

        public static string MDGTechnology
        {
            get { return "MDGTechnology"; }
        }

        public static string MDGTechnologyName
        {
            get { return "MDGTechnologyName"; }
        }

        public static string MDGTechnologyType
        {
            get { return "MDGTechnologyType"; }
        }
        /// <summary>
        /// Ntype and Pdata1 are returned exactly as written, casing included, so a case-sensitive
        /// comparison of keys must match them.
        /// </summary>
        public static string Ntype
        {
            get { return "Ntype"; }
        }
        public static string Pdata1
        {
            get { return "Pdata1"; }
        }
    }
}
