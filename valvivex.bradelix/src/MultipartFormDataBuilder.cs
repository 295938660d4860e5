/*
 * Builds a multipart/form-data request body from text fields and files. AddContent and AddFile
 * only record items: each file is opened once to check that it can be read and is then closed.
 * PrepareData runs on every read of Data, reopens each file and writes the whole body into memory.
 * The boundary is fixed on first use and shared by ContentType, the boundary header and the body.
 */
using valvivex.bradelix.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    internal class MultipartFormDataBuilder : IDisposable
    {
        public string ContentType { get; } = "multipart/form-data";

        private string _boundary;
        public string Boundary
        {
            get
            {
                // Created once from the current tick count in hexadecimal and reused afterwards,
                // so all parts of one body agree. A tick count of 255, for example, would give
                // twelve dashes followed by ff.
                if (_boundary.IsNullOrEmpty())
                    _boundary = $"------------" + DateTime.Now.Ticks.ToString("x");

                return _boundary;
            }
        }

        private byte[] _data { get; set; }
        public byte[] Data
        {
            get
            {
                PrepareData();
                return _data;
            }
        }
        /// <summary>
        /// Always false; DataInLog supplies a fixed text in place of the body.
        /// </summary>
        public bool WriteDataLog { get => false; }
        public string DataInLog => "Content multipart/form-data";

        /// <summary>
        /// Both dictionaries throw on a duplicate key, so the same field name or file key cannot be
        /// added twice.
        /// </summary>
        private Dictionary<string, string> contentItems = new Dictionary<string, string>();
        private Dictionary<string, FileStream> fileItems = new Dictionary<string, FileStream>();

        public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

        public MultipartFormDataBuilder()
        {
            // A get-only auto-property can be assigned in the constructor; this replaces the
            // initializer value with one that carries the boundary.
            ContentType = "multipart/form-data; boundary=" + Boundary;
            Headers.Add("boundary", Boundary);
        }

        public void Dispose()
        {
            // Both collections are dropped, so AddContent, AddFile or Data after Dispose throw
            // NullReferenceException.
            contentItems.Clear();
            contentItems = null;
            fileItems.Clear();
            fileItems = null;
        }

        public void AddContent(string key, string value) => contentItems.Add(key, value);

        /// <summary>
        /// Opening the file here only checks that it exists and is readable, since the stream is
        /// closed at once; PrepareData reopens it by its path.
        /// </summary>
        public void AddFile(string fileName)
        {
            var file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            fileItems.Add(fileName, file);
            file.Close();
        }

        /// <summary>
        /// PrepareData reopens the file by fileName, taken from the stored stream's Name.
        /// </summary>
        public void AddFile(string key, string fileName)
        {
            // The key, not the path, later supplies the filename in the part header.
            var file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
            fileItems.Add(key, file);
            file.Close();
        }

        /// <summary>
        /// Rebuilt on every read of Data. Text fields come first, then each file, and the body
        /// ends with the closing boundary.
        /// </summary>
        public void PrepareData()
        {
            // Each text field is written as a CRLF, two dashes, the boundary, its header and its
            // value. The body therefore starts with a CRLF, and the next part supplies the line
            // break after a value.
            var formItem = $"\r\n--" + Boundary + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
            var startBoundary = Encoding.ASCII.GetBytes("\r\n--" + Boundary + "\r\n");
            var endBoundary = Encoding.ASCII.GetBytes("\r\n--" + Boundary + "--");

            using (var requestStream = new MemoryStream())
            {
                foreach (var item in contentItems)
                {
                    string formitem = string.Format(formItem, item.Key, item.Value);
                    byte[] formitembytes = Encoding.UTF8.GetBytes(formitem);
                    requestStream.Write(formitembytes, 0, formitembytes.Length);
                }

                foreach (var item in fileItems)
                {
                    using (FileStream fileStream = new FileStream(item.Value.Name, FileMode.Open, FileAccess.Read))
                    { 
                        requestStream.Write(startBoundary, 0, startBoundary.Length);

                        // Every file part uses the field name "file" and the octet-stream type,
                        // whatever the file holds.
                        string header = $"Content-Disposition: form-data; name=\"{"file"}\"; filename=\"{Path.GetFileName(item.Key)}\"\r\n" +
                                $"Content-Type: application/octet-stream\r\n\r\n";
                        byte[] headerbytes = Encoding.UTF8.GetBytes(header);
                        requestStream.Write(headerbytes, 0, headerbytes.Length);

                        byte[] buffer = new byte[1024];
                        int bytesRead;
                        while ((bytesRead = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            requestStream.Write(buffer, 0, bytesRead);
                        }

                    }
                }

                // The closing boundary ends with two dashes and no trailing line break.
                requestStream.Write(endBoundary, 0, endBoundary.Length);

                _data = requestStream.ToArray();
            }
        }
    }
}
