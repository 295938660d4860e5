/*
 * Extends IAdel with error reporting. Failures are pushed through OnException, and the latest
 * stored exception can be pulled as an Exception object, as a string, or written into a COM
 * stream.
 */
using valvivex.lib.ADEL;
using valvivex.lib.Distributor;
using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace valvivex.lib.ADEL
{
    [Description("Interface pro identifikaci startovací třídy pro ADEL (AdelComStarter).")]
    public interface IAdelClient : IAdel
    {
        event EventHandler<ExceptionArgs> OnException;

        [Description("Vyzvednutí poslední výjimky.")]
        Exception GetLastException();

        /// <summary>
        /// The caller supplies the stream, which is marshalled as an In/Out COM interface, and the
        /// method writes into it.
        /// </summary>
        [Description("Vyzvednutí poslední výjimky. Obsah výjimky je vrácen jako IStream")]
        void GetLastExceptionXml([MarshalAs(UnmanagedType.Interface), In, Out]System.Runtime.InteropServices.ComTypes.IStream exceptionStream);

        [Description("Vyzvednutí poslední výjimky. Obsah výjimky je vrácen jako XmlDocument.OuterXml")]
        void GetLastExceptionStr(out string outputMessage);
    }
}
