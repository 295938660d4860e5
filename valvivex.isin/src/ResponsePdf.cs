/*
 * Receives a binary PDF response and writes it to a uniquely named .pdf file in the temp folder.
 * It then exposes the path as {"item":{"file":"<path>"}}. Assigning webResponse reads the body and
 * saves it immediately. A missing body makes Save throw FileNotFoundException. Exceptions passed
 * to ExceptionToResult replace json with error JSON and set ErrorCode.
 */
using valvivex.isin.logger;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;

namespace valvivex.isin
{
    [ComVisible(false), Guid("513ACFEA-2102-4336-B4C8-B6E2BAC0C72C"), ClassInterface(ClassInterfaceType.None)]
    public class ResponsePdf : IResponse
    {
        private MemoryStream file { get; set; }
        internal static BooleanSwitch ssIntf = new BooleanSwitch(typeof(ResponsePdf).Name.ToLowerInvariant(), $"Protokoluje rozhraní {typeof(ResponsePdf)}", "1");
        public bool Disposing { get; private set; }

        public string OriginalContent { get; private set; }

        public string ContentType => "application/pdf";
        public WebResponse webResponse
        {
            set
            {
                // The whole body is buffered in a MemoryStream before anything is written to disk.
                file = Logger.HttpResponseBinary(value, true);
                Save();
            }
        }
        public int ErrorCode { get; private set; }

        public JObject json { get; private set; }

        public ResponsePdf()
        {
            Logger.Method(ssIntf);
        }

        public void Dispose()
        {
            if (Disposing)
            {
                return;
            }
            Disposing = true;
            // json is only assigned by Save or ExceptionToResult; it may still be null if neither
            // of them has run.
            json?.RemoveAll();
            json = null;
            file = null;
        }
        /// <summary>
        /// Ulozi pdf do docasneho adresare a vrati do dat cestu k ulozenemu souboru
        /// </summary>
        public void Save()
        {
            // A new GUID per call keeps concurrent responses from overwriting each other; nothing
            // in this class deletes the file afterwards.
            string tmp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
            if (file != null)
            {
                // The stream is rewound because after being filled its position may sit at the
                // end, which would copy nothing.
                file.Seek(0, SeekOrigin.Begin);
                using (FileStream fs = new FileStream(tmp, FileMode.Create))
                {
                    file.CopyTo(fs);
                    fs.Flush();
                }
                // Backslashes are doubled so the path is a valid JSON string, e.g. C:\Temp\a.pdf
                // becomes "C:\\Temp\\a.pdf" in the text and parses back to the original path.
                json = JObject.Parse("{\"item\":{\"file\":\"" + tmp.Replace("\\", "\\\\") + "\"}}");
            }
            else throw new FileNotFoundException("Obsah souboru je prázný. Nelze jej uložit.");
        }
        /// <summary>
        /// Preda vyjimku do naseho objektu
        /// </summary>
        /// <param name="exception">pozadovana exception</param>
        public void ExceptionToResult(Exception exception)
        {

            if (exception is WebExceptionWriter webExceptionWriter)
            {
                // Unlike ResponseJson, the web error body is not copied into OriginalContent here;
                // the error JSON is built from the current OriginalContent.
                json = webExceptionWriter.toJson(OriginalContent);
                ErrorCode = webExceptionWriter.ErrorCode;
            }
            else
            {
                using (ExceptionWriter writer = new ExceptionWriter(exception))
                {
                    json = writer.toJson(OriginalContent);
                    ErrorCode = writer.ErrorCode;
                }
            }
        }
        /// <summary>
        /// nepouzito, pouze kvuli dedeni.
        /// </summary>
        /// <param name="jsonAsString"></param>
        public void Parse(string jsonAsString)
        {

        }


    }
}
