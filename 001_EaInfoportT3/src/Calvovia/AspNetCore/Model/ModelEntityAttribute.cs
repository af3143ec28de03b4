/*
 * Defines the field-name keys for an attribute entity by extending only the common base set, so it
 * inherits none of the version, author, type or timestamp keys.
 */
using System.ComponentModel.DataAnnotations;

namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityAttribute: ModelEntity
    {
        /// <summary>
        /// Declared here on its own because this class does not derive from ModelEntityArtefact,
        /// though both Type properties return "Type".
        /// </summary>
        public static string Type
        {
            get { return "Type"; }
        }

        public static string Scope
        {
            get { return "Scope"; }
        }

        public static string Alias
        {
            get { return "Alias"; }
        }

        public static string InitialValue
        {
            get { return "InitialValue"; }
        }

        /// <summary>
        /// Returns "Leaf", while ModelEntityElement.IsLeaf returns "IsLeaf", so a key lookup must
        /// use the class that matches the entity kind.
        /// </summary>
        public static string Leaf
        {
            get { return "Leaf"; }
        }

        public static string Static
        {
            get { return "Static"; }
        }

        
        public static string Const
        {
            get { return "Const"; }
        }

        public static string Property
        {
            get { return "Property"; }
        }

        public static string Multiplicity
        {
            get { return "Multiplicity"; }
        }

        public static string Containment
        {
            get { return "Containment"; }
        }

        public static string ContainerType
        {
            get { return "ContainerType"; }
        }

        public static string IsCollection
        {
            get { return "IsCollection"; }
        }

        public static string Transient
        {
            get { return "Transient"; }
        }
        public static string Derived
        {
            get { return "Derived"; }
        }
        public static string DerivedUnion
        {
            get { return "DerivedUnion"; }
        }
        /// <summary>
        /// Each getter returns a string literal, so renaming a property changes how code refers to
        /// it but not the key text it produces.
        /// </summary>
        public static string IsID
        {
            get { return "IsID"; }
        }
        public static string IsLiteral
        {
            get { return "IsLiteral"; }
        }

    }
}
