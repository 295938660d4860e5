/*
 * Supplies a string-to-string mapping as a dictionary, and implementers must be disposed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace valvivex.bradelix
{
    [ComVisible(false)]
    public interface IServiceDataContractResolver : IDisposable
    {
        Dictionary<string, string> Mapping();
    }
}
