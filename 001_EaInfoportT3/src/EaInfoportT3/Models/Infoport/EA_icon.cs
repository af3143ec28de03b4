namespace EaInfoportT3.Models.Infoport
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata;

    /// <summary>
    /// Tabellen der indeholder en værdi på den aktuelle ikon uden indeholdelse af binær data(image data)
    /// </summary>
    [Table("ea_icon")]
    public class EA_icon
    {
        /// <summary>
        /// Id for ikonet
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// Enum id der refferer til det specifikke ikon som skal bruges
        /// </summary>
        public int ENUM_ARTIFACT_TYPE_ID { get; set; }

        /// <summary>
        /// MDG tecnology
        /// </summary>
        public string MDG_TECHNOLOGY { get; set; }

        /// <summary>
        /// Artifact typen
        /// </summary>
        public string ARTIFACT_TYPE_TYPE { get; set; }

        /// <summary>
        /// Stereotypen som udgør artifacttypen
        /// </summary>
        public string STEREOTYPE { get; set; }

        /// <summary>
        /// Has no documented meaning here; value kept as read from the table.
        /// </summary>
        public int NTYPE { get; set; }

        /// <summary>
        /// Navnet som ikonet hedder
        /// </summary>
        public string ICON_NAME { get; set; }

        /// <summary>
        /// Specefier om ikonet er slettet
        /// </summary>
        public int IS_DELETED { get; set; }
    }
}
