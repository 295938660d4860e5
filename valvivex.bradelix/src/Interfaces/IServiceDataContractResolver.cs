/*
 * A disposable resolver whose one method returns a string-to-string dictionary;
 * IRequestSerializer.PrepareData receives it alongside the data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace valvivex.bradelix.Interfaces
{
    [ComVisible(false)]
    public interface IServiceDataContractResolver : IDisposable
    {
        /// <summary>
        /// typ => method
        /// </summary>
        Dictionary<string, string> Mapping();
    }
}
