using System.Collections.Generic;
using System.Linq;

namespace EaInfoportT3.Extensions.CompareExtension
{
    /// <summary>
    /// One property whose value differs between two objects: the edited value and the stored one.
    /// </summary>
    public class Variance
    {
        public string Prop { get; set; }
        public object ValA { get; set; }
        public object ValB { get; set; }

        public override string ToString() => $"{Prop}: '{ValB}' -> '{ValA}'";
    }

    public static class CompareExtension
    {
        /// <summary>
        /// The readable public properties whose values differ between val1 and val2.
        /// </summary>
        public static List<Variance> DetailedCompare<T>(this T val1, T val2)
        {
            return typeof(T).GetProperties()
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .Select(p => new Variance { Prop = p.Name, ValA = p.GetValue(val1), ValB = p.GetValue(val2) })
                .Where(v => !Equals(v.ValA, v.ValB))
                .ToList();
        }

        /// <summary>
        /// Only the user fields the user edit changes.
        /// </summary>
        public static IEnumerable<Variance> FilterVariencesInUser(this IEnumerable<Variance> variances) =>
            variances.Where(v => v.Prop is "UserName" or "Email" or "FirstName" or "SurName" or "Department");

        /// <summary>
        /// Only the group fields the group edit changes.
        /// </summary>
        public static IEnumerable<Variance> FilterVariencesInGroup(this IEnumerable<Variance> variances) =>
            variances.Where(v => v.Prop is "Name" or "Description" or "OpenIdGroupName");
    }
}
