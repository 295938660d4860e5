/*
 * Saves PDF response bytes to a temp file and returns XML that points to it, as
 * <response><path>…</path></response>. Text input is passed through unchanged, and IsMine claims
 * any content type that mentions pdf.
 */
using valvivex.bradelix.interfaces;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using valvivex.bradelix.logger;
using valvivex.bradelix.Common.HttpSender.ResponseReaders;
using valvivex.bradelix.Helpers;

namespace valvivex.bradelix.Common.ServerClient.DataReaders
{
    class PdfDataReader : IDataReader, IDataReaderClient
    {
        public string XmlRootName { get; } = "response";
        /// <summary>
        /// Has no default here, unlike the other readers, so it starts as null.
        /// </summary>
        public string ArrayName { get; set; }
        public bool WriteArrayAttribute { get; } = true;     
        public string ToContentData(string jsonFormat)
        {
            return jsonFormat;
        }
        public string ToContentData(Byte[] data)
        {
            string result = null;
            // Empty input returns null without any detection.
            if (data.Length == 0)
                return result;
            try
            {
                // The file type is detected from the bytes, not taken from the content type.
                FileHeader fh =  FileDetectorExtensions.GetFileType(data, new FileDetector());

                // The target is %TEMP%\VALVIVEX\BRADELIX; the directory is created only when a PDF
                // arrives. The files are not deleted here.
                var path = Path.Combine(Path.GetTempPath(), "VALVIVEX", "BRADELIX");
                // Bytes not detected as PDF give a null result; Equals is case-sensitive, so only
                // the exact extension "pdf" matches.
                if (fh.Extension.Equals("pdf"))
                {
                    if (!Directory.Exists(path)){
                        Directory.CreateDirectory(path);
                    }
                    path = Path.Combine(path, $"{Guid.NewGuid()}.{fh.Extension}");
                    data.SaveToFile(path);
                    XElement root = new XDocument(
                                            new XElement(XmlRootName, new XElement("path", path))).Root;
                    result = root.ToString();
                }    
            }
            catch (Exception ex)
            {
                Logger.Exception(ex, false);
                using (ExceptionWriter ew = new ExceptionWriter(ex))
                {
                    // Any failure, such as detection or directory creation, is returned as the
                    // writer's XML instead of being thrown.
                    result = ew.ToXml().OuterXml;
                }
            }
            return result;
        }

        IDataReader IDataReaderClient.GetDataReader()
        {
            return this;
        }

        bool IDataReaderClient.IsMine(string responseContentType, string content)
        {
            // A null content type counts as not mine.
            return responseContentType?.Contains("pdf") ?? false;
        }
    }
}
