using System;
using System.Collections.Generic;

namespace valvivex.nia
{
    /// <summary>
    /// Interface pro data požadavku. Mají obsaženy data, data v json, headery a ContentType
    /// </summary>
    public interface IRequestWriter : IDisposable
    {
        /// <summary>
        /// Vrací ContentType.
        /// </summary>
        string ContentType { get; }
        /// <summary>
        /// Vrací data požadavku
        /// </summary>
        byte[] Data { get; }
        /// <summary>
        /// Vrací dictionary headerů.
        /// </summary>
        Dictionary<string, string> Headers { get; }
        /// <summary>
        ///                 Lze vypnout/zapnout zaznamenávaní dat v  logu.
        /// </summary>
        bool WriteDataLog { get; }
        /// <summary>
        /// Vrací data pro zápis do logu.
        /// </summary>
        string DataInLog { get; }
    }
}
