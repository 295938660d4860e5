using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Common
{
  /// <summary>
  /// Reprezentuje vlastnosti záhlaví http dotazu
  /// </summary>
  [ComVisible(false)]
  [AttributeUsage(AttributeTargets.Property)]
  public class HeaderPropertyAttribute : Attribute
  {
    /// <summary>
    /// Klíč adresy záhlaví
    /// </summary>
    public string HeaderKey { get; set; }

    /// <summary>
    /// Hodnotu uzavřít do uvozovek
    /// </summary>
    public bool UseQuotationMarks { get; set; }

    /// <summary>
    /// Provede změnu specifikace záhlaví dle dodaného objektu
    /// </summary>
    /// <typeparam name="T">Typ objektu pro mapování</typeparam>
    /// <param name="header">Cílové data sekce headeru</param>
    /// <param name="source">Zdrojové hodnoty atributů</param>
    public static void ModifyHeader<T>(ref IDictionary<string, string> header, object source)
    {
      // Properties come from T, so source must be of type T or derived from it, or GetValue
      // throws.
      if (source == null) return;

      var properties = typeof(T).GetProperties();

      foreach (var prop in properties)
      {
        var attr = prop.GetCustomAttributes(typeof(HeaderPropertyAttribute), false).FirstOrDefault() as HeaderPropertyAttribute;
        if (attr != null)
        {
          var value = prop.GetValue(source);
          // Null properties leave any existing header untouched.
          if (value == null) continue;
          var hKey = attr.HeaderKey;
            // Existing keys are overwritten. With UseQuotationMarks the value is wrapped as
            // "\"v\"".
            if (header.ContainsKey(hKey))
              header[hKey] = (attr.UseQuotationMarks ? $"\"{value}\"" : value.ToString());
            else
              header.Add(hKey, (attr.UseQuotationMarks ? $"\"{value}\"" : value.ToString()));
        }
      }
    }
  }

  /// <summary>
  /// Reprezentuje atribut cesty do definice pro objekt, zástupný symbol v parametrické velkosti
  /// </summary>
  [ComVisible(false)]
  [AttributeUsage(AttributeTargets.Property)]
  public class PathPropertyAttribute : Attribute
  {
    /// <summary>
    /// Jméno atributu
    /// </summary>
    public string PathName { get; set; }

    /// <summary>
    /// Je to zbírka parametrů, které jsou ze zdrojového objektu..
    /// </summary>
    /// <typeparam name="T">Typ objektu dodaného modelu</typeparam>
    /// <param name="sourcePath">Zdrojová cesta, která vyhledává značky atributů</param>
    /// <param name="sourceObject">Objekt model, ze kterého je odvozena hodnota cesty</param>
    public static void ModifyPath<T>(ref string sourcePath, object sourceObject)
    {
      if (sourceObject == null) return;
      var properties = typeof(T).GetProperties();

      foreach (var prop in properties)
      {
        var attr = prop.GetCustomAttributes(typeof(PathPropertyAttribute), false).FirstOrDefault() as PathPropertyAttribute;
        if (attr != null)
        {
          var value = prop.GetValue(sourceObject);
          var pName = attr.PathName;
          // Replaces the "{PathName}" placeholder with the trimmed value with newlines removed. A
          // null value deletes the placeholder, since Replace with null removes it. The value is
          // not URL-escaped.
          sourcePath = sourcePath.Replace("{" + pName + "}", (value != null ? value.ToString().Trim().Replace(Environment.NewLine, "") : null));
        }
      }
    }
  }
}
