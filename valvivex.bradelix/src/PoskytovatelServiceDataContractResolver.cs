using valvivex.bradelix.Interfaces;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix;

/// <summary>
/// Resolvuje objekt JSON mapováním vlastností objektu JSON na serializaci javascriptovým způsobem.
/// Provádí serializaci nebo deserializaci objektu JSON, pokud jsou názvy JSON členů a kódu 
/// jazykově založeného .NET jiné. 
/// Z instance kořenové DataContract třídy je getovám seznam mapování. 
/// Nastavení je na instanci JsonSerializeSettings dostupné před prováděním operací serializace a deserializace.
/// </summary>
[ComVisible(false)]
public class PoskytovatelServiceDataContractResolver
    : DefaultContractResolver, IServiceDataContractResolver, IDisposable
{
    /// <summary>
    /// The map is used as given; a null map throws on the first property name resolved.
    /// </summary>
    private readonly Dictionary<string, string> _propertyNameMap;
    public PoskytovatelServiceDataContractResolver(Dictionary<string, string> propertyNameMap)
    {
        this._propertyNameMap = propertyNameMap;
    }

    public void Dispose()
    {
    }
    protected override string ResolvePropertyName(string propertyName)
    {
        // Names found in the map replace the member name in JSON; all other names use the default
        // naming.
        return !this._propertyNameMap.TryGetValue(propertyName, out string result) ? base.ResolvePropertyName(propertyName) : result;
    }

    public Dictionary<string, string> Mapping()
    {
        // Both casings of each name are listed because the lookup is case-sensitive; each maps to
        // the camel-case JSON name.
        return new()
        {
            { "zadostData","zadostData"},
            { "ZadostData","zadostData"},
            { "ZadostInfo","zadostInfo"},
            { "zadostInfo","zadostInfo"},
        };
    }

}
