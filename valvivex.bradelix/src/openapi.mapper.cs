/*
 * Provides Json.NET contract resolvers. The base resolver renames properties through a supplied
 * dictionary before default naming. The derived resolver defaults that map so that "zadostData"
 * and "ZadostData" both come out as "ZadostData". It also stops serialization of properties listed
 * per declaring type, and the list applies through the base-type chain.
 */
using valvivex.bradelix.DTO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;

namespace valvivex.bradelix {
    [ComVisible(false)]
    public class EZADANKA_ServiceDataContractResolver : ServiceDataContractResolver {
        // The JSON writer sends the "ZadostData" member of the serialized request.
        public EZADANKA_ServiceDataContractResolver() : this(null) { }
        public EZADANKA_ServiceDataContractResolver(Dictionary<string, string> propertyNameMap)
            : base(propertyNameMap ?? new Dictionary<string, string> { { "zadostData", "ZadostData" }, { "ZadostData", "ZadostData" } }) { }


        /// <summary>
        /// Úložiště pro neveřejná pole, která budou odstraněna z JSON.
        /// </summary>
        private static Dictionary<Type, HashSet<string>> nepovolenaPole { get; } = new Dictionary<Type, HashSet<string>> {
            [typeof(eZadanka.DTO_Zadanka_Zasilka)] = new HashSet<string>(StringComparer.Ordinal) {
                "id",
                "verzeRadku",
                "stav",
                "datumOd",
                "datumDo",
                "datumVytvoreni",
                "autorData",
                "poskytovatelData",
                "pacientaData",
                "ispzs",
                "adresat",
                "adresatData",
                "adresatTyp",
                "rodic",
                "udalost"
            },
            [typeof(DTO_Common_Zasilka)] = new HashSet<string>(StringComparer.Ordinal) {
                "dostupnost"
            },
            [typeof(DTO.DTO_Common_Dokument)] = new HashSet<string>(StringComparer.Ordinal){
                "velikost",
                "kod",
                "vazanyDokument"
            },
            [typeof(DTO.DTO_Common_PolozkaCiselniku)] = new HashSet<string>(StringComparer.Ordinal){
                "nabizetVNpez"
            },
            [typeof(DTO_Common_DokumentSlozka)] = new HashSet<string>(StringComparer.Ordinal){
                "autor",
                "verzeRadku",
                "datumVytvoreni"
            }
        };

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization) {
            JsonProperty prop = base.CreateProperty(member, memberSerialization);

            // Nepovolená pole budou odstraněna
            if(JeNepovolene(member.DeclaringType, prop.PropertyName)) {
                // The property is still available for deserialization; only writing it is
                // suppressed.
                prop.ShouldSerialize = _ => false;
            }

            return prop;
        }

        private static bool JeNepovolene(Type deklarujiciTyp, string nazevPole) {
            if(deklarujiciTyp == null || string.IsNullOrEmpty(nazevPole)) {
                return false;
            }

            // The walk starts at the type declaring the member, so names listed for any of its
            // ancestors are hidden too.
            for(Type typ = deklarujiciTyp; typ != null; typ = typ.BaseType) {
                if(nepovolenaPole.TryGetValue(typ, out HashSet<string> hashset)) {
                    if(hashset.Contains(nazevPole)) {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    [ComVisible(false)]
    public class ServiceDataContractResolver : DefaultContractResolver, Interfaces.IServiceDataContractResolver, IDisposable {
        private readonly Dictionary<string, string> _propertyNameMap;

        public ServiceDataContractResolver(Dictionary<string, string> propertyNameMap) {
            _propertyNameMap = propertyNameMap ?? new Dictionary<string, string>();
        }
        public void Dispose() {
        }
        protected override string ResolvePropertyName(string propertyName) {
            // The lookup uses the supplied dictionary's comparer; the default map is
            // case-sensitive, which is why it lists both spellings.
            if(_propertyNameMap.TryGetValue(propertyName, out string resolvedName)) {
                return resolvedName;
            }
            return base.ResolvePropertyName(propertyName);
        }
        
        public Dictionary<string, string> Mapping() {
            // Returns a copy with the default comparer, so callers cannot change the resolver's
            // map.
            return new Dictionary<string, string>(_propertyNameMap);
        }
    }
}
