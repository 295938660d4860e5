/*
 * Parses a JSON token string once in the constructor and exposes top-level keys as strings: token,
 * platOd, platDo and stahovaniDo. An empty input, or one failing the bracket check, is logged and
 * thrown. Passing input still has to parse as a JSON object, or JObject.Parse throws. Every getter
 * returns string.Empty when the value cannot be cast to a string. A missing key comes back as
 * null.
 */
using valvivex.nia.logger;
using Newtonsoft.Json.Linq;
using System;
using System.Runtime.InteropServices;

namespace valvivex.nia
{
    [ComVisible(false)]
    public class NiaTokenReader
    {
        #region structure
        private JObject source = null;

        public string Token
        {
            get
            {
                try
                {
                    // A missing key yields a null token, which casts to null, not to string.Empty.
                    // An object or array value throws in the cast and is caught.
                    return source == null ? string.Empty : (string)source["token"];
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        

        /// <summary>
        /// Pokud je prazdne vraci string.Empty.
        /// !Pozor, kalendar pouziva RFC820, a protokoly pouzivaji UTC format.
        /// </summary>
        public string PlatneOd
        {
            get
            {
                try
                {
                    return source == null ? string.Empty : (string)source["platOd"];
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Pokud je prazdne vraci string.Empty.
        /// !Pozor, kalendar pouziva RFC820, a protokoly pouzivaji UTC  format.
        /// </summary>
        public string PlatneDo
        {
            get
            {
                try
                {
                    return source == null ? string.Empty : (string)source["platDo"];
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        public string StahovaniDo
        {
            get
            {
                try
                {
                    // This reads the key stahovaniDo, matching the property name
                    // StahovaniDo.
                    return source == null ? string.Empty : (string)source["stahovaniDo"];
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        #endregion
        public NiaTokenReader(string jsonToken)
        {
            Logger.Method();
            if (String.IsNullOrEmpty(jsonToken))
            {
                var e = new Exception("Token je prázdný.");
                Logger.Exception(e, false);
                throw e;
            }
            else if (jsonToken.StartsWith("{") || (jsonToken.StartsWith("[") && jsonToken.EndsWith("}") || jsonToken.EndsWith("]")))
            {
                source = JObject.Parse(jsonToken);
            }
            else
            {
                var e = new Exception("Token obsahuje nevalidní řetězec.");
                Logger.Exception(e, false);
                throw e;
            }
        }
    }
}
