/*
 * Saves a buffered PDF response body to a new temporary file and reports the file's path as JSON,
 * or as XML under a root element; body logging is switched off.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using valvivex.Tools;
using Newtonsoft.Json.Linq;

namespace valvivex.clickbox.Communication
{
    [ComVisible(false)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PdfResponseReader : ResponseReaderCustom, IResponse
    {
        public string RootElementName { get; set; } = "result";
		
        public PdfResponseReader() : base()
        {
            ResponseDataLogging = false;
            Accept = "application/pdf";
        }

        public JObject toJson()
        {
            Save();
            return json;
        }

        public void Save()
        {
            // Every call writes a new GUID-named file; with no body no file is written and json
            // keeps its earlier value.
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".pdf");
            if (_webResponseStream != null)
            {
                _webResponseStream.Seek(0, SeekOrigin.Begin);
                using (var fileStream = new FileStream(path, FileMode.Create))
                {
                    _webResponseStream.CopyTo(fileStream);
                    fileStream.Flush();
                }

                // Backslashes are doubled so the path is valid JSON text; C:\Temp\a.pdf is written
                // as C:\\Temp\\a.pdf and parsed back to the original.
                json = JObject.Parse("{\"file\":\"" + path.Replace(@"\", @"\\") + "\"}");
            }
        }

        public string toString()
        {
            toJson();
            return json.JsonToXml(RootElementName)?.OuterXml;
        }
    }
}
