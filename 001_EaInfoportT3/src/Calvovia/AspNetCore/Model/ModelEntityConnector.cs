/*
 * Gives the connector field names as static read-only properties, each returning a string equal to
 * its own property name, so code can refer to a connector field's key by property instead of
 * repeating the literal.
 */
namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of a connector. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityConnector
    {
        public static string Connector_ID
        {
            get { return "Connector_ID"; }
        }

        public static string Name
        {
            get { return "Name"; }
        }

        public static string Type
        {
            get { return "Type"; }
        }

        public static string Alias
        {
            get { return "Alias"; }
        }

        public static string Stereotype
        {
            get { return "Stereotype"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }

        /// <summary>
        /// The ends of a connector use an ID suffix with no underscore, unlike Connector_ID, so the
        /// key is spelled exactly as returned here.
        /// </summary>
        public static string StartObjectID
        {
            get { return "StartObjectID"; }
        }

        public static string EndObjectID
        {
            get { return "EndObjectID"; }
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
