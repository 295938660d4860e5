using valvivex.clickbox.Tools;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace valvivex.clickbox.Communication;

/// <summary>
/// Nádobka pro MultupartFormData
/// </summary>
[ComVisible(false)]
internal class DataFromMultipartForm : IRequestWriter
{
    /// <summary>
    /// Created once, on first read, and then kept, so the ContentType header and the body use the
    /// same boundary.
    /// </summary>
    private string _boundary = null;
    public string Boundary
    {
        get
        {
            if (_boundary.IsNullOrEmpty())
            {
                // The boundary is the hex form of the current tick count after twelve dashes, so
                // each instance gets a different one.
                _boundary = "------------" + DateTime.Now.Ticks.ToString("x");
            }
            return _boundary;
        }
    }

    private Dictionary<string, string> contentItems = new();
    private Dictionary<string, FileStream> fileItems = new();

    public string ContentType { get; } = "multipart/form-data";

    /// <summary>
    /// Vrací nebo nastavuje názvově hodnotové prvky v elemntech a headers
    /// </summary>
    public Dictionary<string, string> Headers { get; set; } = new();

    public DataFromMultipartForm()
    {
        // Reading Boundary here fixes its value before any data is prepared.
        this.ContentType = "multipart/form-data; boundary=" + Boundary;
        Headers.Add("boundary", Boundary);
    }

    /// <summary>
    /// Only empties the dictionaries; after Dispose, any Add or PrepareData call throws on the null
    /// collections.
    /// </summary>
    public void Dispose()
    {
        contentItems.Clear();
        contentItems = null;
        fileItems.Clear();
        fileItems = null;
    }

    public void AddContent(string key, string value)
    {
        // Dictionary.Add throws on a duplicate key, so each field name can be added only once.
        contentItems.Add(key, value);
    }
    public void AddFile(string fileName)
    {
        // Opening the file here checks that it exists and can be read, then closes it at once; the
        // body is read again in PrepareData.
        var file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        // The file path is the key, so adding the same path twice throws.
        fileItems.Add(fileName, file);
        file.Close();
    }
    public void AddFile(string key, string fileName)
    {
        var file = new FileStream(fileName, FileMode.Open, FileAccess.Read);
        // A duplicate key throws, as in the overload above.
        fileItems.Add(key, file);
        file.Close();
    }

    public byte[] Data
    {
        get
        {
            // The byte array is rebuilt on every read, so the data reflects the current items and
            // file contents.
            PrepareData();
            return _data;
        }
    }

    private byte[] _data { get; set; }

    public bool WriteDataLog 
    { 
        get 
        {
            return false;
        } 
    }

    public string DataInLog { get { return "Content multipart/form-data"; } }

    /// <summary>
    /// Připravuje data z contentItems a fileItems
    /// </summary>
    public void PrepareData()
    {
        /// Content-Disposition: header that says name is the name of the parameter of
        /// the form element that the content belongs to and filename is the name of the file that the
        /// user selected. The name of the form element comes from the name attribute in the HTML
        /// <input||/input> tag. Note that although I've witnessed some browsers drop the path part
        /// of the selected filename, you cannot trust that all of them will do this.
        /// Therefore for maximum security, any path information should be stripped out before
        /// use. For example, the Perl library CGI.pm has a method that will strip out the path it
        /// Content-Type: header tells the browser what MIME type string we are transmitting. If
        /// the content is blank, the browser will guess the MIME type based on the filename
        /// extension or the content itself.

        string header = "\r\n--" + Boundary +
                                "\r\nContent-Disposition: form-data; name=\"{0}\"" +
                                "\r\n\r\n{1}";

        // Opens each file part; the text fields carry their own leading boundary inside the header
        // format.
        byte[] boundarybytes = Encoding.ASCII.GetBytes("\r\n--" + Boundary + "\r\n");
        // Closing delimiter: the boundary followed by two dashes.
        byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + Boundary + "--");

        using var ms = new MemoryStream();
        //Content:type:/1
        foreach (KeyValuePair<string, string> keyValue in contentItems)
        {
            // The field value is placed verbatim after the blank line and is encoded as UTF-8.
            var data = string.Format(header, keyValue.Key, keyValue.Value);
            var dataBytes = Encoding.UTF8.GetBytes(data);
            ms.Write(dataBytes, 0, dataBytes.Length);
        }

        //Měl by to být právě jeden
        //Content:type:/2
        foreach (KeyValuePair<string, FileStream> fileItem in fileItems)
        {
            // The dictionary key is opened as a path, so a key must name a readable file when the
            // data is prepared.
            using var file = new FileStream(fileItem.Key, FileMode.Open, FileAccess.Read);
            ms.Write(boundarybytes, 0, boundarybytes.Length);

            // The form field name is always "file", and only the file name part of the key is sent
            // as the filename.
            var fileHeader = $"Content-Disposition: form-data; name=\"file\"; filename=\"{Path.GetFileName(fileItem.Key)}\"" +
                "\r\nContent-Type: application/octet-stream\r\n\r\n";

            var rawDataBytes = Encoding.UTF8.GetBytes(fileHeader);
            ms.Write(rawDataBytes, 0, rawDataBytes.Length);

            var buffer = new byte[1024]; //size of buffer
            int bytesRead;
            // Copies in 1024-byte blocks until Read returns 0; an empty file gives a part with no
            // body.
            while ((bytesRead = file.Read(buffer, 0, buffer.Length)) != 0)
            {
                ms.Write(buffer, 0, bytesRead);
            }

            ms.Write(trailer, 0, trailer.Length);
        }
        // With no items at all the result is an empty array.
        _data = ms.ToArray();
    }
}
