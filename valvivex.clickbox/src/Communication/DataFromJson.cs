using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace valvivex.clickbox.Communication
{
    /// <summary>A JSON request body (UTF-8). With writeDataLog false the log gets only the size of the body.</summary>
    [ComVisible(false)]
    public class DataFromJson : IRequestWriter
    {
        private readonly string json;

        public DataFromJson(JObject json, bool writeDataLog)
        {
            this.json = json?.ToString(Formatting.None) ?? string.Empty;
            WriteDataLog = writeDataLog;
        }

        public string ContentType => "application/json; charset=utf-8";

        public byte[] Data => Encoding.UTF8.GetBytes(json);

        public Dictionary<string, string> Headers { get; } = new Dictionary<string, string>();

        public bool WriteDataLog { get; }

        public string DataInLog => "{\"length\":" + Data.Length + "}";

        public void Dispose()
        {
        }
    }
}
