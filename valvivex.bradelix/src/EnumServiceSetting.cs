/*
 * Reads settings of an enum member from the ServiceSettingsAttribute on its field. Every named
 * getter goes through the string TryGetProperty, which asks TryGetValue for the member of that
 * name. A missing value gives null, and a lookup that throws gives an empty string instead of an
 * exception.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace valvivex.bradelix;

[ComVisible(false)]
internal static class EnumServiceSetting
{
    public static string GetMethod(this Enum value)
    {
        _ = value.TryGetProperty("Method", out string result);
        return result;
    }

    /// <summary>
    /// Path is read first, and a negative serverId replaces it with Dev even when Dev is absent. So
    /// GetPath(-1) can return null, while GetPath(0) and the default 1 return Path.
    /// </summary>
    public static string GetPath(this Enum value, int serverId = 1)
    {
        _ = value.TryGetProperty("Path", out string result);
        if (serverId < 0)
        {
            _ = value.TryGetProperty("Dev", out result);
        }
        return result;
    }

    public static string GetUcel(this Enum value)
    {
        _ = value.TryGetProperty("Ucel", out string result);
        return result;
    }

    public static string GetAsyncName(this Enum value)
    {
        _ = value.TryGetProperty("AsyncName", out string result);
        return result;
    }

    public static string GetName(this Enum value)
    {
        _ = value.TryGetProperty("Name", out string result);
        return result;
    }

    public static string GetShortName(this Enum value)
    {
        _ = value.TryGetProperty("ShortName", out string result);
        return result;
    }

    public static string GetGroupName(this Enum value)
    {
        _ = value.TryGetProperty("GroupName", out string result);
        return result;
    }

    /// <summary>
    /// Returns true only for a non-null value; a value that is not a string fails the cast and ends
    /// as false with an empty string.
    /// </summary>
    public static bool TryGetProperty(this Enum value, string propertyName, out string result)
    {
        try
        {
            object customValue = value.TryGetValue<ServiceSettingsAttribute>(propertyName);
            result = (string)customValue;
            return customValue != null;
        }
        catch
        {
            result = string.Empty;
            return false;
        }
    }

    /// <summary>
    /// A boxed int or null casts to int?; any other type throws and is reported as false with null.
    /// </summary>
    public static bool TryGetProperty(this Enum value, string propertyName, out int? result)
    {
        try
        {
            object customValue = value.TryGetValue<ServiceSettingsAttribute>(propertyName);
            result = (int?)customValue;
            return customValue != null;
        }
        catch
        {
            result = null;
            return false;
        }
    }

    /// <summary>
    /// A method named name wins over a property of that name. The field is found through ToString,
    /// so a value with no single named member, such as a combined flags value or an undefined
    /// number, yields null.
    /// </summary>
    public static object TryGetValue<TAttribute>(this Enum value, string name = "Value")
        where TAttribute : Attribute
    {
        FieldInfo fieldInfo = value.GetType().GetField(value.ToString());
        if (fieldInfo == null)
        {
            return null;
        }

        TAttribute valueAttribute = fieldInfo.GetCustomAttribute<TAttribute>();
        object outValue;
        MethodInfo method = typeof(TAttribute).GetMethod(name);
        if (method != null && valueAttribute != null)
        {
            outValue = method.Invoke(valueAttribute, null);
            return outValue;

        }

        PropertyInfo property = typeof(TAttribute).GetProperty(name);
        return property?.GetValue(valueAttribute, null);
    }
}
