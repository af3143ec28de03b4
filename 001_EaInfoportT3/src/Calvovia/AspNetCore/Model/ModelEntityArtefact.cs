/*
 * Adds version, authorship, type and timestamp keys to the common set, and derived classes reach
 * both sets through their own name; for example, ModelEntityDiagram.Name yields "Name".
 */
namespace Calvovia.AspNetCore.Model
{

    public class ModelEntityArtefact: ModelEntity
    {
        public static string Version
        {
            get { return "Version"; }
        }

        public static string Author
        {
            get { return "Author"; }
        }

        public static string Type
        {
            get { return "Type"; }
        }

        public static string Modified
        {
            get { return "Modified"; }
        }
        
        public static string Created
        {
            get { return "Created"; }
        }
    }
}
