using System;
using System.Runtime.InteropServices;
using valvivex.bradelix.Interfaces;

namespace valvivex.bradelix.Common
{
    /// <summary>
    ///     Zajišťuje vše okolo ServiceData -> ZadostData -> soubor pro multipart formy
    /// </summary>
    [ComVisible(false)]
    internal class MultiPartFormWriter<T> : IRequestSerializer<T>
    {
        /// <summary>
        /// One form per writer: its boundary is fixed when the writer is made, so the content type
        /// that the service sends names the boundary that separates the parts of the body.
        /// </summary>
        private readonly DataFromMultipartForm _form = new DataFromMultipartForm();

        /// <summary>
        /// "multipart/form-data; boundary=…" of this writer's form.
        /// </summary>
        public string ContentType => _form.ContentType;

        public byte[] PrepareData(ServiceData<T> source, IServiceDataContractResolver contractResolver)
        {
            // The service's own multipart client adds its fields and files; without one only the
            // ZadostInfo fields are sent.
            var writer = MultiPartManager<T>.GetMultiPartWriter(source);
            if (writer != null)
            {
                foreach (var keyValuePair in writer.GetAdditionalContent(source))
                    _form.AddContent(keyValuePair.Key, keyValuePair.Value);
                foreach (var keyValuePair in writer.GetAdditionalFiles(source))
                    _form.AddFile(keyValuePair.Key, keyValuePair.Value);
            }

            // Properties read by name: a request context without one of them sends an empty field.
            object GetPropValue(string propertyName) => source.ZadostInfo?.GetType().GetProperty(propertyName)?.GetValue(source.ZadostInfo);

            // Format example: 2024-03-05T14:07:09.123Z. The local request time is converted to UTC
            // first, as the "Z" says.
            var datum = GetPropValue("DatumZadosti") is DateTime datumZadosti ? datumZadosti : (DateTime?)null;
            _form.AddContent("ZadostInfo.Datum", datum?.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
            _form.AddContent("ZadostInfo.Ucel", GetPropValue("Ucel")?.ToString());
            _form.AddContent("ZadostInfo.ZadostId", GetPropValue("ZadostId")?.ToString());

            return _form.Data;
        }
    }
}
