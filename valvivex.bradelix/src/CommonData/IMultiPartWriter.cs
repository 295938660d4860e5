/*
 * Turns ServiceData<T> into request bodies. Each JSON writer serialises the whole ServiceData with
 * Newtonsoft.Json, using a module-specific contract resolver built from the caller's Mapping(),
 * then parses the result again and returns one sub-node as indented UTF-8 JSON. That node is
 * ZadostData for SN and SZZ, data for DU, and ZadostData or zadostData for ELP, while KR sends the
 * whole object unindented. MultiPartFormWriter builds a multipart form instead: MultiPartManager
 * finds by reflection an IMultiPartClient<T> that claims the source, and its writer supplies extra
 * fields and files before three ZadostInfo fields are added.
 */
using valvivex.bradelix.interfaces;
using System.Linq;
using System.Reflection;
using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.logger;

namespace valvivex.bradelix.CommonData
{
    /// <summary>
    ///     Zajišťuje vše okolo ServiceData -> ZadostData -> StahnoutSouborRequest
    /// </summary>
    [ComVisible(false)]
    internal class SN_JsonWriter<T> : IDataWriter<T>
    {
        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            Newtonsoft.Json.JsonSerializerSettings serSettings = null;
            // Without a resolver the default settings apply. With one, its mapping feeds a
            // DUServiceDataContractResolver.
            if (contractResolver != null)
            {
                serSettings = new Newtonsoft.Json.JsonSerializerSettings
                {
                    ContractResolver = new DUServiceDataContractResolver(contractResolver.Mapping())
                };
            }
            // Serialising to a string and parsing it back gives a JObject, from which a renamed
            // property can be picked by name.
            var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(source, serSettings));
            var serializedData = obj["ZadostData"]?.ToString(Newtonsoft.Json.Formatting.Indented);
            // A missing or empty ZadostData node yields an empty array rather than null.
            return Helpers.Helper.IsNullOrEmpty(serializedData) ? new byte[] { } : System.Text.Encoding.UTF8.GetBytes(serializedData);
        }
    }

    /// <summary>
    ///     Zajišťuje vše okolo ServiceData -> ZadostData
    /// </summary>
    [ComVisible(false)]
    internal class SZZ_JsonWriter<T> : IDataWriter<T>
    {
        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            Newtonsoft.Json.JsonSerializerSettings serSettings = null;
            // A resolver is always used here. Without one, the mapping comes from a fresh
            // SZZ_ServiceDataContractResolver built with null.
            if (contractResolver == null)
            {
                contractResolver = new SZZ_ServiceDataContractResolver(null);
            }
            serSettings = new Newtonsoft.Json.JsonSerializerSettings
            {
                ContractResolver = new SZZ_ServiceDataContractResolver(contractResolver.Mapping())
            };
            var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(source, serSettings));
            // Requires the ZadostData node to exist; if it is missing, ToString is called on null
            // and throws.
            var serializedData = obj["ZadostData"].ToString(Newtonsoft.Json.Formatting.Indented);
            return System.Text.Encoding.UTF8.GetBytes(serializedData);
        }
    }

    /// <summary>
    ///     Zajišťuje vše okolo ServiceData -> ZadostData -> StahnoutSouborRequest
    /// </summary>
    [ComVisible(false)]
    internal class DU_JsonWriter<T> : IDataWriter<T>
    {
        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            Newtonsoft.Json.JsonSerializerSettings serSettings = null;
            // Same pattern as the SZZ writer, with DUServiceDataContractResolver as the fallback.
            if (contractResolver == null)
            {
                contractResolver = new DUServiceDataContractResolver(null);
            }
            serSettings = new Newtonsoft.Json.JsonSerializerSettings
            {
                ContractResolver = new DUServiceDataContractResolver(contractResolver.Mapping())
            };
            var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(source, serSettings));
            // DU takes the lower-case data node, and a missing or empty node gives an empty array.
            var serializedData = obj["data"]?.ToString(Newtonsoft.Json.Formatting.Indented);
            return Helpers.Helper.IsNullOrEmpty(serializedData) ? new byte[] { } : System.Text.Encoding.UTF8.GetBytes(serializedData);
        }
    }

    [ComVisible(false)]
    internal class ELP_JsonWriter<T> : IDataWriter<T>
    {
        /// <summary>
        /// Virtual, so a derived writer can change how the body is built.
        /// </summary>
        public virtual byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            Newtonsoft.Json.JsonSerializerSettings serSettings = null;
            if (contractResolver != null)
            {
                serSettings = new Newtonsoft.Json.JsonSerializerSettings
                {
                    ContractResolver = new ELP_ServiceDataContractResolver(contractResolver.Mapping())
                };
            }
            var obj = Newtonsoft.Json.Linq.JObject.Parse(Newtonsoft.Json.JsonConvert.SerializeObject(source, serSettings));
            // Accepts ZadostData or zadostData. If neither exists, ToString is called on null and
            // throws.
            var serializedData = (obj["ZadostData"] ?? obj["zadostData"]).ToString(Newtonsoft.Json.Formatting.Indented);
            return System.Text.Encoding.UTF8.GetBytes(serializedData);
        }
    }

    /// <summary>
    ///     Správce multookontentu.
    /// </summary>
    [ComVisible(false)]
    internal class MultiPartManager<T> : IDisposable
    {
        public void Dispose()
        {
        }

        /// <summary>
        ///     Předá instanci, která umí řešit vše okolo multipart obsahu
        /// </summary>
        public static IMultiPartWriter<T> GetMultiPartWriter(ServiceData<T> source)
        {
            try
            {
                // Only types implementing IMultiPartClient<T> for the same T match, so each
                // ServiceData type has its own set of clients.
                var typeOfMultiPartWriter = typeof(IMultiPartClient<T>);
                foreach (Type assemblyType in Assembly.GetExecutingAssembly().GetTypes().Where(type => type.GetInterfaces().Contains(typeOfMultiPartWriter)))
                {
                    // Each candidate is created from its assembly and type name, which needs a
                    // public parameterless constructor, and is then unwrapped from the
                    // ObjectHandle.
                    IMultiPartClient<T> r = (IMultiPartClient<T>)Activator.CreateInstance(Assembly.GetAssembly(assemblyType).GetName().FullName, assemblyType.FullName).Unwrap();
                    // The first client whose IsMine accepts the source wins, in the order GetTypes
                    // returns the types, and its GetMultiPartWriter result is returned.
                    if (r.IsMine(source))
                        return r.GetMultiPartWriter();
                }
            }
            catch (Exception ex)
            {
                // Any reflection or creation failure is logged and treated as no writer.
                Logger.Exception(ex, false);
                return null;
            }
            // No matching client also gives null, which MultiPartFormWriter takes as meaning no
            // additional content.
            return null;
        }
    }

    /// <summary>
    ///     Zajišťuje trasformaci dat pro indexy KR (KRO,KRP,ZKRP)
    /// </summary>
    [ComVisible(false)]
    internal class KR_JsonWriter<T> : IDataWriter<T>
    {
        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            Newtonsoft.Json.JsonSerializerSettings serSettings = null;
            if (contractResolver != null)
            {
                serSettings = new Newtonsoft.Json.JsonSerializerSettings
                {
                    ContractResolver = new PacientServiceDataContractResolver(contractResolver.Mapping())
                };
            }
            // The whole ServiceData is sent rather than one node, with no indentation.
            var serializedData = Newtonsoft.Json.JsonConvert.SerializeObject(source, serSettings);
            return System.Text.Encoding.UTF8.GetBytes(serializedData);
        }
    }

    /// <summary>
    ///     Zajišťuje vše okolo ServiceData -> ZadostData -> StahnoutSouborRequest pro multipart formy
    /// </summary>
    [ComVisible(false)]
    internal class MultiPartFormWriter<T> : IDataWriter<T>
    {
        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            // Reads a property by name from the runtime type of zadostInfo and returns null when
            // no such property exists.
            object GetPropValue(IZadostInfo zadostInfo, string propertyName)
            {
                var dataType = (T)Activator.CreateInstance(zadostInfo.GetType());
                PropertyInfo prop = zadostInfo.GetType().GetProperty(propertyName);
                return prop != null ? prop.GetValue(zadostInfo) : null;
            }

            byte[] data;
            using (var dataFromMultipartForm = new DataFromMultipartForm())
            {
                var writer = MultiPartManager<T>.GetMultiPartWriter(source);
                // Without a writer, the form carries only the three ZadostInfo fields below.
                if (writer != null)
                {
                    // Extra fields go in first, then files, then the ZadostInfo fields.
                    foreach (var keyValuePair in writer.GetAdditionalContent(source))
                        dataFromMultipartForm.AddContent(keyValuePair.Key, keyValuePair.Value);
                    foreach (var keyValuePair in writer.GetAdditionalFiles(source))
                        dataFromMultipartForm.AddFile(keyValuePair.Key, keyValuePair.Value);
                }

                // Only a DateTime value counts. A missing property or a null value leaves datum
                // null, and the Datum field then gets null.
                var datum = GetPropValue(source.ZadostInfo, "DatumZadosti") is DateTime datumZadosti ? datumZadosti : (DateTime?)null;
                // Format example: 2024-03-05T14:07:09.123Z. The local request time is converted to
                // UTC first, as the "Z" says.
                dataFromMultipartForm.AddContent("ZadostInfo.Datum", datum?.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
                // Ucel and ZadostId are sent as their ToString text, or as null when the property
                // is absent or null.
                dataFromMultipartForm.AddContent("ZadostInfo.Ucel", GetPropValue(source.ZadostInfo, "Ucel")?.ToString());
                dataFromMultipartForm.AddContent("ZadostInfo.ZadostId", GetPropValue(source.ZadostInfo, "ZadostId")?.ToString());

                // Data is read inside the using block, before the form object is disposed.
                data = dataFromMultipartForm.Data;
            }

            return data;
        }
    }
}
