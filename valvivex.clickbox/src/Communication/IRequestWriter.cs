using System;
using System.Collections.Generic;

namespace valvivex.clickbox
{
    /// <summary>The body of a request to the server: its type, its bytes, extra headers and what the log shows of it.</summary>
    public interface IRequestWriter : IDisposable
    {
        string ContentType { get; }
        byte[] Data { get; }
        Dictionary<string, string> Headers { get; }
        bool WriteDataLog { get; }
        string DataInLog { get; }
    }
}
