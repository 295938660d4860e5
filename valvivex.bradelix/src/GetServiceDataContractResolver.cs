using valvivex.bradelix.Interfaces;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix;

/// <summary>
/// Provádí serializaci nebo deserializaci objektu JSON, pokud jsou názvy JSON členů a kódu 
/// jazykově založeného .NET jiné. 
/// Z instance kořenové DataContract třídy je getovám seznam mapování. 
/// Nastavení je na instanci JsonSerializeSettings dostupné před prováděním operací
/// </summary>
[ComVisible(false)]
public class GetServiceDataContractResolver
    : DefaultContractResolver, IServiceDataContractResolver, IDisposable
{
    /// <summary>
    /// Lookups use the dictionary's own comparer; the map is taken as given, so a null map throws
    /// on the first property name resolved.
    /// </summary>
    private readonly Dictionary<string, string> _propertyNameMap;
    public GetServiceDataContractResolver(Dictionary<string, string> propertyNameMap)
    {
        this._propertyNameMap = propertyNameMap;
    }

    public void Dispose()
    {
    }
    protected override string ResolvePropertyName(string propertyName)
    {
        // Names found in the map are written as the mapped JSON name; any other name falls back to
        // the default Json.NET naming.
        return !this._propertyNameMap.TryGetValue(propertyName, out string result) ? base.ResolvePropertyName(propertyName) : result;
    }

    /// <summary>
    /// Returns a new, empty dictionary on every call, so no names are renamed for this service.
    /// </summary>
    public Dictionary<string, string> Mapping()
    {
        return new();
    }
}
