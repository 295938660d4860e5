using System.IO;
using System.Text;
using Newtonsoft.Json;

namespace VALVIVEX.Tools.Serialization
{
    /// <summary>
    /// JSON form of the logs (application/json), with Newtonsoft.Json.
    /// </summary>
    public class JsonSerialization : ISerialization
    {
        public string Serialize<TSource>(TSource source)
        {
            return JsonConvert.SerializeObject(source);
        }

        public void SerializeToFile<TSource>(TSource source, string fileFullPath)
        {
            File.WriteAllText(fileFullPath, Serialize(source), Encoding.UTF8);
        }

        public TTarget DeserializeFromFile<TTarget>(string fileFullPath)
        {
            return Deserialize<TTarget>(File.ReadAllText(fileFullPath, Encoding.UTF8));
        }

        public TTarget Deserialize<TTarget>(string text)
        {
            return JsonConvert.DeserializeObject<TTarget>(text);
        }
    }
}
