/*
 * Extends the artefact keys with diagram display, filtering, theming and technology keys. Because
 * ModelEntityDiagram derives from ModelEntityArtefact, which derives from ModelEntity, one class
 * name reaches all three levels of keys.
 */
namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityDiagram: ModelEntityArtefact
    {
        /// <summary>
        /// The values are plain literals equal to the property names, so
        /// nameof(ModelEntityDiagram.AppliedMetamodel) produces the same text.
        /// </summary>
        public static string AppliedMetamodel
        {
            get { return "AppliedMetamodel"; }
        }

        /// <summary>
        /// Each read runs the getter, but C# string literals are interned, so repeated reads return
        /// the same instance.
        /// </summary>
        public static string FilterToMetamodel
        {
            get { return "FilterToMetamodel"; }
        }

        public static string FilterToContext
        {
            get { return "FilterToContext"; }
        }
        public static string FilterToVersion
        {
            get { return "FilterToVersion"; }
        }

        public static string NewToVersion
        {
            get { return "NewToVersion"; }
        }

        public static string ContextNavigation
        {
            get { return "ContextNavigation"; }
        }

        public static string DisplayAs
        {
            get { return "DisplayAs"; }
        }

        public static string HandDrawn
        {
            get { return "HandDrawn"; }
        }

        public static string Whiteboard
        {
            get { return "Whiteboard"; }
        }

        public static string CustomStyle
        {
            get { return "CustomStyle"; }
        }
        public static string DisableFullyScopedObjectNames
        {
            get { return "DisableFullyScopedObjectNames"; }
        }

        public static string DisplayElementLockStatus
        {
            get { return "DisplayElementLockStatus"; }
        }

        public static string Theme
        {
            get { return "Theme"; }
        }

        /// <summary>
        /// The three MDGTechnology keys are also declared on ModelEntityElement, but the two
        /// classes are on separate branches under ModelEntityArtefact, so neither hides the other
        /// and both return identical text.
        /// </summary>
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
    }
}
