using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace VALVIVEX.Tools.Serialization
{
    /// <summary>
    /// XML form of the logs (application/xml), with XmlSerializer.
    /// </summary>
    public class XmlSerialization : ISerialization
    {
        public string Serialize<TSource>(TSource source)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(TSource)).Serialize(writer, source);
                return writer.ToString();
            }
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
            using (var reader = new StringReader(text))
                return (TTarget)new XmlSerializer(typeof(TTarget)).Deserialize(reader);
        }
    }
}
