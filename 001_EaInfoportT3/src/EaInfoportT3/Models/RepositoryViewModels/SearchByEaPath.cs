using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace EaInfoportT3.Models.RepositoryViewModels
{
    /// <summary>
    /// The form of Repository/SearchByEaPath: a dotted EA path from the model root,
    /// e.g. Model.Business.Customer.
    /// </summary>
    public class SearchByEaPath
    {
        [Required]
        public string Path { get; set; }
    }

    /// <summary>
    /// How RepositoryController.GetUser found its user: not at all, signed in, or through an
    /// access key (a full key or a leave key).
    /// </summary>
    public enum GetUserKind
    {
        Unknown,
        Login,
        FullKey,
        LeaveKey
    }

    /// <summary>
    /// One step of an element's structured scenario (a step node of t_objectscenarios.XMLContent);
    /// the detail page shows it as a row of these values.
    /// </summary>
    public class StructuredScenario
    {
        public string name { get; set; }
        public string guid { get; set; }
        public string step { get; set; }
        public string uses { get; set; }
        public string useslist { get; set; }
        public string result { get; set; }
        public string state { get; set; }
        public string trigger { get; set; }
        public string link { get; set; }

        public IDictionary<string, object> ToDictionary() => new Dictionary<string, object>
        {
            [nameof(name)] = name, [nameof(guid)] = guid, [nameof(step)] = step, [nameof(uses)] = uses,
            [nameof(useslist)] = useslist, [nameof(result)] = result, [nameof(state)] = state,
            [nameof(trigger)] = trigger, [nameof(link)] = link
        };
    }
}
