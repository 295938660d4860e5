/*
 * Extends IResponseData with parsing from JSON or XML strings and copying from another response.
 * It also exposes an event carrying ExceptionMessageEvent data.
 */
using System;
using System.Runtime.InteropServices;
using valvivex.lib;

namespace valvivex.bradelix.interfaces
{
    [ComVisible(false)]
    public interface IResponseModifier : IResponseData
    {
        event EventHandler<ExceptionMessageEvent> OnExceptionMessage;

        void ParseJson(string jsonAsString);
        void ParseXml(string xmlAsString);

        void FromResponseData(IResponseData data);
    }
}
