using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Serialization;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// The serializer is picked by MIME type.
    /// </summary>
    public interface ISerializationProvider : IProvider
    {
        TSerialization GetSerialization<TSerialization>(MimeType mimeType) where TSerialization : ISerialization;
    }
}
