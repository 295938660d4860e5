using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Serialization;

namespace VALVIVEX.Tools.Providers.Abstracts
{
    /// <summary>
    /// Contract for resolving a serializer by MIME type.
    /// The serializer is picked by MIME type.
    /// </summary>
    public interface ISerializationProvider: IProvider
    {
        TSerialization GetSerialization<TSerialization>(MimeType mimeType) where TSerialization: ISerialization;
    }

}
