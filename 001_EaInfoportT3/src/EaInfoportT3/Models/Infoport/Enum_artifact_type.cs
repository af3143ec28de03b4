namespace EaInfoportT3.Models.Infoport
{
    using System.ComponentModel.DataAnnotations.Schema;

    /// <summary>
    /// Artifact type that icons (ea_icon) refer to.
    /// </summary>
    [Table("icon_artifact_type")]
    public class Enum_artifact_type
    {
        public int ID { get; set; }
        public string NAME { get; set; }
        public string DESCRIPTION { get; set; }
        public int IS_DELETED { get; set; }
    }
}
