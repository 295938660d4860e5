using System;
using System.Configuration;
using System.Net;
using System.Text;
using VALVIVEX.Tools.Log.EventReporting.Abstracts;
using VALVIVEX.Tools.Providers;
using VALVIVEX.Tools.Repositories.FileSystem.Abstract;
using VALVIVEX.Tools.Senders.Abstracts;
using VALVIVEX.Tools.Serialization;

namespace VALVIVEX.Tools.Senders
{
    /// <summary>
    /// Posts a unified log to the error-report server (the Dialog MIS recipient) over HTTP(S); the address
    /// is the appSettings value "DialogMisUrl".
    /// </summary>
    public class DialogMisHttpsSender : ISender
    {
        public const string UrlSetting = "DialogMisUrl";

        private readonly SerializationProvider serializationProvider = new SerializationProvider();

        public void SendMessage<TUnifiedLog>(TUnifiedLog unifiedLog, MimeType mimeType) where TUnifiedLog : IUnifiedLog
        {
            if (unifiedLog == null)
                throw new ArgumentNullException(nameof(unifiedLog));
            string url = ConfigurationManager.AppSettings[UrlSetting];
            if (string.IsNullOrWhiteSpace(url))
                throw new InvalidOperationException("The setting " + UrlSetting + " names no error-report server.");

            var serialization = serializationProvider.GetSerialization<ISerialization>(mimeType);
            string body = serialization.Serialize(unifiedLog);
            using (var client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                client.Headers[HttpRequestHeader.ContentType] = mimeType == MimeType.ApplicationXml ? "application/xml" : "application/json";
                client.UploadString(url, "POST", body);
            }
        }
    }
}
