/*
 * Entity holding per-package overrides of a repository's default rights, stored in package_access.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Calvovia.Models.Infoport
{
    /// <summary>
    /// Default rights of one package in a repository; a null flag means the default applies.
    /// </summary>
    [Serializable]
    [Table("package_access")]
    public class PackageAccess
    {
        public int ID { get; set; }
        public int RepositoryId { get; set; }
        public string Package { get; set; }
        public bool Access { get; set; }
        public bool? ApproveRequired { get; set; }
        public bool? DefaultReadAllowed { get; set; }
        public bool? DefaultEditAllowed { get; set; }
        public bool? DefaultPublicAllowed { get; set; }
        public bool? DefaultReviewAllowed { get; set; }
        public bool? DefaultBaselineAllowed { get; set; }

        /// <summary>
        /// True only when all six nullable flags are null. Access, Package and the ids are not
        /// checked, so a row with Access true and no overrides still counts as all default.
        /// </summary>
        public bool IsAllDefault()
        {
            return ApproveRequired == null && DefaultReadAllowed == null && DefaultEditAllowed == null
                && DefaultPublicAllowed == null && DefaultReviewAllowed == null && DefaultBaselineAllowed == null;
        }
    }
}
