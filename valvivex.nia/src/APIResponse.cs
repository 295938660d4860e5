/*
 * Holds a status reply from the NIA login service and parses it from JSON with
 * DataContractJsonSerializer. Only members marked DataMember are read from the JSON. The stavID
 * setter runs during deserialization and fills Stav and popisStavu from the numeric code, so
 * callers can read the derived state as soon as FromJson returns.
 */
using valvivex.nia.logger;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace valvivex.nia
{
    [System.Runtime.InteropServices.ComVisible(false)]
    [DataContract]
    public class APIResponse : IDisposable
    {
        /// <summary>
        /// Identifikační řetězec
        /// </summary>
        [DataMember]
        public string token { get; set; }

        /// <summary>
        /// Identifikační kód stavu
        /// </summary>
        
        private int _stavID;
        /// <summary>
        /// The setter maps the code to Stav: 1 or 2 gives Probiha, 3 gives OK, 4 to 6 give Chyba, 7
        /// gives Expired, and anything else, such as 0 or 8, gives Error. Only codes 1 to 3 also
        /// set popisStavu. The serializer skips constructors and property initializers, so on a
        /// parsed object popisStavu is null for other codes and kodChyby is null when the JSON
        /// omits it.
        /// </summary>
        [DataMember]
        public int stavID
        {
            get
            {
                return _stavID;
            }
            set
            {
                _stavID = value;
                switch (stavID)
                {
                    case 1://čekám
                    case 2://čekám
                        Stav = Stavy.Probiha;
                        popisStavu = "Čekám na přihlášení v systému NIA.";
                        break;
                    case 3://ok
                        Stav = Stavy.OK;
                        popisStavu = "Přihlášení proběhlo úspěšně.";
                        break;
                    case 4://chyba
                    case 5://chyba
                    case 6://chyba
                        Stav = Stavy.Chyba;
                        break;
                    case 7://vypršel čas na přihlášení
                        Stav = Stavy.Expired;
                        break;
                    default:
                        Stav = Stavy.Error;
                        break;
                }
            }
        }

        /// <summary>
        /// Kód chyby
        /// </summary>
        [DataMember]
        public string kodChyby { get; set; } = String.Empty;

        /// <summary>
        /// Textový popis stavu
        /// </summary>
        public string popisStavu { get; set; } = String.Empty;

        /// <summary>
        /// Textový popis chyby
        /// </summary>
        [DataMember]
        public string popisChyby { get; set; }
        
        /// <summary>
        /// Not a DataMember, so it is set only through stavID. If the JSON has no stavID, the
        /// setter never runs and Stav stays 0, which matches no Stavy member.
        /// </summary>
        public Stavy Stav { get; set; }

        public enum Stavy
        {
            Probiha = 1,//Čekám na přihlášení v systému NIA
            OK = 2,//Přihlášení proběhlo úspěšně 
            Chyba = 3,
            Expired = 4,
            Error = 5,
        }

        /// <summary>
        /// Returns null when the text does not start and end with matching braces or brackets, e.g.
        /// " {…}" with a leading space. It also returns null when deserialization throws; that
        /// exception is logged with flag false and not rethrown.
        /// </summary>
        public static APIResponse FromJson(string json)
        {
            logger.Logger.Method();
            APIResponse apiResponse = null;
            if ((json.StartsWith("{") && json.EndsWith("}")) || //For object
                (json.StartsWith("[") && json.EndsWith("]"))) //For array
            {

                try
                {
                    var ser = new DataContractJsonSerializer(typeof(APIResponse));
                    var stream = new MemoryStream(Encoding.UTF8.GetBytes(json));
                    new StreamReader(stream).ReadToEnd();
                    // ReadToEnd leaves the stream at its end, so it is rewound before ReadObject
                    // reads it.
                    stream.Position = 0;
                    apiResponse = (APIResponse)ser.ReadObject(stream);
                }
                catch (Exception ex)
                {
                    logger.Logger.Exception(ex, false);
                }
            }
            return apiResponse;
        }

        public void Dispose()
        {
        }
    }
}
