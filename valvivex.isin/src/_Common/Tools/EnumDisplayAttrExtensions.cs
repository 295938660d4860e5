/*
 * Extension methods read the DisplayAttribute on an enum member and return its individual
 * properties. GetAttribute finds the member's field by the name ToString gives. Each accessor
 * calls it and uses null-conditional access, so a member without the attribute yields null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace valvivex.isin._Common.Tools
{
    /// <summary>
    /// Exentsions methods for easy get Attribute.Display (....) from ENUM item
    /// </summary>
    [ComVisible(false)]
    public static class EnumDisplayAttrExtensions
    {
        /// <summary>
        /// A value that matches no single declared member, such as an undefined number cast to the
        /// enum, gives a name with no field, so GetField returns null and this throws.
        /// </summary>
        public static DisplayAttribute GetAttribute(this Enum value) => value.GetType().GetField(value.ToString()).GetCustomAttribute<DisplayAttribute>();

        public static string DisplayName(this Enum value) => value.GetAttribute()?.GetName();
        public static string ShortName(this Enum value) => value.GetAttribute()?.GetShortName();
        public static string Description(this Enum value) => value.GetAttribute()?.GetDescription();
        public static string Prompt(this Enum value) => value.GetAttribute()?.GetPrompt();
        public static string GroupName(this Enum value) => value.GetAttribute()?.GetGroupName();
        /// <summary>
        /// Null here means either no attribute or an attribute whose Order was never set.
        /// </summary>
        public static int? Order(this Enum value) => value.GetAttribute()?.GetOrder();
        public static bool? AutoGenerateFilter(this Enum value) => value.GetAttribute()?.GetAutoGenerateFilter();
        public static bool? AutoGenerateField(this Enum value) => value.GetAttribute()?.GetAutoGenerateField();
    }

}
