/*
 * Sends one unified log message of a given MIME type; the generic parameter accepts any
 * IUnifiedLog implementation.
 */
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;

namespace VALVIVEX.Tools.Senders.Abstracts
{
    public interface ISender
    {
        void SendMessage<TUnifiedLog>(TUnifiedLog unifiedLog, MimeType mimeType) where TUnifiedLog : IUnifiedLog;
    }
}
