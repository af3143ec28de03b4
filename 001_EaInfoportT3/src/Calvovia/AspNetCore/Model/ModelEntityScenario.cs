namespace Calvovia.AspNetCore.Model
{
    /// <summary>
    /// Field names of an element scenario. Each value is the key of the field in the model data.
    /// </summary>
    public class ModelEntityScenario
    {
        public static string Object_ID
        {
            get { return "Object_ID"; }
        }

        public static string Scenario
        {
            get { return "Scenario"; }
        }

        public static string ScenarioType
        {
            get { return "ScenarioType"; }
        }

        public static string Notes
        {
            get { return "Notes"; }
        }
    }
}
