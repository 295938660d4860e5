using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Marks the property whose value is the record identifier in the service path ("{id}" or the positional "{0}").
  /// </summary>
  [ComVisible(false)]
  [AttributeUsage(AttributeTargets.Property)]
  public class IdPropertyAttribute : Attribute
  {
    /// <summary>
    /// Replaces the identifier placeholders of the path with the value of the marked property of the source object.
    /// </summary>
    /// <typeparam name="T">Type of the request data</typeparam>
    /// <param name="sourcePath">Service path with the placeholders</param>
    /// <param name="sourceObject">Object of type T that holds the identifier</param>
    public static void ModifyPath<T>(ref string sourcePath, object sourceObject)
    {
      if (sourceObject == null || !(sourceObject is T) || sourcePath == null) return;

      foreach (var prop in typeof(T).GetProperties().Where(p => p.GetCustomAttributes(typeof(IdPropertyAttribute), false).Any()))
      {
        var value = prop.GetValue(sourceObject)?.ToString().Trim().Replace(Environment.NewLine, "");
        if (string.IsNullOrEmpty(value)) continue;
        sourcePath = sourcePath.Replace("{id}", value).Replace("{0}", value);
      }
    }
  }
}
