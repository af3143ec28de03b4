using System;
using System.Linq;
using System.Reflection;

namespace EaInfoportT3.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// The attribute of the given type on an enum member, or null.
        /// </summary>
        public static TAttribute GetAttribute<TAttribute>(this Enum value) where TAttribute : Attribute
        {
            return value.GetType().GetMember(value.ToString()).FirstOrDefault()?.GetCustomAttribute<TAttribute>();
        }

        /// <summary>
        /// The text of the member's Description attribute, else the member's name.
        /// </summary>
        public static string GetDescription(this Enum value) =>
            value.GetAttribute<System.ComponentModel.DescriptionAttribute>()?.Description ?? value.ToString();
    }
}
